/*
 * Declares the shared state and overridable entry points for an analogue-input reader. Every
 * virtual method here has an empty body, so calling one on this base class does nothing and any
 * behaviour has to come from overrides. The private Start and Update are also empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LorriFen.MeldaTor {
public class AnalogueManager : MonoBehaviour {

	protected float _maxTime;
	protected float _initTime;
	protected InputManager _input;

	protected bool _repeat;
	protected bool _isReading;

	protected Action<string> _cancel;
	protected Action<string> _execute;

	protected bool _canExecute;

	protected List<string> _listDirections;
	protected List<string> _activesCombo;

	void Start () {
		
	}

	virtual public void setting(List<string> activesCombo, Action<string> execute, Action<string> cancel){
		
	}

	virtual public void resetValues()
	{

	}
	
	virtual public void cancelReading()
	{

	}

	virtual public void readAxis(float maxTime)
	{

	}
	
	virtual public void init (bool repeat=false)
	{

	}

	void Update () {
		
	}


	virtual public void restrictValues()
	{
		
	}

	virtual public void checkTime()
	{
		
	}

	virtual public void addQuickTime(string packName, float duration, Action<string> finishedQuickTime, Action<string> cancelQuickTime, Action<string> updateQuickTime){

	}

	virtual public void cancelQuickTime(){
		
	}
	
}
}

/*
 * Polls Unity input every frame and turns button events into registered callbacks. Update stores
 * the raw Horizontal and Vertical axes. For Jump, Fire, Grenade and PutGrenade presses it runs the
 * press action and restamps the press time. It runs the hold action on every frame Fire is down,
 * and the release action when Weapon1 is let go. A callback runs only when canPress allows it or
 * when its button is on the listActiveButtons exception list, which activedOneButton narrows to a
 * single button.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LorriFen.MeldaTor {
	public class InputManager : MonoBehaviour 
	{
		public const string JUMP = "Jump";
		public const string DOWN = "Down";
		public const string GRAB = "Grab";
		public const string ATTACK = "Attack";
		public const string SPEED_UP = "SpeedUp";
		public const string ACTIVATOR = "Activator";

		public const string DASH = "Dash";

		public const string FIRE = "Fire";
		public const string CHANGE_GRENADE = "Grenade";
		public const string PUT_GRENADE = "PutGrenade";
		public const string CHANGE_WEAPON = "Weapon1";
		
		
		private float _axisX;
		private float _axisY;
		private float _axisZX;
		private float _axisZY;
		
		private List<string> _listActiveButtons;
		
		
		
		private Action<string> _cbExecuteCombo;
		private Action<string> _cbCancelCombo;

		public Dictionary<string, Action> _listReleaseAction;
		public Dictionary<string, Action> _listPressAction;
		public Dictionary<string, Action> _listPressAndHoldAction;
		
		
		private List<string> _listActivesCombo;

		
		private Dictionary<string, float> _listTimePressed;
		
		private bool _canPress = true;
		

		/// <summary>
		/// These getters create their dictionary or list when the field is null, so reads through
		/// them never return null.
		/// </summary>
		public Dictionary<string, Action> listReleaseAction{
			get{
				if(_listReleaseAction == null)
					return _listReleaseAction = new Dictionary<string, Action>();
				
				return _listReleaseAction;
			}
		}
		
		public Dictionary<string, Action> listPressAction{
			get{
				if(_listPressAction == null)
					return _listPressAction = new Dictionary<string, Action>();
				
				return _listPressAction;
			}
		}
		
		public Dictionary<string, Action> listPressAndHoldAction{
			get{
				if(_listPressAndHoldAction == null)
					return _listPressAndHoldAction = new Dictionary<string, Action>();
				
				return _listPressAndHoldAction;
			}
		}
		
		
		public List<string> listActiveButtons{
			get{
				if(_listActiveButtons== null)
					return _listActiveButtons = new List<string>();
				
				return _listActiveButtons;
			}
		}
		
		public bool canPress{
			get{
				return _canPress;
			}
			set{
				_canPress = value;
			}
		}


		public float axisX
		{
			get{
				return _axisX;
			}
		}
		
		public float axisY
		{
			get{
				return _axisY;
			}
		}
		
		public float axisZX
		{
			get{
				return _axisZX;
			}
		}
		
		public float axisZY
		{
			get{
				return _axisZY;
			}
			set
			{
				_axisZY = value;
			}
		}
		
		
		public Action<string> cbExecuteCombo{
			get{
				return _cbExecuteCombo;
			}
			set{
				_cbExecuteCombo = value;
			}
		}
		
		
		public Action<string> cbCancelCombo{
			get{
				return _cbCancelCombo;
			}
			set{
				_cbCancelCombo = value;
			}
		}
		
		// Use this for initialization
		void Start () 
		{
			// Created in Start, so a getTimePress call before Start has run would hit a null
			// dictionary.
			_listTimePressed = new Dictionary<string, float>();
		}
		
		// Update is called once per frame
		void Update () 
		{
			_axisY = Input.GetAxisRaw("Vertical");
			_axisX = Input.GetAxisRaw("Horizontal");

			// Each button name must exist in Unity's input settings.
			if(Input.GetButtonDown(JUMP))
			{
				executePressAction(listPressAction, JUMP);
				// removeTime comes first because addTime never overwrites an existing key; without
				// it the first press time would stick.
				removeTime(_listTimePressed, JUMP);
				addTime(_listTimePressed, JUMP);
			}

			if(Input.GetButtonDown(FIRE))
			{
				executePressAction(listPressAction, FIRE);
				removeTime(_listTimePressed, FIRE);
				addTime(_listTimePressed, FIRE);
			}

			if(Input.GetButtonDown(CHANGE_GRENADE))
			{
				executePressAction(listPressAction, CHANGE_GRENADE);
				removeTime(_listTimePressed, CHANGE_GRENADE);
				addTime(_listTimePressed, CHANGE_GRENADE);
			}

			if(Input.GetButtonDown(PUT_GRENADE))
			{
				executePressAction(listPressAction, PUT_GRENADE);
				removeTime(_listTimePressed, PUT_GRENADE);
				addTime(_listTimePressed, PUT_GRENADE);
			}

			// On the frame Fire goes down, both the press action above and this hold action run.
			if(Input.GetButton(FIRE))
			{
				executePressAction(listPressAndHoldAction, FIRE);
			}

			if(Input.GetButtonUp(CHANGE_WEAPON))
			{
				executePressAction(listReleaseAction, CHANGE_WEAPON);
				removeTime(_listTimePressed, CHANGE_WEAPON);
			}
		}
		
		private void executePressAction(Dictionary<string, Action> list, string btnName)
		{
			// Both checks must pass: a handler is registered, and the button is either allowed by
			// _canPress or listed as an exception.
			if(list.ContainsKey(btnName))
				if(listActiveButtons.Contains(btnName) || _canPress)
			{
				list[btnName].Invoke();
			}
		}

		private void addTime(Dictionary<string, float> list, string btnName)
		{
			if(!list.ContainsKey(btnName))
			{
				list.Add(btnName, Time.time);
			}
		}
		
		private void removeTime(Dictionary<string, float> list, string btnName)
		{
			if(list.ContainsKey(btnName))
			{
				list.Remove(btnName);
			}
		}

		/// <summary>
		/// Seconds since the latest recorded press: a press at time 5 read at 6.5 gives 1.5.
		/// Returns 0 when there is no record.
		/// </summary>
		public float getTimePress(string btnName)
		{
			if(_listTimePressed.ContainsKey(btnName))
			{
				return (Time.time - _listTimePressed[btnName]);
			}
			else
			{
				return 0;
			}
		}
		
		/// <summary>
		/// Duplicates can be added; entries stay until activedOneButton clears the list.
		/// </summary>
		public void setActiveButtonException(string btnName)
		{
			listActiveButtons.Add(btnName);
		}

		/// <summary>
		/// canPress stays false until something sets it back through the property.
		/// </summary>
		public void activedOneButton(string name)
		{
			canPress = false;
			//limpias la lista anterior y metes el boton que quieres
			listActiveButtons.Clear();
			listActiveButtons.Add(name);
		}

	}
}

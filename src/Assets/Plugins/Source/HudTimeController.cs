/*
 * Shows elapsed time from an EGLib.Tick component added at Start. Each completed callback copies
 * the tick count into currentSeconds and writes it, formatted by the Tick, to the TextMesh if one
 * is assigned. Pressing T toggles the Tick's pause.
 */
using UnityEngine;

namespace LorriFen.MeldaTor {
public class HudTimeController : MonoBehaviour {

	public TextMesh _textmesh;
	private EGLib.Tick _tick;
	private int _currentSeconds;

	public int currentSeconds
	{
		get{
			return _currentSeconds;
		}
	}

	// Use this for initialization
	void Start () {
		_tick = gameObject.AddComponent<EGLib.Tick>();
		_tick.setup(completed, 1000);
		_tick.start();
	}
	
	public void completed(){
		_currentSeconds = _tick.ticks;
		if(_textmesh != null)
		{
			_textmesh.text = _tick.getTimeFormat(_currentSeconds);
		}

	}
	
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.T))
		{
			_tick.pause(!_tick.isPause);
		}
	}
	
}
}

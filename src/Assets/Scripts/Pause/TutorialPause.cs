/*
 * Tracks in _isActive whether the tutorial object is enabled, and deactivates it when any key
 * other than the three mouse buttons is pressed. Pause reads _isActive to block menu selection
 * while the tutorial shows.
 */
using UnityEngine;

public class TutorialPause : MonoBehaviour 
{
	public bool _isActive;

	// Use this for initialization
	void Start ()
	{
		_isActive = true;
	}

	void OnEnable()
	{
		_isActive = true;
	}

	void OnDisable()
	{
		_isActive = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.anyKeyDown)
        {
             Debug.Log("Pressed left click." + Input.GetMouseButtonDown(0));
             Debug.Log("Pressed rigth click." + Input.GetMouseButtonDown(1));
             Debug.Log("Pressed middle click."+ Input.GetMouseButtonDown(2));
	
				// Mouse clicks also set anyKeyDown, so they are excluded here and leave the
				// tutorial open.
				if(!Input.GetMouseButtonDown(0)&&
				   !Input.GetMouseButtonDown(1)&&
				   !Input.GetMouseButtonDown(2))
				{
					print("entro al condicional de anykey");
					this.gameObject.SetActive(false);
				}else
				{
					print("entro al anykey");
				}
        }
	}
}

using UnityEngine;

public class MuteMainMenu : MonoBehaviour 
{
	

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}

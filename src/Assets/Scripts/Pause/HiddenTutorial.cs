using UnityEngine;

public class HiddenTutorial : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Hides this renderer whenever the game is paused (timeScale 0) and shows it again
        // otherwise.
        if (Time.timeScale == 0)
        {
            this.GetComponent<Renderer>().enabled = false;
        }
        else 
        {
            this.GetComponent<Renderer>().enabled = true;
        }
	}
}

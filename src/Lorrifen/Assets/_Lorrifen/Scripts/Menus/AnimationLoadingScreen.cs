/*
 * Steps a GAF clip one frame at a time. After callStart stops the clip and resets the counter,
 * spawnController starts Fade every two seconds. Fade advances the frame by one, up to 60, and
 * shows it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationLoadingScreen : MonoBehaviour {

	uint _frame;
	GAF.Core.GAFMovieClip anim = new GAF.Core.GAFMovieClip ();

	// Use this for initialization
	void Start () {
		// Restores normal time, because the WaitForSeconds delays run on scaled time.
		if (Time.timeScale == 0f) {
			Time.timeScale = 1f;
        }
		anim = gameObject.GetComponent<GAF.Core.GAFMovieClip> ();

	}
	IEnumerator spawnController()  {
		for (;;) {
			print ("entro al spawn");
			yield return new WaitForSeconds (2f);
			print ("llama al fade");
			StartCoroutine (Fade ()); //animacion de fadeIN
		}

	}
	IEnumerator Fade () {
		print ("entro al fade ");
		if (_frame < 60) {
			print ("entro a la corrutina de loading");
			_frame += 1;
		}
 
		anim.gotoAndStop (_frame);
		yield return new WaitForSeconds(0.5f);
		print ("va a salir de fade");
		
	
	}
	void callStart(){


		anim.stop ();

		_frame = 0;
		StartCoroutine (spawnController ());

	}
	// Update is called once per frame
	void Update () {

	}


}

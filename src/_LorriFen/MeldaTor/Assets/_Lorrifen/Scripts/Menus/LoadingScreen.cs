/*
 * An overlay kept across scene loads. On the launch screen it shows the GAF animation. In any
 * other scene it pauses time, shows the tutorial image and blocks player input every frame until a
 * keyboard key is pressed.
 */
using UnityEngine;
using GAF.Core;

namespace LorriFen.MeldaTor {
	public class LoadingScreen : MonoBehaviour {
		public GameObject animGaf;
		public GameObject imageAfterTutorial;
		public GameObject imageTexture;
		GameController _gameController;
		Player _player;
		// Use this for initialization
		void Start () {
			DontDestroyOnLoad (this.transform.gameObject);
		}

		void activeInput()
		{
			_player.activeInput (true);
			_player.activeInput (true);
			Destroy (this.transform.gameObject);
		}
		// Update is called once per frame
		void Update () {

			if (Application.loadedLevelName == "Launch_Screen") {
				
				animGaf.SetActive (true);
				imageAfterTutorial.SetActive (false);
			} else{
				//carga tutoria;
				Time.timeScale=0f;
				animGaf.SetActive (false);
				imageAfterTutorial.SetActive (true);
				this.transform.localScale = new Vector3 (15f, 11.3f, 0f);
				this.transform.position = new Vector3 (0f, 18f, 0f);
				_player = GameController.instance.player;
				_player.activeInput (false);
				_player.activeInput (false);
				// Mouse buttons are excluded, so only keys dismiss the overlay. The time scale
				// returns to 1 right away because the 0.3-second Invoke delay runs on scaled time.
				if(Input.anyKeyDown && !Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1) && !Input.GetMouseButtonDown(2)) //se activa el input cuando presiona alguna tecla 
				{
					Invoke("activeInput", 0.3f);
					Time.timeScale=1f;
					this.gameObject.SetActive(false);
				}else
				{

				}
			}

		}

	}


}

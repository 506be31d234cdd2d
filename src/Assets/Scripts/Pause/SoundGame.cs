using UnityEngine;

namespace LorriFen.MeldaTor
{
	public class SoundGame : MonoBehaviour {

		private GameObject _mainCamera;
		private GameObject _safeHouse;
		private GameObject _soundOff;

		public bool mute;
		public Sprite imageSoundOff;
		public Sprite imageSoundOn;
		public Sprite imageTempSound;
		private string _nameOfLevel;

		// Use this for initialization
		void Start () 
		{

			// Keeps this object across scene loads; CreateSoundController finds it by name instead
			// of creating another.
			DontDestroyOnLoad(this.transform.gameObject);
		}

		public void fuctionSound(GameObject firstCamera)
		{ // es el boton de mute
			// Volume is changed only after foundCameras has located "Main Camera"; the mute flag
			// flips either way.
			if (!mute){
				mute = true; //End Sound
				if(_mainCamera != null)
					AudioListener.volume = 0;
			}
			else{
				mute = false; //Active Sound
				if(_mainCamera != null)
					AudioListener.volume = 1;
			}
			changeTextImage();
		}
		//Selecciona el sonido al inicio del juego, según el modo que esté le pone el volumen.
		public void selectSound()
		{ // detecta si el sonido esta activado cuando entra en el pause

			if (mute)
			{
				
				if(_mainCamera != null)
					AudioListener.volume = 0;
			}
			else
			{
				if(_mainCamera != null)
					AudioListener.volume = 1;
			}
			changeTextImage();
		}

		//Cambia el icono de video de sonido según el modo en que se encuentre.
		public void changeTextImage()
		{ // condicional del texto del pause y el menu; puede asignar imagenes de tipo sprite.
			// Launch_Screen shows a sprite icon and other scenes a TextMesh label. _soundOff must
			// have been found by foundCameras and carry the matching component.
			if (mute)
			{
				if(Application.loadedLevelName == "Launch_Screen")
				{
					_soundOff.GetComponent<SpriteRenderer>().sprite = imageSoundOff;
					imageTempSound = imageSoundOff;
				}else
				{
					_soundOff.GetComponent<TextMesh>().text = "Sound Off";
				}
				
			}
			else
			{
				if(Application.loadedLevelName == "Launch_Screen")
				{
					_soundOff.GetComponent<SpriteRenderer>().sprite = imageSoundOn;
					imageTempSound = imageSoundOn;
				}
				else
				{
					_soundOff.GetComponent<TextMesh>().text = "Sound On";
				}
			}
		}
		//Funcion que busca las gameObjects camaras, si está en la casa de seguridad o en el nivel.
		public void foundCameras()
		{
				// Must run again after each scene load. Find only sees active objects, so an
				// inactive target leaves the reference null.
				_mainCamera = GameObject.Find("Main Camera");

				_safeHouse = GameObject.Find("SafeHouse Camera");
				_soundOff = GameObject.Find("SoundOff");
			selectSound();
		}

		
		// Update is called once per frame
		void Update ()

		{//Actualiza que sea el sonido correcto, en caso de haberse cambiado.
			
			// While unpaused outside the launch screen, the mute setting is re-applied every
			// frame. This undoes the pause menu's volume 0 after resuming.
			if (Application.loadedLevelName != "Launch_Screen" &&
			    Time.timeScale == 1)
			{
				if(!mute){
					if(_mainCamera != null)
						AudioListener.volume = 1;
				}else{
					if(_mainCamera != null)
						AudioListener.volume = 0;
				}
			}

		}
		
	}
}

using UnityEngine;
using GAF.Core;

namespace LorriFen.MeldaTor {
	/// <summary>
	/// Keyboard menu with three options: 0 story, 1 survival, 2 sound.
	/// </summary>
	public class MainMenu : MonoBehaviour
	{
		private float _inputYRaw;
		private int selectOption; // guarda la opcion seleccionado
		private bool _canMove;
		private bool _selectOption;// solo se activa cuando se presiona return
		public GameObject storyMode;
		public GameObject survivalMode;
		public GameObject sound;
		GameObject _soundController;
		public GameObject prefagSoundController;

		public GameObject camera; //es la referencia de el GameObject camera de la escena Launch_Screen

		// creacion del loadingScreen, se acticva en el submenu del Launch_Screen
		public GameObject loadingScreen;

		//sonido
		AudioSource _audioSource;
		public AudioClip selectButton;
		public AudioClip navegationButton;
		//texturas normales
		Sprite _storyModeNormal;
		Sprite _soundOffNormal;
		Sprite _soundOnNormal;
		Sprite _survivalNormal;

		//texturas Over
		public Sprite storyModeOver;
		public Sprite soundOffOver;
		public Sprite soundOnOver;
		public Sprite survivalOver;

		void Awake(){
			_audioSource = gameObject.GetComponent<AudioSource> ();
		}
		// Use this for initialization
		void Start () {
			// Looks for an existing SoundController by the name Instantiate gives its clones, and
			// creates one only if none exists.
			_soundController = GameObject.Find ("SoundController(Clone)");
			// The loading screen is parked off view until a mode is chosen, then moved to the
			// origin.
			loadingScreen.transform.position = new Vector3 (0f, -10f, 0f);

			_storyModeNormal = storyMode.GetComponent<SpriteRenderer>().sprite;
			_soundOffNormal = sound.GetComponent<SpriteRenderer>().sprite;
			_soundOnNormal = sound.GetComponent<SpriteRenderer>().sprite;
			_survivalNormal = survivalMode.GetComponent<SpriteRenderer>().sprite;

			//busca el sonido en la escena inicial, para cargalo y manejarlo.
			if (_soundController == null) {
				_soundController = Instantiate (prefagSoundController) as GameObject;

			} 
			//guarda la refencias de la camara en el soundController
			_soundController.GetComponent<SoundGame>().foundCameras();
		}
		void OnEnable()
		{
			_selectOption = false;

		}
		//KeyDown
		void Update () 
		{

			// Uses the previous frame's axis value. The stick or key must go back inside -0.2..0.2
			// before the cursor can move another step.
			if (_inputYRaw > -.2 && _inputYRaw < .2) //verifica si se puede mover el cursor. 
			{
				_canMove = true;
			}
			// verifica si se selecciono alguna opcion para pasar al subMenu
			if (!_selectOption) {
				// A raw axis from keys is exactly -1, 0 or 1, which the comparisons below rely on.
				_inputYRaw = Input.GetAxisRaw("Vertical"); //coje el eje vertical del teclado

				//  verifica la opcion seleccionada  ( de tres opciones)
				switch (selectOption)
				{ 
				case 0:
					storyMode.GetComponent<SpriteRenderer>().sprite = storyModeOver;
					storyMode.transform.localPosition = new Vector3 (-.03f, .25f, -42.5f); //posicion del cursor-selector
					survivalMode.GetComponent<SpriteRenderer>().sprite = _survivalNormal;
					// When not highlighted, the sound icon comes from SoundGame, so it shows the
					// current mute state.
					sound.GetComponent<SpriteRenderer>().sprite = _soundController.GetComponent<SoundGame>().imageTempSound;
					break;
				case 1:
					storyMode.GetComponent<SpriteRenderer>().sprite = _storyModeNormal;
					storyMode.transform.localPosition = new Vector3 (.19f, .25f, -42.5f);//posicion del cursor-selector
					survivalMode.GetComponent<SpriteRenderer>().sprite = survivalOver;
					sound.GetComponent<SpriteRenderer>().sprite = _soundController.GetComponent<SoundGame>().imageTempSound;
					break;
				case 2:
					if(_soundController.GetComponent<SoundGame>().mute)//verifica si esta en mute para cambiar la imagen.
					{
						sound.GetComponent<SpriteRenderer>().sprite = soundOffOver;
					}else{
						sound.GetComponent<SpriteRenderer>().sprite =soundOnOver;
					}
					storyMode.GetComponent<SpriteRenderer>().sprite = _storyModeNormal;
					storyMode.transform.localPosition = new Vector3 (.19f, .25f, -42.5f);//posicion del cursor-selector
					survivalMode.GetComponent<SpriteRenderer>().sprite = _survivalNormal;
					break;
				default:
				
					print ("esta fuera de rango " + selectOption);
					break;
				} 
				//verifica si selecciono alguna opocion  arriba
				if (_inputYRaw == 1 && _canMove && selectOption > 0) {
					selectOption--;//reduce 1 al opcion seleccionada 
					_audioSource.clip = selectButton;//caraga el sondio 'selectBUtton'
					_audioSource.Play();//reproduce el sonido
					_canMove = false;

  				} //verifica si selecciono alguna opocion  abajo
				else if (_inputYRaw == -1 && _canMove && selectOption < 2) {
					selectOption++;//suma 1 al opcion seleccionada 
					_audioSource.clip = selectButton;
					_audioSource.Play ();
					_canMove = false; 
				} 

				//verifica si presiono 'enter'
				if (Input.GetKeyDown ("return")) {
					_audioSource.clip = navegationButton;
					_audioSource.Play();
					switch (selectOption)
					{ 
					case 0:
						loadingScreen.transform.position = new Vector3 (0f, 0f, 0f);
						storyMode.GetComponent<LaunchScreenButton>().selectOption();
						// Freezes the menu after a mode is chosen until the next OnEnable. The
						// sound option leaves the menu active.
						_selectOption = true;
						break;
					case 1:
						loadingScreen.transform.position = new Vector3 (0f, 0f, 0f);
						survivalMode.GetComponent<LaunchScreenButton>().selectOption();
						_selectOption = true;
						break;
					case 2:
						_soundController.GetComponent<SoundGame>().fuctionSound(camera.gameObject);	// cambia el valor booleano de mute y carga la imagen noMute y Mute segun el valor .
						break;
					default:
						print ("esta fuera de rango " + selectOption);
						break;
					} 
				}
			} 
		}
	}
}

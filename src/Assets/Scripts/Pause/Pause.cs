/*
 * Runs the in-game pause menu. Return toggles pause through optionPause, which freezes time, turns
 * off player movement and input, and shows the menu. Update then handles up/down navigation over
 * four options, highlights the chosen one and acts on Return. The pause object is reparented each
 * frame to whichever camera, safe house or main, is enabled. While paused the audio listener
 * volume is held at zero, and in Level_0 the in-game tutorial and gunpowder items are swapped
 * around the menu and the tutorial box.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class Pause : MonoBehaviour 
	{
		private Color _overColor = Color.yellow;

		public GameObject _pauseMenu;

		public GameObject _mainMenu;
		public GameObject _ResumePause;
		public GameObject _soundOff;
		public GameObject tutorialText;
		public GameObject tutorialBox;

		public GameObject itemsGunPowder;
		private GameObject _soundController;
		private GameObject _safeHouseCamera;
		private GameObject _principalCamera;

		AudioSource _audioSource;
		private GameObject _tutorialInGame;
		private GameObject _loadingWall;

		Camera _componentCameraSafeHouse;
		private Player _player;
		private float _inputYRaw;
		/// <summary>
		/// Menu index 0 to 3: resume, tutorial, sound toggle, main menu; the navigation bounds keep
		/// it in that range.
		/// </summary>
		private int selectOption; 
		/// <summary>
		/// Re-armed only when the vertical axis returns near zero, so one held press moves the
		/// selection by one step.
		/// </summary>
		private bool _canMove;
		private Color _startColor; 
		private Camera _camera;
		/// <summary>
		/// Set when the player's input was already off at pause time, so that resuming does not
		/// turn it back on when the safe house exists.
		/// </summary>
		private bool _isDeactiveInput;

		/// <summary>
		/// Guard on Return so that one press either opens the menu or selects an option, not both.
		/// </summary>
		private bool _canSelect;

		private void Awake()
		{
			_audioSource = this.gameObject.GetComponent<AudioSource>();
			_tutorialInGame = GameObject.Find("TutorialInGame");
			_loadingWall = GameObject.Find("LoadingScreenWall");
		}


		// Use this for initialization
		void Start () 
		{
            _safeHouseCamera = GameController.instance.safeHouseCamera;
			_principalCamera = this.gameObject.transform.root.gameObject;

			if (_safeHouseCamera != null)
			{
				_componentCameraSafeHouse = _safeHouseCamera.GetComponent<Camera>();
			}

            _soundController = GameController.instance._soundController;
			_soundController.GetComponent<SoundGame>().foundCameras();

			_pauseMenu.SetActive(false);

            _player = GameController.instance.player;
            _camera = GameController.instance.mainCamera;

			_startColor = _ResumePause.GetComponent<TextMesh>().color;

			// Time.timeScale persists across scene loads, so a scene entered while paused would
			// otherwise stay frozen.
			if(Time.timeScale == 0)
			{
				Time.timeScale = 1;
				_pauseMenu.SetActive(false);
			}



			tutorialBox.SetActive(false);
			itemsGunPowder.SetActive(false);

			// Places the pause object at local z 10 under its parent camera and the gunpowder
			// items 4.2 units above the menu.
			this.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 10.0f);
			_pauseMenu.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			tutorialBox.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
			itemsGunPowder.transform.localPosition = new Vector3 (0.0f, 4.2f, 0.0f);

		}

        public void optionPause() 
		{
			// Resume path: restores time, then input by the safe-house rule below, then movement,
			// and clears _isDeactiveInput for the next pause.
			if (Time.timeScale == 0)
            {
				if(!_soundController.GetComponent<SoundGame>().mute)
				{
					
				}
				Time.timeScale = 1;
				print("input en el  final del pause esta "+ _isDeactiveInput);

				if (_componentCameraSafeHouse != null)
				{ // sí la casa de seguridad existe, busca al jugador y determina si el input está activado según esté o no activa la cámara de la casa de seguridad
					if(!_isDeactiveInput && !_componentCameraSafeHouse.enabled)
					{
						_player.activeInput(true);
					}
				} 
				else 
				{ // no existe la casa de seguridad, lo activa al momento de reanudar el juego
					_player.activeInput(true);
				}

				_player.activeMovement(true);
				_pauseMenu.SetActive(false);
				_isDeactiveInput = false;
				
            }
            else
            {
				Time.timeScale = 0;
				// Records that input was off before this pause, so resuming with the safe house
				// present leaves it off.
				if(!_player.getInput())
				{
					_isDeactiveInput = true;
				}
				print("input en el  comienzo del pause esta "+ _isDeactiveInput);
				_player.activeMovement(false);
				_player.activeInput(false);
				_pauseMenu.SetActive(true);

				// Each pause opens with the first option highlighted.
				selectOption = 0;

            }

        	
        }

		// Update is called once per frame
		void Update () 
		{
			// Keeps the in-game tutorial hidden while the loading wall is shown.
			if (_loadingWall != null && _loadingWall.activeInHierarchy && _tutorialInGame != null)
			{
				_tutorialInGame.SetActive(false);
			}

			_inputYRaw = Input.GetAxisRaw("Vertical");


			if(_componentCameraSafeHouse != null)   //condicional que acomoda el pausa, para las cámaras según el lugar donde se esté.
			{
				if(_componentCameraSafeHouse.enabled)
				{
					this.gameObject.transform.parent = _safeHouseCamera.transform;
					_pauseMenu.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
					this.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 10.0f);
					_pauseMenu.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				}
				else
				{
					this.gameObject.transform.parent = _principalCamera.transform;
					_pauseMenu.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					this.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 10.0f);
					_pauseMenu.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	
				}
			}

			if (!Input.GetKeyUp("return"))
			{
				_canSelect = true;
			}

        	// Opening requires the player's input to be on, so a pause cannot start while input is
        	// disabled elsewhere.
        	if (Input.GetKeyDown("return") && !_pauseMenu.activeInHierarchy && _canSelect && _player.getInput())
        	{
				_audioSource.Play();
				optionPause();
				// Clearing it here stops the menu block below, later in this same frame, from
				// reading the same Return press as selecting Resume.
				_canSelect = false;
            }


			if(_pauseMenu.activeInHierarchy)
			{
				if (Application.loadedLevelName == "Level_0")
				{
					_tutorialInGame.SetActive(false);
					if(!tutorialBox.activeInHierarchy)
					{
						itemsGunPowder.SetActive(true);
					}
					else
					{
						itemsGunPowder.SetActive(false);
					}
				}
				AudioListener.volume = 0; //silencia el sonido durante la pausa

				// Axis values inside (-0.2, 0.2) count as released.
				if(_inputYRaw > -0.2 && _inputYRaw < 0.2)
				{
					_canMove = true;
				}

				// The selected item gets font size 35 and the over colour; the other three get
				// size 30 and the Resume item's starting colour.
				switch(selectOption)
				{
					case 0:
					_ResumePause.GetComponent<TextMesh>().fontSize = 35;
					_ResumePause.GetComponent<TextMesh>().color = _overColor;

					tutorialText.GetComponent<TextMesh>().fontSize = 30;
					tutorialText.GetComponent<TextMesh>().color = _startColor;

					_soundOff.GetComponent<TextMesh>().fontSize = 30;
					_soundOff.GetComponent<TextMesh>().color = _startColor;

					_mainMenu.GetComponent<TextMesh>().fontSize = 30;
					_mainMenu.GetComponent<TextMesh>().color = _startColor;

					break;

					case 1:
					tutorialText.GetComponent<TextMesh>().fontSize = 35;
					tutorialText.GetComponent<TextMesh>().color = _overColor;

					_mainMenu.GetComponent<TextMesh>().fontSize = 30;
					_mainMenu.GetComponent<TextMesh>().color = _startColor;

					_ResumePause.GetComponent<TextMesh>().fontSize = 30;
					_ResumePause.GetComponent<TextMesh>().color = _startColor;

					_soundOff.GetComponent<TextMesh>().fontSize = 30;
					_soundOff.GetComponent<TextMesh>().color = _startColor;

					break;

					case 2:
					_soundOff.GetComponent<TextMesh>().fontSize = 35;
					_soundOff.GetComponent<TextMesh>().color = _overColor;
					
					tutorialText.GetComponent<TextMesh>().fontSize = 30;
					tutorialText.GetComponent<TextMesh>().color = _startColor;
					
					_ResumePause.GetComponent<TextMesh>().fontSize = 30;
					_ResumePause.GetComponent<TextMesh>().color = _startColor;
					
					_mainMenu.GetComponent<TextMesh>().fontSize = 30;
					_mainMenu.GetComponent<TextMesh>().color = _startColor;
					break;

					case 3:
					_mainMenu.GetComponent<TextMesh>().fontSize = 35;
					_mainMenu.GetComponent<TextMesh>().color = _overColor;

					tutorialText.GetComponent<TextMesh>().fontSize = 30;
					tutorialText.GetComponent<TextMesh>().color = _startColor;

					_ResumePause.GetComponent<TextMesh>().fontSize = 30;
					_ResumePause.GetComponent<TextMesh>().color = _startColor;

					_soundOff.GetComponent<TextMesh>().fontSize = 30;
					_soundOff.GetComponent<TextMesh>().color = _startColor;

					break;

					default:
					print("esta fuera de rango " + selectOption);
					break;

				}//final de switch

				// Up (axis exactly 1) moves toward index 0 and down (exactly -1) toward 3. For
				// example, from 0, holding down reaches 1 and stays there until the axis returns
				// to the dead zone.
				if(_inputYRaw == 1.0f && _canMove && selectOption > 0)
				{
					selectOption--;
					_canMove = false;
				}
				else if(_inputYRaw == -1.0f && _canMove && selectOption < 3)
				{
					selectOption++;
					_canMove = false;
				}

				// Return is ignored while the tutorial box's TutorialPause reports itself active.
				if(!tutorialBox.GetComponent<TutorialPause>()._isActive && Input.GetKeyDown("return") && _canSelect)
				{
					_canSelect = false;
					_audioSource.Play();
					switch(selectOption)
					{
						case 0:
						optionPause();
						break;

						case 1:
						
						print("Entro al tutorial");
						// The Level_0 block above shows the gunpowder items again once the
						// tutorial box is inactive.
						itemsGunPowder.SetActive(false);
						tutorialBox.SetActive(true);						
						break;

						case 2:
						print("camera "+ _camera.name);
						print("_sound "+ _soundController.name);
						// Toggles mute in SoundGame and updates its sound label.
						_soundController.GetComponent<SoundGame>().fuctionSound(_camera.gameObject);
						break;

						case 3:
						_mainMenu.GetComponent<LaunchScreenButton>().selectOption();
						break;

						default:
						print("esta fuera de rango " + selectOption);
						break;
					}

				}

			}//Aquí termina menú del pause
            else
            {
				// Outside the pause, Level_0 shows the in-game tutorial unless a loading wall
				// exists and is active.
				itemsGunPowder.SetActive(false);
				if (Application.loadedLevelName == "Level_0")
				{
					if(_loadingWall != null)
					{
						if(!_loadingWall.activeInHierarchy)
						{
							_tutorialInGame.SetActive(true);
						}
					}
					else
					{
						_tutorialInGame.SetActive(true);
					}
				}
            }
			
		}

	}	

}

using UnityEngine;

namespace LorriFen.MeldaTor
{
    /// <summary>
    /// Scene controller. It wires up the player and the enemies manager, switches music, forwards
    /// HUD updates and runs the end-of-level and game-over transitions.
    /// </summary>
    public class Level : MonoBehaviour
    {
        //----- attributes -----------------------
        
        //|--- Constants ---      
        public enum SceneType
        {
            TUTORIAL,
            FIGHT,
            PUZZLE,
            CINEMATIC,
            SAFE_HOUSE
        }

        public enum SceneStartCondition
        {
            LEVEL_START, // scene starts after the level starts
            PLAYER_POSITION, // scene starts after the player is in a certain position
            TIMER, // scene starts after a certain time has started since the previous scene or level start
            TRIGGER_EVENT, // event triggers the scene to start
        }

        public enum EndOfLevelStartCondition
        {
            PLAYER_POSITION, // endOfLevel starts after the player is in a certain position
            EVENT_TRIGGER, // event triggers the endOfLevel to start
        }

        public enum PlayerAnimationStartCondition
        {
            IMMEDIATE,
            TIMER,   
        }

        public enum EventStartCondition
        {
            IMMEDIATE, // enemies are launched inmediately
            PLAYER_POSITION, // enemies compound is launched after the player is in a certain position
            TIMER, // enemies compound is launched after a certain time has started since some event
        }
        //|--- variables ---
        //---------- private ----------
        private Player _player;
        private LevelManager _levelManager;
        private EnemiesManager _enemiesManager;
        private CameraMovement _cameraController;

		public MiniHudWeapon miniHudWeapon;
		public MiniHudGrenade miniHudGrenade;
		public MiniHudLifes miniHudLifes;
		public StreakController streakController;
		public EnemiesHUDController hudController;
       
        private int _sceneIndex;

        //-------audios levels
        private AudioSource _audioSource;
		public AudioClip lvl1Music;
		public AudioClip lvl1SafeHouseMusic;
        public AudioClip lvl1BossMusic;
        public float volumeMusic = 1.0f;
        public float volumenSafeHouse= 1.0f;
        public float volumenBoss= 1.0f;
        //----- methods ------------------------
        
		void Awake ()
		{
			// the audiosource
			_audioSource = gameObject.GetComponent<AudioSource> ();

			// Camera.main must carry a CameraMovement. Both closing fades use it.
			_cameraController = Camera.main.GetComponent<CameraMovement> ();
		}

        void Start()
        {	 
            Log.Dorrovex("<color=green>Level Start()</color>");
            _levelManager = LevelManager.getInstance();
            initialize();

            // Music starts only when an AudioSource is present. It is the same component cached in
            // Awake.
            if (GetComponent<AudioSource>() != null)
            {
                musicLvl1();
            }



        }

        /**
         * Almacena los scripts del player y enemiesManager,
         * reinicia el indice _sceneIndex
         **/
		public void initialize()
		{
			Log.Dorrovex("<color=green>Level Start()</color>");

			//Ubicamos las referencias del player
			_player = GameObject.Find ("Player").GetComponent<Player>();
			// Requires a GameObject named "Player" that has a Player component.
			_player.init(this);
            
			//Inicializamos los enemy manager
            _enemiesManager = EnemiesManager.getInstance();
			_enemiesManager.initialize(this, _player.gameObject);
			// Both handlers remove themselves when they fire, so boss music and the ending run
			// once per subscription.
			_enemiesManager.bossEnemyAppear += musicBoss;
            _enemiesManager.bossEnemyKilled += endOfLevelHandler;

			_sceneIndex = 0;
			
			}

        private void endOfLevelHandler()
        {
            // Unsubscribing first keeps a repeated boss-killed event from replaying the ending.
            _enemiesManager.bossEnemyKilled -= endOfLevelHandler;

            // Input and movement are turned off before saving, so the player cannot act during the
            // fade.
            _player.activeInput(false);
            _player.activeMovement(false);
            GameController.instance.saveTime();
            GameController.instance.saveGameCompleted();

            _cameraController.showFadeInFinalScreen(fadeEffectCompleted);
        }

        // called when the fade effect is completed
        private void fadeEffectCompleted()
        {
			// Waits 2 s after the fade before loading. Invoke uses the method name, so renaming
			// loadLaunchScreen breaks this without a compile error.
			Invoke ("loadLaunchScreen", 2.0f);
        }

		private void loadLaunchScreen()
        {
			Application.LoadLevel("Launch_Screen");
        }

		public void musicLvl1(){
			_audioSource.clip = lvl1Music;
            _audioSource.volume = volumeMusic;
			_audioSource.Play();
		}
		
		public void musicSafeHouse(){
			_audioSource.clip = lvl1SafeHouseMusic;
            _audioSource.volume = volumenSafeHouse;
			_audioSource.Play();
		}
        public void musicBoss(BossEnemyData enemyData)
        {
            _enemiesManager.bossEnemyAppear -= musicBoss;
            _audioSource.clip = lvl1BossMusic;
            _audioSource.volume = volumenBoss;
            _audioSource.Play();
        }
        public void whitOutMusic(){
			_audioSource.clip = null;
		}
		//Auxiliary 
		private void test()
		{
			Debug.Log ("Esto es una prueba");
		}

        /**
         * Funcion que se llama desde el player y que actualiza el prefab miniHudWeapon.
         * @param {Integer} id Id del icono del arma
         * @param {String} value Texto de las balas
         **/
		public void updateMiniHudWeapon(int id, string value)
		{
			if(miniHudWeapon != null)
			{
				miniHudWeapon.update(id, value);
			}
			else
			{
				Debug.LogError("No se ha seteado el prefab MiniHudWeapon en " + this.gameObject.name);
			}
		}

		/// <summary>
		/// Funcion que se llama desde el player y que actualiza el prefab miniHudGrenade.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="value">Value.</param>
		public void updateMiniHudGrenade(int id, string value)
		{
			if(miniHudGrenade != null)
			{
				miniHudGrenade.update(id, value);
			}
			else
			{
				Debug.LogError("No se ha seteado el prefab MiniHudGrenade en " + this.gameObject.name);
			}
		}

		/// <summary>
		/// Funcion que se llama desde el player y que actualiza el prefab miniHudLifes.
		/// </summary>
		/// <param name="value">Value.</param>
		public void updateMiniHudLifes(int value)
		{
			if(miniHudLifes != null)
			{
				miniHudLifes.update(value);
			}
			else
			{
				Debug.LogError("No se ha seteado el prefab MiniHudLifes en " + this.gameObject.name);
			}
		}

		public void updateStreakController(int value)
		{
			if(streakController != null)
			{
				streakController.setMaxStreak(value);
			}
			else
			{
				Debug.LogError("No se ha seteado el prefab StreakController en " + this.gameObject.name);
			}
		}

		public void playerDead()
		{
			// The death event fires even when hudController is missing. Only the streak update is
			// skipped.
			_enemiesManager.launchPlayerDeathEvent();
			if(hudController != null)
			{
				this.updateStreakController(hudController.enemyKillNumber);
				GameController.instance.saveStreak(hudController.enemyKillNumber);
			}
			else
			{
				Debug.LogError("No se ha seteado el prefab HUDController en " + this.gameObject.name);
			}
		}

		public void playerRebirth()
		{
			_enemiesManager.launchPlayerRebirthEvent();
		}
        
		public void setItemInScenary(Vector3 position,string name)
        {
			// Items never drop in survival mode.
			if(GameController.instance.isSurvivalMode)
				return;
			
			position.y += 3;
			// The integer Range excludes its upper bound, so the roll is 1 to 10. An id of zero or
			// less means no drop.
			int dropObj = UnityEngine.Random.Range(1,11);
			int id = Relations.getIdItem (name, dropObj);
			if(id > 0)
			{
				GameController.instance.itemManager.ActivePoolItem(id, position);
           	}
        }

        /// <summary>
        /// Only input is turned off here, unlike the boss ending. The launch screen loads right
        /// after the fade, without the 2 s wait.
        /// </summary>
        public void gameOver()
        {
            _player.activeInput(false);
            GameController.instance.saveTime();

			_cameraController.showFadeInGameOver(loadLaunchScreen);
        }
    }
}

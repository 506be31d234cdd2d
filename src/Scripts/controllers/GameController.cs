/*
 * Scene-wide singleton holding shared game references. The first instance to wake becomes instance
 * and runs init, which loads prefabs, creates the KongregateApi object, initializes the inventory,
 * and looks up the HUD timer, sound controller and item manager. Later instances destroy their own
 * GameObject. The save methods forward streaks, time and completion to KongregateApi, so they need
 * init to have run.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class GameController : MonoBehaviour
    {
        private GameController()
        {
        }

        private static volatile GameController _singleton = null;
        public static GameController instance { get { return _singleton; } }

        public BulletManager bulletManager;
        public Inventory inventory;
        public Player player;
        public Camera mainCamera;
        public GameObject safeHouseCamera;
        public ItemManager itemManager;
        public bool isSurvivalMode;
        public bool isKeyBoard = true;
        public GameObject _soundController;
        private KongregateApi _kongregate;
        public HudTimeController hudTimerController;

        void Awake()
        {
            if (_singleton == null)
            {
                _singleton = this;
                // Only the first instance runs init; duplicates are destroyed below.
                _singleton.init();
            }
            else if (this != _singleton)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Prefabs are loaded first because the KongregateApi and sound controller objects below
        /// come from PrefabsLoader.getPrefab.
        /// </summary>
        public void init()
        {
            //Se iniciliza el loader
            PrefabsLoader.loadPrefabs();

            //Se inicializa componente de Kongregate
            GameObject _kongregateObject = Instantiate(PrefabsLoader.getPrefab("kongregate")) as GameObject;
            _kongregate = _kongregateObject.GetComponent<KongregateApi>();

            //Se inicializa el componente del inventario
            inventory.init();

            hudTimerController = FindObjectOfType<HudTimeController>();
            if (hudTimerController == null) { Debug.LogError("No se encontro el HudTimerController en la escena"); }

            //Se inicializa el componente de sonido
            _soundController = GameObject.Find(TagsAndLayers.SOUND_CONTROLLER);
            // GameObject.Find matches by name, and Instantiate names copies with "(Clone)", so a
            // sound controller created earlier is reused instead of duplicated.
            if (_soundController == null)
            {
                GameObject _componentSoundController = PrefabsLoader.getPrefab("SoundController");
                _soundController = Instantiate(_componentSoundController) as GameObject;
            }

            itemManager = FindObjectOfType<ItemManager>();
        }

        public void saveStreak(int kills)
        {
            _kongregate.saveStreak(kills, isSurvivalMode);
        }

        public void saveTime()
        {
            // A missing HUD timer saves 0 seconds.
            int timer = hudTimerController == null ? 0 : hudTimerController.currentSeconds;
            _kongregate.saveTime(timer, isSurvivalMode);
        }

        public void saveGameCompleted()
        {
            _kongregate.saveGameCompleted();
        }
    }
}

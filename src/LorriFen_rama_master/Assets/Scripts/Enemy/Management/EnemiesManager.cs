/*
 * Scene-wide coordinator for enemies, reached through a lazily created singleton. Spawn spots and
 * wave controllers can register before initialize runs, so both dictionaries are created on first
 * registration; initialize then stores the level and player, builds the pool object and
 * initializes every registered wave controller. Spawning takes a clone from EnemiesPoolManager,
 * places it on a spot and starts its behaviour, while a death swaps in a pooled death object and
 * the enemy goes back to the pool. Events report enemy deaths, boss appearance and death, and
 * player death and rebirth.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class EnemiesManager : MonoBehaviour
    {
        /// <summary>
        /// Clase con el comportamiento de todos los enemigos y su manejo.
        /// </summary>
        
        //Atributos del nivel y info de los enemigos
        private Level _level;
        private GameObject _playerGO;
        /// <summary>
        /// Incremented as soon as a spawn is requested, delayed or not, and decremented when the
        /// pool is empty, when an enemy is deactivated, and by the number of enemies cleared in
        /// deactivateEnemiesInScene.
        /// </summary>
        private int _enemiesInSceneCounter;
        /// <summary>
        /// Death objects handed out by setEnemyDeath; entries are removed only when
        /// deactivateEnemiesInScene forces them back into the pool.
        /// </summary>
        private List<GameObject> _enemiesDeathEnabled;
        private Level.SceneType _sceneType;

        //Pools
        EnemiesPoolManager _enemiesPoolManager;

        //Generación de nuevos enemigos en la escena.
        private Dictionary<int, EnemyWavesController> _enemyWaveControllers;

        //Spots de enemigos en la escena
        private Dictionary<int, EnemySpot> _enemySpots;

        //Controles para la inicialización de los enemigos
        private int _enemyIdCounter;
        /// <summary>
        /// Starts at -1, a value Random.Range(0, 3) never returns.
        /// </summary>
        private int _previousEnemySpotActivated = -1;
        private bool _playerIsLive = true;

        //Eventos
        public event enemyDeathHandler enemyDeathEvent;
        public event playerKilled playerKilledEvent;
        public event playerRebirth playerRebirthEvent;
        public event bossEnemyAppearHandler bossEnemyAppear;
        public event bossEnemyDeathHandler bossEnemyKilled;

        /* -- Metodos públicos -- */
        public void initialize(Level level, GameObject player)
        {
            Log.Armando("<color=green>EnemiesManager.initialize()</color>");

            _level = level;
            _playerGO = player;
            _enemiesDeathEnabled = new List<GameObject>();
            
            // Builds the pool before the wave controllers are initialized, so the pool already
            // exists when any controller starts.
            getEnemiesPool(0);

            initializeEnemyWaveControllers();
        }

        private void getEnemiesPool(int levelIndex)
        {
            GameObject go = GameObject.Find("Enemies Pool");

            // The pool manager is added to a new root object at the origin, and the containers and
            // clones it creates become children of that object.
            go = new GameObject("Enemies Pool");
            go.transform.position = Vector3.zero;

            _enemiesPoolManager = go.AddComponent<EnemiesPoolManager>();
            _enemiesPoolManager.initialize(levelIndex);
        }

        public void registerEnemySpotController(EnemyWavesController enemySpot, int id)
        {
            // The first registration creates the dictionary and skips the duplicate check; a later
            // duplicate id is logged and ignored, so the first controller registered with an id
            // keeps it.
            if (_enemyWaveControllers == null)
            {
                _enemyWaveControllers = new Dictionary<int, EnemyWavesController>();
            }
            else if (_enemyWaveControllers.ContainsKey(id))
            {
                Debug.Log("<color=red>Advertencia: Ya existe un enemySpotController con ese id: </color>" + id);
                return;
            }

            _enemyWaveControllers.Add(id, enemySpot);
        }

        public void registerEnemySpot(EnemySpot enemySpot)
        {
            //Inicializa el diccionario de spots de enemigos
            if (_enemySpots == null)
            {
                _enemySpots = new Dictionary<int, EnemySpot>();
            }
            else if (_enemySpots.ContainsKey(enemySpot.id))
            {
                Debug.Log("<color=red>Advertencia: Ya existe un enemySpot con ese id: </color>" + enemySpot.id);
                return;
            }

            //Para hacerlo invisible
            enemySpot.GetComponent<Renderer>().enabled = false;

            //Para ponerlo en el diccionario de spots
            _enemySpots.Add(enemySpot.id, enemySpot);
        }

        //Métodos para crear los enemigos dentro de la escena
        private void initializeEnemyWaveControllers()
        {
            if (_enemyWaveControllers == null)
            {
                return;
            }

            foreach (int waveControllerId in _enemyWaveControllers.Keys)
            {
                _enemyWaveControllers[waveControllerId].initialize();
            }
        }

        //Para escoger el punto de aparición aleatorio de los enemigos, además de evitar que salga al mismo lugar
        private int randomAppearPointIndex()
        {
            int index = 0;

            do
            {
                // The int overload excludes the upper bound, so index is 0, 1 or 2.
                index = Random.Range(0, 3);
            } while (index != _previousEnemySpotActivated && _enemyWaveControllers[index] == null);

            _previousEnemySpotActivated = index;

            return index;
        }

        //Métodos para nuevos GO dentro de la escena
        public void setNewEnemy(EnemyType type, int spotId, string parameterList, float delayTime = 0)
        {
            // Counted before any delay, so a delayed spawn is already included in
            // enemiesInSceneCounter while it waits.
            _enemiesInSceneCounter++;

            if (delayTime > 0)
            {
                // The coroutine runs on this MonoBehaviour, so it stops if this object is disabled
                // or destroyed before delayTime elapses.
                StartCoroutine(delayAppearEnemy(type, spotId, parameterList, delayTime));
            }
            else
            {
                setEnemy(type, spotId, parameterList);
            }
        }

        private IEnumerator delayAppearEnemy(EnemyType type, int spotId, string parameterList, float delayTime)
        {
            yield return new WaitForSeconds(delayTime);

            setEnemy(type, spotId, parameterList);
        }

        private void setEnemy(EnemyType type, int spotId, string parameterList)
        {
            GameObject enemy = _enemiesPoolManager.getEnemy(type);

            if (enemy == null)
            {
                // Pool exhausted: undoes the increment from setNewEnemy.
                _enemiesInSceneCounter--;
                return;
            }

            // spotId must be a registered spot id; an unknown key throws KeyNotFoundException.
            enemy.transform.position = _enemySpots[spotId].transform.position;

            // Faces the enemy toward the player: a player with smaller x gives LEFT, and any other
            // case, equal x included, gives RIGHT.
            EnemyData.Directions direction = _playerGO.transform.position.x < enemy.transform.position.x ? EnemyData.Directions.LEFT : EnemyData.Directions.RIGHT;
            string[] paramList = parameterList.Split(',');
            // Only the first comma-separated value is read: "true" gives a normal enemy and
            // "false" a dummy, e.g. "false,3" gives isDummy true. bool.Parse throws on text other
            // than true or false.
            bool isDummy = !bool.Parse(paramList[0]);

            // Each spawn takes the next id from _enemyIdCounter, which bosses share.
            enemy.GetComponent<EnemyEntity>().startBehaviour(_enemyIdCounter++, direction, isDummy, _playerGO);
        }

        public void setBossEnemy(BossEnemyType bossType, int bossSpotId)
        {
            GameObject enemy = _enemiesPoolManager.getBossEnemy(bossType);

            if (enemy == null)
                return;

            enemy.transform.position = _enemySpots[bossSpotId].transform.position;

            EnemyData.Directions direction = _playerGO.transform.position.x < enemy.transform.position.x ? EnemyData.Directions.LEFT : EnemyData.Directions.RIGHT;
            BossEnemyEntity bossEntity = enemy.GetComponent<BossEnemyEntity>();

            bossEntity.startBehaviour(_enemyIdCounter++, direction, _playerGO);

            // Listeners receive the boss's enemyData only after its behaviour has started.
            if(bossEnemyAppear != null)
            {
                bossEnemyAppear(bossEntity.enemyData);
            }
        }

        public void setEnemyInactive(EnemyEntity entity)
        {
           // Behaviour is finalized before the object is deactivated, and death listeners are told
           // only once it is back in the pool.
           _enemiesInSceneCounter--;
            
            entity.finalizeBehaviour();
            _enemiesPoolManager.returnToPool(entity.gameObject);

            if (enemyDeathEvent != null)
            {
                enemyDeathEvent(entity.enemyData);
            }
        }

        public void setEnemyDeath(EnemyEntity entity, Vector3 deathPosition)
        {
            //Obtiene el GO de la muerte y lo pone en la posición donde murió el enemigo
            GameObject enemyDeathGO = _enemiesPoolManager.getEnemyDeath(entity.enemyData.type);

            enemyDeathGO.transform.position = deathPosition;

            //Inicializa el comportamiento para ponerlo inactivo después de que termine su animacion
            enemyDeathGO.GetComponent<EnemyDeathController>().initialize(entity, setEnemyDeathInactive); 
            _enemiesDeathEnabled.Add(enemyDeathGO);

            //Informa que se debe de crear un ítem en la ubicación de la muerte del enemigo, si es necesario.
            _level.setItemInScenary(deathPosition, entity.enemyData.name);
        }

        private void setEnemyDeathInactive(GameObject enemyDeath)
        {
            _enemiesPoolManager.returnToPool(enemyDeath);
        }

        private void disablePreviousActivedEnemyDeaths()
        {
            if (_enemiesDeathEnabled.Count == 0)
                return;

            EnemyType enemyType;
            GameObject enemyDeathGO;
            // Walks backwards so removing the current entry does not shift the entries still to
            // visit.
            for (int i = _enemiesDeathEnabled.Count - 1; i >= 0; i--)
            {
                enemyDeathGO = _enemiesDeathEnabled[i];
                enemyType = enemyDeathGO.GetComponent<EnemyDeathController>().enemyType;

                _enemiesDeathEnabled.Remove(enemyDeathGO);
                setEnemyDeathInactive(enemyDeathGO);
            }
        }

        public void deactivateEnemiesInScene()
        {
            // Collected before anything is deactivated, so its count is the number of enemies that
            // were active.
            List<GameObject> activeEnemies = _enemiesPoolManager.getActiveEnemies();
            EnemyEntity entity = null;

            for (int i = 0; i < activeEnemies.Count; i++)
            {
                entity = activeEnemies[i].GetComponent<EnemyEntity>();
                // Each active enemy is finalized first, then the pool deactivates every clone of
                // every type in one pass.
                entity.finalizeBehaviour();
            }
            _enemiesPoolManager.returnAllEnemiesToPool();
            // Unlike setEnemyInactive, no enemyDeathEvent is raised for enemies cleared here.
            _enemiesInSceneCounter -= activeEnemies.Count;
            disablePreviousActivedEnemyDeaths();
        }

        public int getActiveEnemyCount(EnemyType enemyType)
        {
            return _enemiesPoolManager.getActiveEnemyCount(enemyType);
        }

        public void launchPlayerDeathEvent()
        {
            // The flag changes before listeners run, so handlers reading playerIsLive already see
            // the new value; rebirth below follows the same order.
            _playerIsLive = false;

            if (playerKilledEvent != null)
            {
                playerKilledEvent();
            }
        }

        public void launchPlayerRebirthEvent()
        {
            _playerIsLive = true;

            if (playerRebirthEvent != null)
            {
                playerRebirthEvent();
            }
        }

        public void launchBossKilledEvent()
        {
            if(bossEnemyKilled != null)
            {
                bossEnemyKilled();
            }

            // After the boss-killed listeners run, the player's input and movement are both
            // switched off.
            _playerGO.GetComponent<Player>().activeInput(false);
            _playerGO.GetComponent<Player>().activeMovement(false);
        }

        /* -- Metodos públicos -- */

        /* -- Propiedades -- */
        public EnemiesPoolManager enemiesPoolManager
        {
            get { return _enemiesPoolManager; }
        }
        public Level level
        {
            get { return _level; }
        }
        public Player player
        {
            // Looks up the Player component on every access.
            get { return _playerGO.GetComponent<Player>(); }
        }
        public int enemiesInSceneCounter
        {
            get { return _enemiesInSceneCounter; }
        }
        public Dictionary<int, EnemySpot> enemySpots
        {
            get { return _enemySpots; }
        }
        public bool playerIsLive
        {
            get { return _playerIsLive; }
        }
        /* -- Propiedades -- */

        /* ---- Singleton Instance --- */
        private static EnemiesManager _instance = null;
        public static EnemiesManager getInstance()
        {
            // The first caller, e.g. an EnemySpot's Awake, creates the Enemies Manager object, and
            // later calls return that same component.
            if(_instance == null)
            {
                GameObject go = new GameObject("Enemies Manager");
                _instance = go.AddComponent<EnemiesManager>();
            }
            return _instance;
        }
        /* ---- FIN Singleton Instance --- */
    }
}

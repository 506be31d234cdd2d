using System.Collections.Generic;
using UnityEngine;

namespace LorriFen.MeldaTor
{
    /// <summary>
    /// Keeps one list per EnemyType in each pool. An object counts as free while it is inactive in
    /// the hierarchy, so taking one activates it and returning it only deactivates it.
    /// </summary>
    public class EnemiesPoolManager : MonoBehaviour
    {
        /// <summary>
        /// Clase con el comportamiento de los pools de todos los enemigos y su manejo.
        /// Las inicialización debe de ser llamada por el Enemy Manager, para evitar 
        /// interacciones indeseadas.
        /// </summary>

        //Listas con el tipo, numero y known ojects path de todos los pools de enemigos
        private List<EnemyPoolSize> _enemiesPoolSize;
        private EnemyPoolSize _bossInstanceInfo;

        //Diccionarios con los pools de enemigos
        private Dictionary<EnemyType, List<GameObject>> _enemiesPool;
        private Dictionary<EnemyType, List<GameObject>> _deathPool;
        private Dictionary<EnemyType, List<GameObject>> _projectilePool;
        private GameObject _bossInstance;

        //Contador para el order in layer de los pools de animaciones
        private int _orderInLayerCount;

        /* -- Metodos públicos -- */
        public void initialize(int levelIndex)
        {
            Log.Armando("<color=green>EnemiesPoolManager initialize()</color>");

            _enemiesPoolSize = EnemyPoolSize.getEnemiesPoolInfo(levelIndex);
            _bossInstanceInfo = EnemyPoolSize.getBossInstanceInfo(levelIndex);

            _enemiesPool = new Dictionary<EnemyType, List<GameObject>>();
            _deathPool = new Dictionary<EnemyType, List<GameObject>>();
            _projectilePool = new Dictionary<EnemyType, List<GameObject>>();

            GameObject container = null;
            GameObject prefab = null;

            EnemyType enemyType;
            string enemyName = string.Empty;
            // The entry order fixes the sorting order of each enemy clone. With the table below, 8
            // MELDATOR clones get 0–7, the 6 PI_CHO clones get 8–13, and so on.
            for (int i = 0; i < _enemiesPoolSize.Count; i++)
            {
                enemyType = _enemiesPoolSize[i].enemyType;
                int numClones = _enemiesPoolSize[i].numClones;
                int numDeaths = _enemiesPoolSize[i].numDeaths;
                int numProjectiles = _enemiesPoolSize[i].numProjectiles;

                // A type with zero clones gets no key in _enemiesPool, so getEnemy for that type
                // throws KeyNotFoundException.
                if (numClones > 0)
                {
                    //Create container and add enemies to Enemies Pool
                    prefab = Resources.Load<GameObject>(_enemiesPoolSize[i].enemyPrefabPath);
                    // enemyName is set only in this block, and the projectile container below is
                    // named from it. An entry with projectiles but no clones would reuse the
                    // previous entry's name.
                    enemyName = prefab.name;
                    container = createClonesContainer(prefab.name);
                    // Only enemy clones receive an order in layer. Death and projectile clones are
                    // created without one.
                    instantiateClones(_enemiesPool, enemyType, prefab, container, numClones, true);
                }

                if (numDeaths > 0)
                {
                    //Create container and add enemy deaths to Death Pool
                    prefab = Resources.Load<GameObject>(_enemiesPoolSize[i].deathPrefabPath);
                    container = createClonesContainer(prefab.name);
                    instantiateClones(_deathPool, enemyType, prefab, container, numDeaths);
                }

                if (numProjectiles > 0)
                {
                    //Create container and add enemy projectiles to Enemy Projectile
                    prefab = Resources.Load<GameObject>(_enemiesPoolSize[i].projectilePrefabPath);
                    container = createClonesContainer(enemyName + "_Projectile");
                    instantiateClones(_projectilePool, enemyType, prefab, container, numProjectiles);
                }
            }

            // The boss is instantiated once and kept out of _enemiesPool. getActiveEnemies and
            // returnAllEnemiesToPool never see it.
            if (_bossInstanceInfo != null)
            {
                //Create container and add boss enemy info to Enemies Pool
                prefab = Resources.Load<GameObject>(_bossInstanceInfo.enemyPrefabPath);
                container = createClonesContainer(prefab.name);
                setBossInstance(prefab, container);
            }

        }

        /// <summary>
        /// The container sits under this pool object at local origin, so every clone of one prefab
        /// is grouped in the hierarchy.
        /// </summary>
        private GameObject createClonesContainer(string name)
        {
            //Creates a container to order the pool in the editor window
            return new GameObject(name + " Container") { transform = { parent = transform, localPosition = Vector3.zero } };
        }

        /// <summary>
        /// Dictionary.Add throws if the type already has a list in this pool. A duplicate EnemyType
        /// in the pool info therefore fails initialization.
        /// </summary>
        private void instantiateClones(Dictionary<EnemyType, List<GameObject>> clonesDictionary, EnemyType type, GameObject prefab, GameObject container, int poolSize, bool setAnimationOrderInLayer = false)
        {
            //Instantiate the clones in the desired container, and add them to the dictionary.
            GameObject clone = null;
            clonesDictionary.Add(type, new List<GameObject>());
            for (int i = 0; i < poolSize; i++)
            {
                clone = Instantiate(prefab);
                clone.transform.parent = container.transform;
                clone.transform.localPosition = Vector3.zero;
                // Clones start disabled so the get methods treat them as available.
                clone.SetActive(false);

                clonesDictionary[type].Add(clone);

                //If required, sets the order in layer of this animation according to its index
                if (setAnimationOrderInLayer)
                {
                    // The counter is shared by every type and the boss, and it increments after
                    // use. The prefab must carry an EnemyAnimationController, or this throws.
                    clone.GetComponent<EnemyAnimationController>().setAnimationOrderInLayer(_orderInLayerCount++);
                }
            }
        }

        /// <summary>
        /// The boss takes the next order after all enemy clones. With the table below,
        /// 8+6+4+6+6+6+6 = 42 clones use 0–41, so the boss gets 42.
        /// </summary>
        private void setBossInstance(GameObject prefab, GameObject container)
        {
            //Instantiate the boss in the Enemies Pool to later access it when required
            _bossInstance = Instantiate(prefab);
            _bossInstance.transform.parent = container.transform;
            _bossInstance.transform.localPosition = Vector3.zero;
            _bossInstance.SetActive(false);

            //If required, sets the order in layer of this animation according to its index
            _bossInstance.GetComponent<BossEnemyAnimationController>().setAnimationOrderInLayer(_orderInLayerCount++);
        }
        /// <summary>
        /// Returns the first inactive clone in list order, already activated, or null when all are
        /// in use. An unpooled type throws instead of returning null.
        /// </summary>
        public GameObject getEnemy(EnemyType type)
        {
            //Devuelve el primer enemigo de la lista que encuentre disponible e inactivo.
            for (int i = 0; i < _enemiesPool[type].Count; i++)
            {
                if (!_enemiesPool[type][i].activeInHierarchy)
                {
                    _enemiesPool[type][i].SetActive(true);
                    return _enemiesPool[type][i];
                }
            }

            Log.Armando("<color=red>Advertencia: El pool de enemigos no tiene mas enemigos de tipo " + type.ToString() + " disponibles.</color>");
            return null;
        }

        /// <summary>
        /// bossType is not read. The single instance is activated and returned on every call, even
        /// if it is already active.
        /// </summary>
        public GameObject getBossEnemy(BossEnemyType bossType)
        {
            //Devuelve la instancia única del BossType, en teoría solo se manda a activar una vez a esta instancia
            _bossInstance.SetActive(true);
            return _bossInstance;
        }

        /// <summary>
        /// Membership in the pools is permanent, so returning an object is just deactivating it.
        /// </summary>
        public void returnToPool(GameObject cloneGO)
        {
            //Devuelve el ultimo enemy muerto a la pisina de enemigos.
            cloneGO.SetActive(false);
        }

        public GameObject getEnemyDeath(EnemyType type)
        {
            //Devuelve el primer GO de muerte de la lista y lo prende.
            for (int i = 0; i < _deathPool[type].Count; i++)
            {
                if (!_deathPool[type][i].activeInHierarchy)
                {
                    _deathPool[type][i].SetActive(true);
                    return _deathPool[type][i];
                }
            }

            Log.Armando("<color=red>Advertencia: El pool de muertes de enemigos no tiene mas elementos de tipo " + type.ToString() + " disponibles.</color>");
            return null;
        }

        /// <summary>
        /// Types with no projectiles (MELDATOR, OX, TERRACOTA in the table) have no key here and
        /// throw KeyNotFoundException.
        /// </summary>
        public GameObject getEnemyProjectile(EnemyType type)
        {
            //Devuelve el primer GO de proyectil de la lista y lo prende.
            for (int i = 0; i < _projectilePool[type].Count; i++)
            {
                if (!_projectilePool[type][i].activeInHierarchy)
                {
                    _projectilePool[type][i].SetActive(true);
                    return _projectilePool[type][i];
                }
            }

            Log.Armando("<color=red>Advertencia: El pool de muertes de enemigos no tiene mas elementos de tipo " + type.ToString() + " disponibles.</color>");
            return null;
        }

        public List<GameObject> getActiveEnemies()
        {
            List<GameObject> enemiesInScene = new List<GameObject>();

            // Casts 0–6 to EnemyType, matching the seven entries of the pool table. Types without
            // a pool are skipped.
            for (int i = 0; i < 7; i++)
            {
                EnemyType enemyType = (EnemyType)i;
                if (!_enemiesPool.ContainsKey(enemyType))
                {
                    continue;
                }

                for (int j = 0; j < _enemiesPool[enemyType].Count; j++)
                {
                    if (_enemiesPool[enemyType][j].activeInHierarchy)
                    {
                        enemiesInScene.Add(_enemiesPool[enemyType][j]);
                    }
                }
            }

            return enemiesInScene;
        }

        public void returnAllEnemiesToPool()
        {
            List<GameObject> typeList;
            // There is no ContainsKey check here, so each EnemyType 0–6 must have an enemy pool or
            // this throws.
            for (int j = 0; j < 7; j++)
            {
                typeList = _enemiesPool[(EnemyType)j];
                for (int i = 0; i < typeList.Count; i++)
                {
                    typeList[i].SetActive(false);
                }
            }
        }

        //Obtiene la cantidad de enemigos activos
        public int getActiveEnemyCount(EnemyType type)
        {
            // An unpooled type logs and reports 0 instead of throwing.
            if (!_enemiesPool.ContainsKey(type))
            {
                Log.Armando("<color=red>El pool no tiene enemigos de tipo: </color>" + type.ToString());
                return 0;
            }

            int count = 0;
            for (int i = 0; i < _enemiesPool[type].Count; i++)
            {
                if (_enemiesPool[type][i].activeInHierarchy)
                {
                    count++;
                }
            }
            return count;
        }
        /* -- FIN Metodos públicos -- */
    }

    //Clase para contener información del pool
    public class EnemyPoolSize
    {
        /* -- Atributos públicos -- */
        public EnemyType enemyType;
        public BossEnemyType bossEnemyType;
        public int numClones;
        public string enemyPrefabPath;
        public int numDeaths;
        public string deathPrefabPath;
        public int numProjectiles;
        public string projectilePrefabPath;
        /* -- FIN Atributos públicos -- */

        /* -- Constructores -- */
        public EnemyPoolSize(EnemyType et, int nc, string epp, int nd, string dpp, int np = 0, string ppp = "")
        {
            //Constructor para EnemyType
            enemyType = et;
            numClones = nc;
            enemyPrefabPath = epp;
            numDeaths = nd;
            deathPrefabPath = dpp;
            numProjectiles = np;
            projectilePrefabPath = ppp;

            // Deaths or projectiles without clones are flagged, since the projectile container
            // name depends on the clone prefab.
            if(nc == 0)
            {
                if(nd > 0 || np > 0)
                {
                    Log.Armando("<color=red>Error en EnemyPoolSize, el enemigo " + et.ToString() + " no se le especifico un numero de clones.</color>");
                }
            }
            if(nc != 0 && epp == string.Empty)
            {
                Log.Armando("<color=red>Error en EnemyPoolSize, el enemigo " + et.ToString() + " se le especifico un numero de clones pero no se le asigno una ruta al prefab.</color>");
            }
            if (nd != 0 && dpp == string.Empty)
            {
                Log.Armando("<color=red>Error en EnemyPoolSize, el enemigo " + et.ToString() + " se le especifico un numero de muertes pero no se le asigno una ruta al prefab.</color>");
            }
            if (np != 0 && ppp == string.Empty)
            {
                Log.Armando("<color=red>Error en EnemyPoolSize, el enemigo " + et.ToString() + " se le especifico un numero de proyectiles pero no se le asigno una ruta al prefab.</color>");
            }
        }

        /// <summary>
        /// Leaves enemyType, numClones and numDeaths at their defaults. Only the prefab path is
        /// read for the boss.
        /// </summary>
        public EnemyPoolSize(BossEnemyType et, string epp, int np = 0, string ppp = "")
        {
            //Constructor para BossEnemyType
            bossEnemyType = et;
            enemyPrefabPath = epp;
            numProjectiles = np;
            projectilePrefabPath = ppp;
        }
        /* -- FIN Constructores -- */

        /* -- Metodos públicos estáticos -- */
        public static List<EnemyPoolSize> getEnemiesPoolInfo(int levelIndex)
        {
            // levelIndex is not read, so every level gets the same table. Order here drives the
            // order-in-layer assignment.
            List<EnemyPoolSize> poolSize = new List<EnemyPoolSize>();

            poolSize.Add(new EnemyPoolSize(EnemyType.MELDATOR, 8, "Prefabs/Enemies/MeldaTor/MeldaTor", 8, "Prefabs/Enemies/MeldaTor/MeldaTor_Death"));
            poolSize.Add(new EnemyPoolSize(EnemyType.PI_CHO, 6, "Prefabs/Enemies/PiCho/PiCho", 6, "Prefabs/Enemies/PiCho/PiCho_Death", 12, "Prefabs/Enemies/Enemy Projectile/PiCho_Projectile"));
            poolSize.Add(new EnemyPoolSize(EnemyType.TENGU, 4, "Prefabs/Enemies/Tengu/Tengu", 4, "Prefabs/Enemies/Tengu/Tengu_Death", 8, "Prefabs/Enemies/Enemy Projectile/Tengu_Projectile"));
            poolSize.Add(new EnemyPoolSize(EnemyType.OX, 6, "Prefabs/Enemies/Ox/Ox", 6, "Prefabs/Enemies/Ox/Ox_Death"));
            poolSize.Add(new EnemyPoolSize(EnemyType.HORSE, 6, "Prefabs/Enemies/Horse/Horse", 6, "Prefabs/Enemies/Horse/Horse_Death", 12, "Prefabs/Enemies/Enemy Projectile/Horse_Projectile"));
            poolSize.Add(new EnemyPoolSize(EnemyType.XIAO, 6, "Prefabs/Enemies/Xiao/Xiao", 6, "Prefabs/Enemies/Xiao/Xiao_Death", 12, "Prefabs/Enemies/Enemy Projectile/Xiao_Projectile"));
            poolSize.Add(new EnemyPoolSize(EnemyType.TERRACOTA, 6, "Prefabs/Enemies/Terracota/Terracota", 6, "Prefabs/Enemies/Terracota/Terracota_Death"));

            return poolSize;
        }

        public static EnemyPoolSize getBossInstanceInfo(int levelIndex)
        {
            return new EnemyPoolSize(BossEnemyType.NIAN, "Prefabs/Enemies/Nian/Nian");
        }
        /* -- Metodos públicos estáticos -- */
    }
}

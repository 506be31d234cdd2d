/*
 * Keeps fixed-size pools of projectile objects, all instantiated in Start, and hands them out on
 * request so nothing is instantiated when firing. The straight-flying kinds (short, long, stake
 * and the C4 fragments) each sit inside their own wrapper object. The code positions and activates
 * the wrapper, and the movement script rotates it. Bomb kinds (mortar, c4, volcano) sit directly
 * under a pool root and are toggled themselves. shoot and putGrenade map a type string to an
 * activation method, which takes the first inactive entry of its array and does nothing if every
 * entry is busy. getlatency reads the fire delay from each pool's first entry, so Start must have
 * filled the arrays before any emitter asks for it.
 */
using UnityEngine;
using System;

namespace LorriFen.MeldaTor
{
    public class BulletManager : MonoBehaviour
    {
        /// <summary>
        /// Size of the short pool: at most 15 short shots can be in flight, and a 16th request
        /// finds no free slot and is dropped without notice.
        /// </summary>
        private const int AMOUNTPOOL = 15;
        private const int AMOUNTPOOLGREEN = 10;
        private const int AMOUNTPOOLYELLOW = 10;
        private const int AMOUNTPOOLGRANADE = 10;
        /// <summary>
        /// Size of the C4 fragment pool. One C4 blast in MoveC4 requests 13 fragments, so a second
        /// blast that overlaps the first gets only the 12 slots still free.
        /// </summary>
        private const int AMOUNTPOOLMISILC4 = 25;

        private GameObject[] _bullet = new GameObject[AMOUNTPOOL];
        private GameObject _parentPool;
        public GameObject prefabMisilShort;

        private GameObject[] _bulletDown = new GameObject[10];
        private GameObject _parentDownPool;
        public GameObject prefabMisilLong;

        private GameObject[] _bulletCircle = new GameObject[10];
        private GameObject _parentCirclePool;
        public GameObject prefabMisilStake;

        private GameObject[] _bulletC4 = new GameObject[10];
        private GameObject _parentBulletC4Pool;
        public GameObject prefabBulletC4;

        private GameObject[] _misilC4 = new GameObject[AMOUNTPOOLMISILC4];
        private GameObject _parentC4Pool;
        public GameObject prefabC4;

        private GameObject[] _grenade = new GameObject[AMOUNTPOOLGRANADE];
        private GameObject _parentGrenadePool;
        public GameObject prefabGrenadeDown;

        private GameObject[] _bulletVolcano = new GameObject[10];
        private GameObject _parentVolcanoPool;
        public GameObject prefabVolcano;

        /// <summary>
        /// Latency of the most recently activated bomb, filled by setLatency; getlatency returns it
        /// for any type it does not recognise, and it is 0 until some bomb has been activated.
        /// </summary>
        private float _latency;
        private float _latencyEmitter;

        private void setLatency(float latency)
        {
            _latency = latency;
        }

        /// <summary>
        /// Every entry of a pool is a clone of one prefab, so index 0 stands for the whole pool;
        /// before Start has run the arrays hold null and these reads throw NullReferenceException.
        /// </summary>
        public float getlatency(string typeBullet)
        {
            switch (typeBullet)
            {
                case "short":
                    return _bullet[0].GetComponent<Bullet>().latency;
                case "long":
                    return _bulletDown[0].GetComponent<Bullet>().latency;
                case "stake":
                    return _bulletCircle[0].GetComponent<Bullet>().latency;
                case "volcano":
                    return _bulletVolcano[0].GetComponent<MoveVolcano>().latencyGranade;
                case "c4":
                    return _bulletC4[0].GetComponent<MoveC4>().latencyGranade;
                case "mortar":
                    return _grenade[0].GetComponent<MoveGrenade>().latencyGranade;
                default:
                    return _latency;
            }
        }

        // Use this for initialization
        void Start()
        {
            // pool de bala cayendo
            _parentC4Pool = new GameObject("ParentMisilC4Pool");
            // Each fragment gets its own wrapper, and only the wrapper is deactivated, so the
            // clone stays active itself but reports activeInHierarchy false; that is what the
            // activation scans test for.
            for (int i = 0; i < _misilC4.Length; i++)
            {
                _misilC4[i] = (GameObject)Instantiate(prefabBulletC4);
                var parentBullet = new GameObject("ParentMisilC4");
                _misilC4[i].transform.parent = parentBullet.transform;
                parentBullet.transform.parent = _parentC4Pool.transform;
                parentBullet.SetActive(false);
            }

            // pool de balas rectilineas 
            _parentPool = new GameObject("ParentPool");
            // Same wrapper scheme for the short pool; the wrapper is what gets moved and rotated,
            // and the bullet's local position is measured inside it.
            for (int i = 0; i < _bullet.Length; i++)
            {
                _bullet[i] = (GameObject)Instantiate(prefabMisilShort);
                var parentBullet = new GameObject("ParentMisil");
                _bullet[i].transform.parent = parentBullet.transform;
                parentBullet.transform.parent = _parentPool.transform;
                parentBullet.SetActive(false);
            }

            // pool de Balas cayendo
            _parentDownPool = new GameObject("ParentDownPool");
            for (int i = 0; i < _bulletDown.Length; i++)
            {
                _bulletDown[i] = (GameObject)Instantiate(prefabMisilLong);
                var parentBullet = new GameObject("ParentMisil2");
                _bulletDown[i].transform.parent = parentBullet.transform;
                parentBullet.transform.parent = _parentDownPool.transform;
                parentBullet.SetActive(false);
            }

            // pool de balas circular 
            _parentCirclePool = new GameObject("ParentCirclePool");
            for (int i = 0; i < _bulletCircle.Length; i++)
            {
                _bulletCircle[i] = (GameObject)Instantiate(prefabMisilStake);
                var parentBullet = new GameObject("ParentMisil3");
                _bulletCircle[i].transform.parent = parentBullet.transform;
                parentBullet.transform.parent = _parentCirclePool.transform;
                parentBullet.SetActive(false);
            }

            // pool de Granada
            _parentGrenadePool = new GameObject("ParentGrenadePool");
            // Bombs have no wrapper: each clone is parented straight to the pool root and
            // deactivated itself.
            for (int i = 0; i < _grenade.Length; i++)
            {
                _grenade[i] = (GameObject)Instantiate(prefabGrenadeDown);
                _grenade[i].transform.parent = _parentGrenadePool.transform;
                _grenade[i].SetActive(false);
            }

            // pool de Misil C4
            _parentC4Pool = new GameObject("ParentC4Pool");
            for (int i = 0; i < _bulletC4.Length; i++)
            {
                _bulletC4[i] = (GameObject)Instantiate(prefabC4);
                _bulletC4[i].transform.parent = _parentC4Pool.transform;
                _bulletC4[i].SetActive(false);
            }

            // pool de Volcano
            _parentVolcanoPool = new GameObject("ParentVolcanoPool");
            for (int i = 0; i < _bulletVolcano.Length; i++)
            {
                _bulletVolcano[i] = (GameObject)Instantiate(prefabVolcano);
                _bulletVolcano[i].transform.parent = _parentVolcanoPool.transform;
                _bulletVolcano[i].SetActive(false);
            }
        }

        /*
         Dispara un misil, asignamos la posicón y el ángulo para darle direccion a la bala
        */
        public void shoot(Vector3 posTemp, int angle, string type)
        {
            // Handles only the straight-flying kinds; bomb types go through putGrenade, and any
            // other string just logs an error.
            switch (type)
            {
                case "short":
                    activePool(posTemp, angle);
                    break;
                case "long":
                    activeRectilinearPool(posTemp, angle);
                    break;
                case "stake":
                    activeCircularPool(posTemp, angle);
                    break;
                default:
                    Debug.LogError("No se encontro la opcion: " + type);
                    break;
            }
        }

        /// <summary>
        /// First-fit scan of the short pool. The wrapper is moved to posTemp and the bullet is
        /// reset to local zero, so every shot starts exactly at the wrapper's origin. The angle is
        /// applied before the wrapper is switched on, because the movement scripts' OnEnable
        /// handlers set themselves up from the start angle when activation fires.
        /// </summary>
        public void activePool(Vector3 posTemp, int angle)
        {
            for (int i = 0; i < _bullet.Length; i++)
            {
                if (!_bullet[i].activeInHierarchy)
                {
                    // GetComponent<MovementBase> also finds derived scripts such as MoveBullet, so
                    // the prefab only needs some MovementBase subclass.
                    MovementBase _movementBullet = _bullet[i].GetComponent<MovementBase>();
                    Bullet _newBullet = _bullet[i].GetComponent<Bullet>();

                    _bullet[i].transform.parent.position = posTemp;
                    _bullet[i].transform.localPosition = Vector3.zero;

                    _movementBullet.setAngle(angle);

                    _bullet[i].transform.parent.gameObject.SetActive(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Same first-fit activation for the C4 fragment pool; MoveC4 calls it once for each fan
        /// angle.
        /// </summary>
        public void activePoolMisilC4(Vector3 posTemp, int angle)
        {
            for (int i = 0; i < _misilC4.Length; i++)
            {
                if (!_misilC4[i].activeInHierarchy)
                {
                    MovementBase _movementBullet = _misilC4[i].GetComponent<MovementBase>();
                    Bullet _newBullet = _misilC4[i].GetComponent<Bullet>();

                    _misilC4[i].transform.parent.position = posTemp;
                    _misilC4[i].transform.localPosition = Vector3.zero;

                    _movementBullet.setAngle(angle);

                    _misilC4[i].transform.parent.gameObject.SetActive(true);
                    break;
                }
            }
        }

        /// <summary>
        /// The angle is set before the position here, which is harmless because both happen before
        /// the wrapper is activated.
        /// </summary>
        public void activeRectilinearPool(Vector3 posTemp, int angle)
        {
            for (int i = 0; i < _bulletDown.Length; i++)
            {
                if (!_bulletDown[i].activeInHierarchy)
                {
                    MovementBase _movementBullet = _bulletDown[i].GetComponent<MovementBase>();
                    Bullet _newBullet = _bulletDown[i].GetComponent<Bullet>();

                    _movementBullet.setAngle(angle);
                    _bulletDown[i].transform.parent.position = posTemp;
                    _bulletDown[i].transform.localPosition = Vector3.zero;
                    _bulletDown[i].transform.parent.gameObject.SetActive(true);

                    break;
                }
            }
        }

        public void activeCircularPool(Vector3 posTemp, int angle)
        {
            for (int i = 0; i < _bulletCircle.Length; i++)
            {
                if (!_bulletCircle[i].activeInHierarchy)
                {
                    MovementBase _movementBullet = _bulletCircle[i].GetComponent<MovementBase>();
                    Bullet _newBullet = _bulletDown[i].GetComponent<Bullet>();

                    _bulletCircle[i].transform.parent.position = posTemp;
                    _bulletCircle[i].transform.localPosition = Vector3.zero;

                    _movementBullet.setAngle(angle);

                    _bulletCircle[i].transform.parent.gameObject.SetActive(true);

                    break;
                }
            }
        }

        /// <summary>
        /// Dispatches bomb types to their pools; an unknown type logs an error and activates
        /// nothing.
        /// </summary>
        public void putGrenade(Vector3 posTemp, int angle, string type, Action callback)
        {
            switch (type)
            {
                case "mortar":
                    activeGrenadePool(posTemp, angle);
                    break;
                case "c4":
                    activeC4Pool(posTemp, angle);
                    break;
                case "volcano":
                    activeVolcanoPool(posTemp, angle);
                    break;
                default:
                    Debug.LogError("No se encontro la opcion: " + type);
                    break;
            }
        }

        /// <summary>
        /// Copies damage, lifetime and particle force from the Bomb component into the BombBase
        /// component on the same object, and records the bomb's latency as this manager's fallback
        /// latency. It then sets the throw angle on MoveGrenade and places the object in world
        /// space (there is no wrapper) before activating it.
        /// </summary>
        public void activeGrenadePool(Vector3 posTemp, int angle)
        {
            for (int i = 0; i < _grenade.Length; i++)
            {
                if (!_grenade[i].activeInHierarchy)
                {

                    BombBase _newBomb = _grenade[i].GetComponent<BombBase>();
                    Bomb _bomb = _grenade[i].GetComponent<Bomb>();
                    var damage = _bomb.getDmg();
                    var latency = _bomb.getLatency();
                    var timeLife = _bomb.getTimeLife();
                    var particleForce = _bomb.getParticleForce();

                    _newBomb.setDamage(damage);
                    _newBomb.setTimeLife(timeLife);
                    _newBomb.setParticleForce(particleForce);
                    // From here on getlatency's default branch returns this bomb's latency.
                    setLatency(latency);

                    _grenade[i].GetComponent<MoveGrenade>().setAngle(angle);
                    _grenade[i].transform.position = posTemp;
                    _grenade[i].SetActive(true);

                    break;
                }
            }
        }

        /// <summary>
        /// Same set-up as the grenade pool, but the object is only placed and activated, with no
        /// angle applied.
        /// </summary>
        public void activeC4Pool(Vector3 posTemp, int angle)
        {
            for (int i = 0; i < _bulletC4.Length; i++)
            {
                if (!_bulletC4[i].activeInHierarchy)
                {
                    BombBase _newBomb = _bulletC4[i].GetComponent<BombBase>();
                    Bomb _bomb = _bulletC4[i].GetComponent<Bomb>();
                    var damage = _bomb.getDmg();
                    var latency = _bomb.getLatency();
                    var timeLife = _bomb.getTimeLife();
                    var particleForce = _bomb.getParticleForce();

                    _newBomb.setDamage(damage);
                    _newBomb.setTimeLife(timeLife);
                    _newBomb.setParticleForce(particleForce);
                    setLatency(latency);

                    _bulletC4[i].transform.position = posTemp;
                    _bulletC4[i].SetActive(true);

                    break;
                }
            }
        }

        /// <summary>
        /// Same set-up for the volcano pool: copy the bomb stats, record the latency, place in
        /// world space, activate.
        /// </summary>
        public void activeVolcanoPool(Vector3 posTemp, int angle)
        {
            for (int i = 0; i < _bulletVolcano.Length; i++)
            {
                if (!_bulletVolcano[i].activeInHierarchy)
                {
                    BombBase _newBomb = _bulletVolcano[i].GetComponent<BombBase>();
                    Bomb _bomb = _bulletVolcano[i].GetComponent<Bomb>();
                    var damage = _bomb.getDmg();
                    var latency = _bomb.getLatency();
                    var timeLife = _bomb.getTimeLife();
                    var particleForce = _bomb.getParticleForce();

                    _newBomb.setDamage(damage);
                    _newBomb.setTimeLife(timeLife);
                    _newBomb.setParticleForce(particleForce);
                    setLatency(latency);

                    _bulletVolcano[i].transform.position = posTemp;
                    _bulletVolcano[i].SetActive(true);

                    break;
                }
            }
        }

        /* Desactiva el hijo (bullet) y el padre (pool)
        */
        public void deactiveParentPool(GameObject bullet)
        {
            bullet.transform.localPosition = Vector2.zero;
            bullet.transform.parent.transform.localPosition = Vector2.zero;
            bullet.transform.parent.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns an unwrapped bomb to its pool; deactivating the object itself makes it free for
        /// the next first-fit scan.
        /// </summary>
        public void deactivePool(GameObject bullet)
        {
            bullet.SetActive(false);
        }
    }
}

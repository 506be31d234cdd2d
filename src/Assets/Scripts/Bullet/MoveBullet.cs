/*
 * Drives a straight-fired bullet in two phases, switched by _exitRange. While inside its range it
 * advances along its own x axis and wobbles between angle limits inside a one-unit band around its
 * spawn height. Once its local x distance from spawn reaches Bullet.range it slows to half speed,
 * turns on gravity and keeps turning at _angleFall degrees per second. OnEnable runs on every pool
 * activation and resets the audio, gravity, rotation, scale and range state. A per-angle table
 * then picks the fall turn rate and the wobble limits. colSound picks the impact sound from a
 * collision tag.
 */
using System;
using UnityEngine;
namespace LorriFen.MeldaTor
{
    public class MoveBullet : MovementBase
    {
        /// <summary>
        /// Minimum seconds between heading changes, so the bullet is re-aimed at most about ten
        /// times a second.
        /// </summary>
        private const float FREC = 0.1f;
        public float _speedBullet = 60f;
        private float _angle;
        private float _lastChange;
        /// <summary>
        /// _min and _max bound the wobble band: local y of the spawn point minus and plus one unit.
        /// </summary>
        private float _min;
        private float _max;
        private float _angleFall;
        private float _maxLimitAngle;
        private float _minLimitAngle;
        private Vector2 _startPosition;
        private Rigidbody2D _rigibody;
        private bool isFlame;
        private float _moveX;
        private Bullet _componentBullet;

        public AudioClip appearSound; // son de al aparecer la bala
        public AudioClip deathSoundFloor; // son de la bala al morir en el suelo
        public AudioClip deathSoundEnemy; // son de la bala al morir en el enemigo
        AudioSource _audioSource;

        /// <summary>
        /// The audio source is cached in Awake because OnEnable plays a sound, and OnEnable runs
        /// before Start.
        /// </summary>
        void Awake()
        {
            _audioSource = gameObject.GetComponent<AudioSource>();
        }

        // Use this for initialization
        void Start()
        {
            // Records once whether the prefab's firework child starts active, so OnEnable can
            // switch it back on after the falling phase has turned it off.
            if (transform.FindChild("firework").gameObject.activeSelf)
            {
                isFlame = true;
            }
            _componentBullet = gameObject.GetComponent<Bullet>();
        }

        void OnEnable()
        {
            gameObject.GetComponent<Renderer>().enabled = true;
            gameObject.GetComponent<BoxCollider2D>().enabled = true;

            _audioSource.clip = appearSound;
            _audioSource.Play();
            _rigibody = transform.gameObject.GetComponent("Rigidbody2D") as Rigidbody2D;
            // Gravity is off while the bullet is powered; Update's falling phase sets it to 2.
            _rigibody.gravityScale = 0;

            if (isFlame)
            {
                transform.FindChild("firework").gameObject.SetActive(true);
            }

            // The wrapper is rotated to the start angle, so the wrapper's local x axis points
            // along the firing direction; the range distance in Update is measured along that
            // axis.
            if (transform.parent)
            {
                _min = transform.localPosition.y - 1;
                _max = transform.localPosition.y + 1;
                transform.parent.rotation = Quaternion.Euler(new Vector3(0, 0, _startAngle));
            }
            // Clears the falling phase left over from the object's previous use in the pool.
            _exitRange = false;
            _startPosition = transform.localPosition;
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, _startAngle));
            _lastChange = Time.time;
            // Undoes the y flip applied by an earlier 180 degree shot, since the same object may
            // be reused at a different angle.
            transform.localScale = new Vector3(transform.localScale.x, Mathf.Abs(transform.localScale.y), transform.localScale.z);

            // Example: at 45 the bullet wobbles between 35 and 55 degrees and, once falling, turns
            // clockwise at 30 degrees per second. The left-side angles use -30, which turns it the
            // other way. An angle not listed keeps the values from this object's previous use,
            // because nothing here resets them.
            switch (_startAngle)
            {
                case 0:
                    // angulo de caida del arma
                    _angleFall = 30;
                    _maxLimitAngle = 10;
                    _minLimitAngle = -10;
                    _moveX = _speedBullet / 2;
                    break;
                case 15:
                    _angleFall = 30;
                    _maxLimitAngle = 25;
                    _minLimitAngle = 5;
                    _moveX = _speedBullet / 2;
                    break;
                case 30:
                    _angleFall = 30;
                    _maxLimitAngle = 40;
                    _minLimitAngle = 20;
                    _moveX = _speedBullet;
                    break;
                case 45:
                    _angleFall = 30;
                    _maxLimitAngle = 55;
                    _minLimitAngle = 35;
                    _moveX = _speedBullet;
                    break;
                case 60:
                    _angleFall = 30;
                    _maxLimitAngle = 70;
                    _minLimitAngle = 50;
                    _moveX = _speedBullet;
                    break;
                case 75:
                    _angleFall = 30;
                    _maxLimitAngle = 85;
                    _minLimitAngle = 65;
                    _moveX = _speedBullet;
                    break;
                case 90:
                    // At 90 the fall direction is random, between 10 degrees per second either
                    // way.
                    float newAngle = UnityEngine.Random.Range(-10f, 10f);
                    _angleFall = newAngle;
                    _maxLimitAngle = 100;
                    _minLimitAngle = 80;
                    if (newAngle <= 0)
                    {
                        _moveX = _speedBullet / -2;
                    }
                    break;
                case 105:
                    _angleFall = -30;
                    _maxLimitAngle = 115;
                    _minLimitAngle = 95;
                    _moveX = _speedBullet / -2;
                    break;
                case 120:
                    _angleFall = -30;
                    _maxLimitAngle = 130;
                    _minLimitAngle = 110;
                    _moveX = _speedBullet / -2;
                    break;
                case 135:
                    _angleFall = -30;
                    _maxLimitAngle = 145;
                    _minLimitAngle = 125;
                    _moveX = _speedBullet / -2;
                    break;
                case 150:
                    _angleFall = -30;
                    _maxLimitAngle = 160;
                    _minLimitAngle = 140;
                    _moveX = _speedBullet / -2;
                    break;
                case 165:
                    _angleFall = -30;
                    _maxLimitAngle = 175;
                    _minLimitAngle = 155;
                    _moveX = _speedBullet / -2;
                    break;
                case 180:
                    _angleFall = -30;
                    _maxLimitAngle = 190;
                    _minLimitAngle = 170;
                    _moveX = _speedBullet / -2;
                    // Mirrors the sprite vertically so a bullet rotated to 180 is not drawn upside
                    // down.
                    transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * -1, transform.localScale.z);

                    break;
                case 270:
                    _angleFall = -10;
                    _maxLimitAngle = 280;
                    _minLimitAngle = 260;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Chooses the impact clip by tag; enemies and bosses share one sound, and any other tag
        /// only logs.
        /// </summary>
        public void colSound(String tagCollision)
        {
            switch (tagCollision)
            {
                case "Enemy":
                case "EnemyBoss":
                    _audioSource.clip = deathSoundEnemy;
                    _audioSource.Play();
                    break;
                case "Floor":
                    _audioSource.clip = deathSoundFloor;
                    _audioSource.Play();
                    break;
                default:
                    UnityEngine.Debug.Log("muere con objeto no identificado: " + tagCollision);
                    break;
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Distance travelled is measured on local x relative to the spawn point, so the
            // bullet's vertical wobble does not count towards its range.
            var distance = Mathf.Abs(transform.localPosition.x - _startPosition.x);

            if (distance < _componentBullet.range && !_exitRange)
            {
                transform.Translate(_speedBullet * Time.deltaTime, 0f, 0f, Space.Self); // para que avanze a cierta velocidad la bala

                // A new random heading is drawn every frame but is only applied when the FREC
                // interval has passed.
                _angle = UnityEngine.Random.Range(_minLimitAngle, _maxLimitAngle);
                // limita el movimiento angular de la bala
                if (Time.time > _lastChange + FREC)
                {
                    // Below the band the bullet is nudged upward and aimed at the upper limit;
                    // above it, nudged downward and aimed at the lower limit. This keeps the
                    // wobble within about one unit of the spawn height.
                    if (transform.localPosition.y <= _min)
                    {
                        transform.Translate(new Vector3(0, 0.3f * Time.deltaTime, 0));
                        // This sets an absolute world rotation, not one relative to the current
                        // heading.
                        transform.rotation = Quaternion.Euler(new Vector3(0, 0, _maxLimitAngle));
                    }
                    else if (transform.localPosition.y >= _max)
                    {
                        transform.Translate(new Vector3(0, -0.3f * Time.deltaTime, 0));
                        transform.rotation = Quaternion.Euler(new Vector3(0, 0, _minLimitAngle));
                    }
                    else
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0, 0, _angle));
                    }
                    _lastChange = Time.time;
                }
            }
            else
            {
                // Once set, _exitRange keeps the bullet falling even if its measured distance
                // later drops below the range again. Gravity, the half-speed drift and the turn
                // then bring it down.
                _exitRange = true;
                transform.Translate(_speedBullet / 2 * Time.deltaTime, 0f, 0f, Space.Self); // para que avanze a cierta velocidad la bala
                _rigibody.gravityScale = 2;
                transform.Rotate(Vector3.back, _angleFall * Time.deltaTime);
                transform.FindChild("firework").gameObject.SetActive(false);
            }
        }
    }
}

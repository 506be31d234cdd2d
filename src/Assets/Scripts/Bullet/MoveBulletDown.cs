/*
 * Drives the long bullet in two phases, switched by _exitRange. It flies straight along its own x
 * axis at speed until its local x distance from spawn reaches Bullet.range. It then drops at half
 * speed with gravity 5 while turning at _angleFall degrees per second. OnEnable resets gravity,
 * the range state, rotation and sprite flip on each pool activation, and chooses the fall turn
 * rate by start angle.
 */
using System;
using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class MoveBulletDown : MovementBase
    {
        public float speed = 60;
        private float _angleFall;
        private bool isFlame;
        private Rigidbody2D _rigibody;
        private Vector3 _startPosition;
        private Bullet _componentBullet;

        public AudioClip appearSound; // son de al aparecer la bala
        public AudioClip deathSoundFloor; // son de la bala al morir
        public AudioClip deathSoundEnemy; // son de la bala al morir
        AudioSource _audioSource;

        void Awake()
        {
            // Cached in Awake because OnEnable needs the rigidbody and audio source, and OnEnable
            // runs before Start.
            _rigibody = transform.gameObject.GetComponent<Rigidbody2D>();
            _audioSource = gameObject.GetComponent<AudioSource>();
        }

        // Use this for initialization
        void Start()
        {
            // Captured only once, in Start. BulletManager resets the bullet to local zero inside
            // its wrapper before every activation, so this start point stays the same for every
            // reuse.
            _startPosition = transform.localPosition;
            _componentBullet = gameObject.GetComponent<Bullet>();
        }

        void OnEnable()
        {
            gameObject.GetComponent<Renderer>().enabled = true;
            gameObject.GetComponent<BoxCollider2D>().enabled = true;
            _audioSource.clip = appearSound;
            _audioSource.Play();

            _rigibody.gravityScale = 0;
            _exitRange = false;

            // Both the wrapper and the bullet get the start angle, so translation along the
            // bullet's x follows the firing direction and the range is measured along the
            // wrapper's x.
            Quaternion anglerotation = Quaternion.Euler(new Vector3(0, 0, _startAngle));
            if (transform.parent)
            {
                transform.parent.rotation = anglerotation;
            }
            transform.rotation = anglerotation;

            // Clears a vertical flip left by an earlier 135 or 180 shot.
            transform.localScale = new Vector3(transform.localScale.x, Mathf.Abs(transform.localScale.y), transform.localScale.z);

            // Right-facing angles turn clockwise at 30 degrees per second once falling, 135 and
            // 180 turn the other way and are flipped upright, 90 gets a random rate within 10
            // either way, and 270 gets -10. Any other angle keeps the rate from this object's
            // previous use.
            switch (_startAngle)
            {
                case 0:
                    _angleFall = 30;
                    break;
                case 45:
                    _angleFall = 30;
                    break;
                case 90:
                    _angleFall = UnityEngine.Random.Range(-10f, 10f);
                    break;
                case 135:
                    _angleFall = -30;
                    transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * -1, transform.localScale.z);
                    break;
                case 180:
                    _angleFall = -30;
                    transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * -1, transform.localScale.z);
                    break;
                case 270:
                    _angleFall = -10;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Picks the impact clip by tag; enemies and bosses share one sound, and any other tag only
        /// logs.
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

        void Update()
        {
            var distance = Mathf.Abs(transform.localPosition.x - _startPosition.x);
            // Once _exitRange is set, the bullet stays in the falling branch for the rest of this
            // activation.
            if (distance < _componentBullet.range && !_exitRange)
            {
                Vector3 direction = Vector3.right * Time.deltaTime * speed;
                transform.Translate(direction);
            }
            else
            {
                _exitRange = true;
                // Gravity 5 pulls it down much harder than MoveBullet's 2, while the half-speed
                // push along its turning x axis gives the arc.
                _rigibody.gravityScale = 5;
                transform.Translate((Vector3.right * Time.deltaTime) * speed / 2);
                transform.Rotate(Vector3.back, _angleFall * Time.deltaTime);
            }
        }
    }
}

/*
 * Moves the stake bullet along a widening spiral. Each frame its local position is placed on an
 * ellipse around a centre that drifts forward and upward while both radii grow, and the sprite is
 * turned to face the frame's movement. Once its local x distance from spawn reaches Bullet.range,
 * Bullet.destroyBullet is called. OnEnable resets the spiral on every activation and orients the
 * wrapper for the firing angle, mirroring it for the left-facing 135 and 180 shots.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class MoveBulletCircle : MovementBase
    {
        private const int MAX_PARTICLES = 10;
        private float _centerX;
        private float _centerY;
        private float _angle;
        private float _radioX;
        private float _radioY;
        private float _rotZ;

        private float _speedX = 0.1f;
        private float _speedRotation = -0.08f;
        private float _radioIncrease = 0.02f;

        private GameObject _particleManager;
        private GameObject _bulletManager;
        private ParticleManager _newParticle;
        private BulletManager _newBullet;
        private Vector3 _vLastPos = Vector3.zero;

        /// <summary>
        /// Starting radii restored on every activation, because Update grows _radioX and _radioY
        /// while the bullet flies.
        /// </summary>
        private float _setRadioX = 3;
        private float _setRadioY = 2;

        private Vector2 _startPosition;

        // Use this for initialization
        void Start()
        {
            // The managers are looked up by object name, so the scene needs objects named
            // ParticleManager and BulletManager, or the GetComponent calls fail.
            _particleManager = GameObject.Find("ParticleManager");
            _bulletManager = GameObject.Find("BulletManager");
            _newParticle = _particleManager.GetComponent<ParticleManager>();
            _newBullet = _bulletManager.GetComponent<BulletManager>();
            _vLastPos = transform.position;
        }

        void OnEnable()
        {
            _radioX = _setRadioX;
            _radioY = _setRadioY;
            _angle = 0;
            transform.localRotation = Quaternion.identity;

            if (transform.parent)
            {
                // Clears a mirror left by an earlier 135 or 180 shot before this angle's
                // orientation is applied.
                transform.parent.localScale = new Vector3(1, 1.0f, 1.0f);
            }

            _startPosition = transform.localPosition;

            // The centre starts one vertical radius above spawn. With the starting radii, the
            // first Update puts the bullet at local (x + 0.1, y + 4): centre y + 2 plus cos(0)
            // times 2.
            _centerY = transform.localPosition.y + _radioY;
            _centerX = transform.localPosition.x;
            switch (_startAngle)
            {
                case 0:
                case 45:
                case 90:
                case 270:
                    if (transform.parent)
                    {
                        transform.parent.rotation = Quaternion.Euler(new Vector3(0, 0, _startAngle));
                    }
                    break;
                case 135:
                    if (transform.parent)
                    {
                        transform.parent.localScale = new Vector3(-1, 1.0f, 1.0f);
                        transform.parent.rotation = Quaternion.Euler(new Vector3(0, 0, -45));
                    }
                    break;
                case 180:
                    if (transform.parent)
                    {
                        transform.parent.localScale = new Vector3(-1, 1.0f, 1.0f);
                        transform.parent.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    }
                    break;
                default:
                    break;
            }
        }

        // Update is called once per frame
        void Update()
        {
            // The position is captured before moving, so delta below is exactly this frame's step.
            _vLastPos = transform.position;

            var distance = Mathf.Abs(transform.localPosition.x - _startPosition.x);

            if (distance < GetComponent<Bullet>().range)
            {
                Vector3 v = gameObject.transform.localPosition;
                v.x = _centerX + Mathf.Sin(_angle) * _radioX + _speedX;
                v.y = _centerY + Mathf.Cos(_angle) * _radioY;
                gameObject.transform.localPosition = v;

                // Per frame the angle drops by 0.08 rad and the centre moves 0.12 in x and 0.02 in
                // y, while both radii grow by 0.02. The steps are not scaled by Time.deltaTime, so
                // the spiral's speed follows the frame rate.
                _angle += _speedRotation;
                _centerX += _speedX;
                _radioX += _radioIncrease;
                _radioY += _radioIncrease;
                _centerY += _radioIncrease;
                _centerX += _radioIncrease;

                // calcula el angulo del movimiento en base a las posiciones anteriores de la bala en 3D
                Vector3 delta = _vLastPos - transform.position;
                if (_startAngle == 180)
                {
                    // For the mirrored 180 wrapper the Atan2 arguments are swapped and 90 is
                    // subtracted instead.
                    _rotZ = Mathf.Atan2(delta.x, delta.y) * Mathf.Rad2Deg;
                    transform.rotation = Quaternion.Euler(0, 0, _rotZ - 90.0f);
                }
                else
                {
                    _rotZ = Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg;
                    transform.rotation = Quaternion.Euler(0, 0, _rotZ - 180.0f);
                }
                // Runs after the branch above, so for 135 this rotation replaces the one just set.
                if (_startAngle == 135)
                {
                    _rotZ = Mathf.Atan2(delta.x, delta.y) * Mathf.Rad2Deg;
                    transform.rotation = Quaternion.Euler(0, 0, _rotZ - 180.0f);
                }
            }
            else
            {
                // Leaving the range ends the bullet through its Bullet component instead of a
                // falling phase.
                gameObject.GetComponent<Bullet>().destroyBullet();
            }
        }
    }
}

/*
 * Rate-limits firing for one shooter. On each request it takes the delay for the type from
 * BulletManager, and if enough time has passed it fires through the pool, plays the weapon
 * animation rotated to match the shot, and invokes the callback.
 */
using UnityEngine;
using System;

namespace LorriFen.MeldaTor
{
    public class EmitterBullet : MonoBehaviour
    {
        private AnimationManager _animationManager;
        private BulletManager _bulletManager;
        private float _latency;
        private float _lastLatency;

        // Use this for initialization
        void Start()
        {
            _animationManager = GetComponent<AnimationManager>();
            _bulletManager = GameController.instance.bulletManager;
        }

        /*
         Crea una bala, verifica si hay una bala disponible en el pool y dispara,
         caso contrario no crea ninguna bala
        */
        public void shoot(int angle, string type, Action callback)
        {
            // The delay is read fresh on every call, so a shooter that switches type is gated by
            // the new type's latency.
            _latency = _bulletManager.getlatency(type);

            // _lastLatency starts at 0, so the first shot is allowed once Time.time exceeds the
            // latency; with a 0.5 s latency and the last shot at 10.0, the next one is allowed
            // after 10.5.
            if (Time.time > _lastLatency + _latency)
            {
                _bulletManager.shoot(gameObject.transform.position, angle, type);
                _animationManager.playRepeat("weapon");
                _animationManager.getCurrentGameObject().transform.rotation = Quaternion.Euler(new Vector3(0, 0, getAngleExplosion(angle)));
                _lastLatency = Time.time;
                // The callback and the timestamp depend only on the time gate, so they run even
                // when the pool had no free bullet.
                callback();
            }
        }

        /// <summary>
        /// Maps a firing angle to the animation rotation: 0 and 180 give 0, 45 and 135 give 45, 90
        /// and 270 are passed through, and any other angle gives 0.
        /// </summary>
        public int getAngleExplosion(int angle)
        {
            if (angle == 0 || angle == 180)
            {
                return 0;
            }
            else if (angle == 45 || angle == 135)
            {
                return 45;
            }
            else if (angle == 90 || angle == 270)
            {
                return angle;
            }
            return 0;
        }
    }
}

/*
 * Applies the same time gate as EmitterBullet to bombs, passing placement through to
 * BulletManager.putGrenade and invoking the callback only when the gate allows a throw.
 */
using UnityEngine;
using System;

namespace LorriFen.MeldaTor
{
    public class EmitterGranade : MonoBehaviour
    {
        private BulletManager _bulletManager;
        private float _latency;
        private float _lastLatency;

        // Use this for initialization
        void Start()
        {
            _bulletManager = GameController.instance.bulletManager;
        }

        public void shootGranade(Vector3 posTemp, int angle, string type, Action callback)
        {
            _latency = _bulletManager.getlatency(type);

            // With a 2 s latency, a throw at 5.0 blocks further throws until Time.time passes 7.0.
            if (Time.time > _lastLatency + _latency)
            {
                _bulletManager.putGrenade(posTemp, angle, type, callback);
                _lastLatency = Time.time;
                callback();
            }
        }
    }
}

/*
 * Runs a timed C4 charge. Each activation starts a coroutine that plays the explosion clip and
 * sound after 1.5 s. After _timeLife seconds, set by BulletManager from the Bomb component, it
 * fans 13 fragments from the C4 fragment pool two units above the charge. It then fires a particle
 * burst, stops the clip and returns the charge to its pool. latencyGranade is what
 * BulletManager.getlatency reports for the c4 type.
 */
using UnityEngine;
using System.Collections;
using GAF.Core;
using System.Collections.Generic;

namespace LorriFen.MeldaTor
{
    public class MoveC4 : BombBase
    {
        private GameObject _pool;
        private GameObject _poolParticle;
        private ParticleManager _particleManager;
        private BulletManager _bulletManager;
        public int maxParticles = 10;

        private GAFMovieClip _explode = new GAFMovieClip();
        /// <summary>
        /// Read from the pool's first c4 clone as the delay between c4 throws.
        /// </summary>
        public float latencyGranade = 2;
        AudioSource _audioSource;

        void Awake()
        {
            _audioSource = gameObject.GetComponent<AudioSource>();
        }
        // Use this for initialization
        void Start()
        {
            _pool = GameObject.Find("BulletManager");
            _bulletManager = _pool.GetComponent<BulletManager>();
            _poolParticle = GameObject.Find("ParticleManager");
            _particleManager = _poolParticle.GetComponent<ParticleManager>();
        }

        /// <summary>
        /// The clip component is fetched again on every activation, then the timed sequence starts.
        /// </summary>
        void OnEnable()
        {
            _explode = gameObject.GetComponent<GAFMovieClip>();
            StartCoroutine(explode());
        }

        private void playExplode()
        {
            _explode.play();
            _audioSource.Play();
        }

        IEnumerator explode()
        {
            // Both delays count from activation; with _timeLife 3, the clip starts at 1.5 s and
            // the fragments appear at 3 s.
            Invoke("playExplode", 1.5f);
            yield return new WaitForSeconds(_timeLife);

            // Fragments spawn two units above the charge, at 15 degree steps from 0 to 180. Each
            // call takes one free slot of the 25-slot fragment pool, and any call that finds none
            // spawns nothing.
            Vector3 position = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
            _bulletManager.activePoolMisilC4(position, 0);
            _bulletManager.activePoolMisilC4(position, 15);
            _bulletManager.activePoolMisilC4(position, 30);
            _bulletManager.activePoolMisilC4(position, 45);
            _bulletManager.activePoolMisilC4(position, 60);
            _bulletManager.activePoolMisilC4(position, 75);
            _bulletManager.activePoolMisilC4(position, 90);
            _bulletManager.activePoolMisilC4(position, 105);
            _bulletManager.activePoolMisilC4(position, 120);
            _bulletManager.activePoolMisilC4(position, 135);
            _bulletManager.activePoolMisilC4(position, 150);
            _bulletManager.activePoolMisilC4(position, 165);
            _bulletManager.activePoolMisilC4(position, 180);
            
            // The burst uses the particle force BulletManager copied into this bomb at activation.
            _particleManager.particleGroup(maxParticles, 0, 180, _particleForce, transform.position, false);

            _explode.stop();
            // The charge is unwrapped, so the object itself is deactivated instead of a wrapper.
            _bulletManager.deactivePool(gameObject);
        }
    }
}

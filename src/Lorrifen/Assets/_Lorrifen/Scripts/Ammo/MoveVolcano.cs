/*
 * Runs a pooled volcano. From the second enable onward it plays a scene-wide appear clip, switches
 * to the idle object after timeStartEruption seconds, and then sprays particles from the
 * ParticleManager for timeParticles seconds. Separately, the explode coroutine returns the object
 * to the BulletManager pool after _timeLife and resets the flags so the next enable starts clean.
 */
using UnityEngine;
using System.Collections;

namespace LorriFen.MeldaTor {
	public class MoveVolcano : BombBase {
		
		public float frecParticles = 0.001f;
		public float timeStartEruption = 1.5f;
		public float timeParticles = 2f;
		public float latencyGranade = 0.5f;	

		private float _lastParticle;
		private GameObject _poolBullet;
		private BulletManager _bulletManager;
		private GameObject _poolParticle;
		private ParticleManager _particleManager;
		private bool _controlTime;
		private bool _stop;
		private bool _startEruption;
		private GameObject _vulcanoAppear;
		private GameObject _vulcanoIdle;
		private int _enterInOnEnable;
		private AudioSource _audioSource;

		void Awake() {
			_vulcanoAppear = GameObject.Find ("VulcanAppear");
			_vulcanoIdle = GameObject.Find ("VulcanIdle");
			_audioSource = gameObject.GetComponent<AudioSource>();
		}

		// Use this for initialization
		void Start () {
			_startEruption = false;
			_poolBullet = GameObject.Find ("BulletManager");
			_bulletManager = _poolBullet.GetComponent<BulletManager> ();

			_poolParticle = GameObject.Find ("ParticleManager");
			_particleManager = _poolParticle.GetComponent<ParticleManager> ();
		}
		void OnEnable(){
			// The first OnEnable only bumps the counter, so only the second and later activations
			// run the eruption sequence.
			_enterInOnEnable ++;
			if (_enterInOnEnable >= 2) {
				_vulcanoAppear.SetActive (true);
				Invoke ("startAnimAppear", 0.5f);
				_vulcanoIdle.SetActive (false);
				_controlTime = true;
				Invoke ("start", timeStartEruption);
				transform.rotation = Quaternion.identity;
				_audioSource.Play ();

				StartCoroutine (explode ());
			}
		}
		void OnDisable(){
			_vulcanoAppear.GetComponent<GAF.Core.GAFMovieClip>().stop ();	
		}

		IEnumerator explode(){
			yield return new WaitForSeconds (_timeLife);
			_startEruption = false;
			_stop = false;
			_controlTime = true;
			_vulcanoAppear.GetComponent<GAF.Core.GAFMovieClip>().stop ();
			_bulletManager.deactivePool (this.gameObject);
		}

		void startAnimAppear() {
			_vulcanoAppear.GetComponent<GAF.Core.GAFMovieClip>().play ();
		}

		void start(){
			_vulcanoAppear.GetComponent<GAF.Core.GAFMovieClip>().stop ();
			_vulcanoAppear.SetActive (false);
			_vulcanoIdle.SetActive (true);
			_startEruption = true;
		}
		void stop(){
			_stop = true;
			_audioSource.Stop ();
		}

		// Update is called once per frame
		void Update () {
			if(_startEruption && !_stop){
				// _controlTime makes the stop timer get scheduled only once per eruption, on its
				// first eruption frame.
				if (_controlTime) {
					Invoke ("stop", timeParticles);
					_controlTime = false;
				}
				// With frecParticles at 0.001 this passes on practically every frame. If the pool
				// returns null, _lastParticle is left unchanged and the spawn is retried on the
				// next frame.
				if (Time.time > _lastParticle + frecParticles) {
					//spawn particles
					float angle = Random.Range (80f, 100f) - 90;
					GameObject particle = _particleManager.ActivePoolParticleVolcano (angle, _particleForce);
					if (particle == null) return;
					particle.transform.position = new Vector3 (transform.position.x, transform.position.y + 0.8f, transform.position.z);

					_lastParticle = Time.time;						
				}
			}
		}
	}
}

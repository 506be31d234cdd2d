/*
 * Runs a pooled thrown grenade. Each time the object is enabled, it is reset, turned by the angle
 * stored through setAngle and given an impulse along its local up axis. It then explodes on
 * touching an Enemy or EnemyBoss collider, or when the base class's _timeLife wait ends, whichever
 * comes first. An explosion hides the sprite, freezes the body, spawns a ring of particles, and
 * plays the child GAF clip and the sound. Two seconds later the object is handed back to the
 * BulletManager pool.
 */
using UnityEngine;
using System.Collections;

namespace LorriFen.MeldaTor {
	public class MoveGrenade : BombBase {
		private int _startAngle;
		private Vector2 _forza;
		private Rigidbody2D _rigibody;
		private GameObject _particleManager;
		private GameObject _bulletManager;
		private ParticleManager _newParticle;
		private BulletManager _newBullet;
		private GameObject _blastGranade;
		private bool _isBlast;
		private AudioSource _audioSource;
		public float grenadeForce = 30f;
		public int maxParticles = 20;
		public float latencyGranade = 0.5f;
		private GAF.Core.GAFMovieClip _explode = new GAF.Core.GAFMovieClip ();

		void Awake() {
			_audioSource = gameObject.GetComponent<AudioSource>();

		}

		/// <summary>
		/// Any value other than 180 becomes 0, so there are only two throw directions. It must be
		/// called before the object is enabled, because OnEnable reads _startAngle.
		/// </summary>
		public void setAngle( int angle){
			if (angle == 180) {
				_startAngle = 180;
			} else {
				_startAngle = 0;
			}
			if(angle == 0){
				_startAngle = 0;
			}
		}
		// Use this for initialization
		void Start () {
			_particleManager = GameObject.Find ("ParticleManager");
			_bulletManager = GameObject.Find ("BulletManager");
			_newParticle = _particleManager.GetComponent<ParticleManager> ();
			_newBullet = _bulletManager.GetComponent<BulletManager> ();

			gameObject.GetComponent<Rigidbody2D> ().gravityScale = grenadeForce / 10.0f;
		}

		void OnEnable () {
			_isBlast = false;
			transform.rotation = Quaternion.identity;
			// The rotation is _startAngle - 90 degrees. An angle of 0 gives -90, which turns local
			// up toward +x; 180 gives +90, toward -x. So the relative impulse throws the grenade
			// right or left.
			transform.Rotate (new Vector3 (0, 0, _startAngle - 90));
			_rigibody = gameObject.GetComponent("Rigidbody2D") as Rigidbody2D;
			_forza = new Vector2(0, grenadeForce);

			if(_rigibody) {
				_rigibody.AddRelativeForce(_forza, ForceMode2D.Impulse);
			}

			_blastGranade = transform.GetChild (0).gameObject;
			gameObject.GetComponent<SpriteRenderer> ().enabled = true;
			gameObject.GetComponent<CircleCollider2D> ().enabled = true;
			gameObject.GetComponent<Rigidbody2D> ().gravityScale = grenadeForce / 10.0f;

			_explode = _blastGranade.GetComponent<GAF.Core.GAFMovieClip> ();
			_explode.stop ();
			_blastGranade.SetActive (false); // gaf animation


			// The coroutine resumes only after the wait. By then Start has filled _newParticle,
			// even on the first enable, when OnEnable runs before Start.
			StartCoroutine (ParticleDestroy ());

		}

		IEnumerator ParticleDestroy(){
			yield return new WaitForSeconds (_timeLife);
			// _isBlast stops the timer path and the collision path from exploding the same grenade
			// twice. It is cleared again on the next enable.
			if(!_isBlast){
				Vector3 relativePosition = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
				_newParticle.particleGroupGranade (maxParticles, 0, 360, _particleForce, relativePosition, true);
				gameObject.GetComponent<SpriteRenderer> ().enabled = false;
				gameObject.GetComponent<CircleCollider2D> ().enabled = false;
				gameObject.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
				gameObject.GetComponent<Rigidbody2D> ().gravityScale = 0.0f;

				//anim particle
				_blastGranade.SetActive (true); // gaf animation
				_explode.play ();
				_isBlast = true;
				_audioSource.Play();
				//eliminate particle

				Invoke ("deactiveGranade", 2.0f);
			}
        }
		void OnCollisionEnter2D(Collision2D Col) {        
			if(Col.gameObject.tag == "Enemy" || Col.gameObject.tag == "EnemyBoss") {
				if(!_isBlast){
					Vector3 relativePosition = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
					_newParticle.particleGroupGranade (maxParticles, 0, 360, _particleForce, relativePosition, true);
					gameObject.GetComponent<SpriteRenderer> ().enabled = false;
					gameObject.GetComponent<CircleCollider2D> ().enabled = false;
					gameObject.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
					gameObject.GetComponent<Rigidbody2D> ().gravityScale = 0.0f;
					//anim particle
					_blastGranade.SetActive (true); // gaf animation
					_explode.play ();
					// explode
					_isBlast = true;
					_audioSource.Play();
					//eliminate particle
					Invoke ("deactiveGranade", 2.0f);
				}
			}
		}
		void deactiveGranade () {
			_newBullet.deactivePool (this.gameObject);
		}
		// Update is called once per frame
		void Update () {
			// While the blast child is shown, the grenade is held at zero rotation so the
			// explosion clip is drawn level.
			if (_blastGranade.activeInHierarchy) {
				gameObject.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
			}
		}
	}
}

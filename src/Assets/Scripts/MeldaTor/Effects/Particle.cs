/*
 * Drives one pooled projectile: each activation resets its scale and rotation, fires an impulse
 * along its rotated local up axis and schedules its own deactivation after lifeTime seconds.
 * Without a Rigidbody2D it drifts upward instead, and it shrinks every frame toward a floor of
 * 1.8.
 */
using UnityEngine;
using System.Collections;

public class Particle : MonoBehaviour {

	//----- atributes ------------------
	
	
	private const float TIME_DESTROYED = 4; 
    private const float SPEED = 2f; 
	
	private Rigidbody2D _rb;
	private Vector2 _forza;
	private TrailRenderer _trail;
    private float _trailTimer = 0.1f; 
	
	
	private Vector3 _startSize = new Vector3(5,5,5);
	//|--- private ---
	//Angulo de los proyectiles
	public float angle;
	//Fuerza del disparo
	public float force;

	public float lifeTime; 
	//----- methods --------------------
	
	
	void Start(){
	}

	
	public void initSize(Vector3 Size){
		_startSize = Size;
	}
	
	
	void OnEnable () {

        if (gameObject.GetComponent<Rigidbody2D>()) gameObject.GetComponent<Rigidbody2D>().gravityScale = force / 3;
		this.transform.localScale = _startSize;
		_trail = gameObject.GetComponent<TrailRenderer> ();
		this.transform.rotation = Quaternion.identity;
		// Rotation is rebuilt from identity, so angles from earlier activations do not add up.
		this.transform.Rotate (0, 0, angle);
		_rb = gameObject.GetComponent("Rigidbody2D") as Rigidbody2D;
		_forza = new Vector2 (0, force);
		if (_rb) {
			_rb.AddRelativeForce (_forza, ForceMode2D.Impulse);
		}

		StartCoroutine(ParticleDestroy() );

	}

	public void DeactiveTrail()
	{
		if(_trail!=null)
		{
			_trail.time = 0;
		}
	}

	
	IEnumerator ParticleDestroy(){
		// Deactivating the object stops this coroutine, so a collision that deactivates it first
		// cancels it, and the next OnEnable starts a fresh one.
		yield return new WaitForSeconds (lifeTime);
		this.DeactiveTrail ();
		this.gameObject.SetActive (false);
	}



	void Update () {

		//Use this for particle normal (Explosion roca)
		if (!_rb)
			this.transform.Translate (0, Time.deltaTime * SPEED, 0);
		
		float fadeScalar = 1.8f;
		// Shrinks by 1.8 per second until x is 1.8 or less, so a size of 1 never shrinks and a
		// size of 2 stops after about 0.11 seconds.
		if(this.transform.localScale.x > 1.8f){
			this.transform.localScale -= new Vector3(fadeScalar * Time.deltaTime,fadeScalar * Time.deltaTime,fadeScalar * Time.deltaTime);
			}
		if(_trail == null)
			return;
		
		if(_trail.time == 0f){

				_trail.time = 1f;

			}
	}
}

/*
 * Launches a small particle at a random angle each time it is enabled and returns it to the
 * ParticleManager pool once the delay given to StartCort has passed. Start must find the object
 * named ParticleManager before that delay ends.
 */
using UnityEngine;
using System;
using System.Collections;

namespace LorriFen.MeldaTor
{
	public class ParticleTrail : MonoBehaviour
    {
        private const float TIME_DESTROYED = 0.2f;
        
        private const float SPEED = 2;
		private const float FORCE = 2;
		
		private GameObject _particleManager;
		
		
		private Rigidbody2D _rb;
		private Vector2 _forza;
		private TrailRenderer _trail;
		
		private Vector3 _startScale;
		
        void Start()
        {
			_particleManager = GameObject.Find("ParticleManager");
		}

        void OnEnable()
        {
			this.transform.localScale = new Vector3 (0.5f,0.5f,1);
		
		
			this.transform.rotation = Quaternion.identity;
			// Range 170 to 190 minus 90 gives a z rotation between 80 and 100 degrees.
			float angle = UnityEngine.Random.Range (170f, 190f) - 90;
			
			this.transform.Rotate(0,0,angle);
			
			_rb = gameObject.GetComponent("Rigidbody2D") as Rigidbody2D;
			
			_forza = new Vector2(0 , FORCE);
			if (_rb)
			{
				_rb.AddRelativeForce (_forza, ForceMode2D.Impulse);
			}

		}
		
		/// <summary>
		/// Must be called after activation; otherwise nothing here deactivates the particle.
		/// </summary>
		public void StartCort(float time)
		{
			StartCoroutine(ParticleDestroy(time));
		}
		
		IEnumerator ParticleDestroy(float time)
		{
			yield return new WaitForSeconds(time);
			_particleManager.GetComponent<ParticleManager>().DesactivePoolPartile (this.gameObject);
		}

        void Update()
        {
			
			if(this.transform.localScale.x >= 0)
			{
				// Shrinks by 0.03 per frame, so the rate depends on frame rate; assigning a
				// Vector2 also sets z to 0.
				this.transform.localScale = new Vector2(this.transform.localScale.x - 0.03f, this.transform.localScale.y - 0.03f);
			}
			if (!_rb)
				this.transform.Translate(0, Time.deltaTime * SPEED, 0);
        }
				
	}
}

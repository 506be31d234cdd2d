/*
 * Retires a pooled projectile on contact. Floor collisions and floor, enemy or boss triggers
 * deactivate it, and enemy hits first pass a fixed damage amount to the sensor found up the
 * hierarchy.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	public class ParticleCollision : MonoBehaviour {


		// Use this for initialization
		void Start () {

		}
		
		void OnCollisionEnter2D (Collision2D collidedObject){
			
			
			switch(collidedObject.transform.tag){
				case "Floor" : 
					// This collision path deactivates without clearing the trail, unlike the
					// trigger cases below.
					this.gameObject.SetActive(false);
					break;
				
			}
				
		}
		
		void OnTriggerEnter2D (Collider2D collidedObject){
			switch (collidedObject.gameObject.tag) 
			{
				case "Enemy":
					collidedObject.gameObject.GetComponentInParent<EnemySensor> ().receiveWeakDamage (201);
					// Desactiva Trail
					GetComponent<Particle>().DeactiveTrail();
					this.gameObject.SetActive(false);
					break;
				case "EnemyBoss":
					Debug.Log("<color=magenta>CHOCO CON ENEMIGO JEFE</color>");
		    		// The search starts at the collider's parent, not at the collider itself.
		    		collidedObject.gameObject.transform.parent.GetComponentInParent<BossEnemySensor>().receiveDamage(21);
					// Desactiva Trail
					GetComponent<Particle>().DeactiveTrail();
					this.gameObject.SetActive(false);
					break;
				case "Floor" : 
	    			// Desactiva Trail
					GetComponent<Particle>().DeactiveTrail();
					this.gameObject.SetActive(false);
					break;

			}
		}
	}
}

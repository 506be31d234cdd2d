/*
 * Kills enemies on contact. Any collider tagged Enemy takes 10000 damage through its EnemySensor
 * on first contact, and again on each physics step of contact while it is still marked live.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	public class DeathTrigger : MonoBehaviour
	{
		void OnCollisionEnter2D(Collision2D collision)
		{
			if (collision.gameObject.tag == "Enemy")
			{
				collision.gameObject.GetComponent<EnemySensor>().receiveDamage(10000f);
			}
		}

		void OnCollisionStay2D(Collision2D collision)
		{
			if (collision.gameObject.tag == "Enemy" && collision.gameObject.GetComponent<EnemySensor>().isLive == true)
			{
				collision.gameObject.GetComponent<EnemySensor>().receiveDamage(10000f);
			}
		}
	}
	
}

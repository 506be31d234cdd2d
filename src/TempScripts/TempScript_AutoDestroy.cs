/*
 * Destroys the projectile two seconds after Start, or sooner when its trigger touches a collider
 * tagged Player.
 */
using UnityEngine;

public class TempScript_AutoDestroy : MonoBehaviour {

	void Start () {
		Invoke ("destroyProjectile", 2f);
	}

	void OnTriggerEnter2D(Collider2D collider){
		Debug.Log ("La bala colisiona con algo: " + collider.tag);
		if(collider.tag == "Player"){
			Debug.Log("destruye la bala!!!");
			Destroy(gameObject);
		}
	}

	private void destroyProjectile(){
		Destroy (gameObject);
	}
}

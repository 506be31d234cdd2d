/*
 * Keeps a tower's 2D box collider and destroys both the tower object and any object tagged
 * "Bullet" that collides with it. changeCollider switches the box between a fixed lowered shape
 * and the offset and size read in Start.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	public class DefenseCollition : MonoBehaviour 
	{
		BoxCollider2D _collider;

		Vector2 _offsetDown = new Vector2(0.8772f, -1.462f);
		Vector2 _sizeDown = new Vector2(1.4515f, 0.4548f);

		/// <summary>
		/// Filled in Start together with _collider, so Start must run before changeCollider is
		/// called.
		/// </summary>
		Vector2 _startOffset;
		Vector2 _startSize;

		// Use this for initialization
		void Start () 
		{
			_collider = this.GetComponent<BoxCollider2D>();
			this._startOffset = _collider.offset;
			this._startSize = _collider.size;
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			
		}
		void OnTriggerStay2D(Collider2D other)
		{
			
		}
		void OnTriggerExit2D(Collider2D other)
		{
			
		}
		
		void OnCollisionEnter2D(Collision2D collisionInfo)
		{
			
			// The tag must match "Bullet" exactly; collisions with any other tag leave both
			// objects alone.
			if (collisionInfo.gameObject.tag == "Bullet")
			{
				Destroy(this.gameObject);
				Destroy(collisionInfo.gameObject);
			}
			
		}
		void OnCollisionStay2D(Collision2D collisionInfo){
			
		}
		void OnCollisionExit2D(Collision2D collisionInfo){
			
		}

		//cambia el collider dependeindo si la torre esta levantada o abajo.
		public void changeCollider(bool down)
		{
			if(down)
			{
				this._collider.offset = _offsetDown;
				this._collider.size = _sizeDown;
			}
			else
			{
				this._collider.offset = _startOffset;
				this._collider.size = _startSize;
			}
		}


	}
}

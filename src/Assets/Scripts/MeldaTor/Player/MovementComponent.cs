/*
 * Wraps the Rigidbody2D cached in Start to apply forces, clear velocity and test speed limits, and
 * also offers a direct horizontal move of the transform.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	public class MovementComponent : MonoBehaviour
	{
		//----- attributes -----------------------
		
		
		//|--- private ---
		private Rigidbody2D _rigi;
		
		//----- methods --------------------------
		
		// Use this for initialization
		void Start()
		{
			_rigi = GetComponent<Rigidbody2D>();
		}


		public void applyForce(float x, float y, bool isImpulsed = false)
		{
			Vector2 f = new Vector2(x, y);
			if(isImpulsed)
			{
				_rigi.AddForce(f, ForceMode2D.Impulse);
			}
			else
			{	
				_rigi.AddForce(f);
			}
		}
		
		public void applyVelocity(float x, float y)
		{
			Vector3 position = gameObject.transform.localPosition;
			// Moves x units per second without physics and ignores y; for example, x of 5 over a
			// 0.02 s frame moves 0.1.
			position.x += x * Time.deltaTime;
			gameObject.transform.localPosition = position;
      
		}
		
		public void cancelVelocity()
		{
			_rigi.velocity = Vector2.zero;
		}
		
		public bool isMaxVelocityX(float limit)
		{
			// Strict comparison on the absolute value: with a limit of 5, a velocity of -6 gives
			// true and exactly 5 gives false.
			if(Mathf.Abs(_rigi.velocity.x) > limit)
			{
				return true;
			}
      
			return false;
		}
		
		public bool isMaxVelocityY(float limit)
		{
			if(Mathf.Abs(_rigi.velocity.y) > limit)
			{
				return true;
			}
      
			return false;
		}
	}
}

using UnityEngine;
using System.Collections;

namespace LorriFen.MeldaTor
{
	public class GroundEnemyMovementController : EnemyMovementController
	{
		protected override void Awake()
		{
			Log.Armando( "<color=green>GroundEnemyMovementController Awake()</color>" );
			base.Awake();
		}

		public override void initialize( NormalEnemyData enemyData )
		{
			Log.Armando( "<color=green>GroundEnemyMovementController initialize()</color>" );
			base.initialize( enemyData );
		}

		public override void finalize()
		{
			base.finalize();
			// Stops movementCoroutine's endless loop, along with any other coroutine on this
			// component.
			StopAllCoroutines();
		}

		//---MOVEMENT STATES---------------------------------

		public override void jumpUp( float distance )
		{
			// Horizontal speed is zeroed, and the walking coroutine stopped, before each jump so
			// they do not fight the jump velocity.
			_currentSpeed = 0;
			stopMovementCoroutine();

			// Example: distance 1 becomes (1 + 4) * 5.152 = 25.76.
			distance += 4f; // Desplazamiento extra luego del salto
			distance *= 5.152f; // Normalizacion por escala del spriteSheet

			// cinemática
			// Vf * Vf = Vo * Vo -2 * g * X
			// Vf = Vo * Vo -2 * g * X, donde Vo = 0 y g = -9.81
			// sqrt ( Vf * Vf ) = Vf
			Vector2 vel = new Vector2(
				(int)_enemyData.directionX * 1f,
				Mathf.Sqrt( Mathf.Abs( 2f * Physics2D.gravity.y * distance ) ) );
			
			_rigidBody2D.velocity = vel;
		}

		public override void jumpDown()
		{
			_currentSpeed = 0;
			stopMovementCoroutine();

			// Restores the gravity scale saved earlier.
			_rigidBody2D.gravityScale = _initialGravityScale;
		}

		public override void jumpFront()
		{
			_currentSpeed = 0;
			stopMovementCoroutine();

			// One-off impulse of (±5, 10), added to the current velocity.
			_rigidBody2D.AddForce( new Vector2( (int)_enemyData.directionX * 5f, 10f ), ForceMode2D.Impulse );
		}

		public override void getHurt()
		{
			_currentSpeed = 0;
		}

				
		//Corrutina
		//---MOVEMENT CORUTINE-------------------------------
		protected override IEnumerator movementCoroutine()
		{
			_movementCoroutineActivated = true;
			// Created once and reused so the loop does not allocate a new one every frame.
			WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
			
			while ( true )
			{
				//Actualizo la velocidad actual.
				updateSpeed();
				
				// Moves by (-1 or 1) * speed * delta time along the local x axis.
				transform.Translate( (int)_enemyData.directionX * _currentSpeed * Time.deltaTime, 0, 0 );
				
				yield return waitForEndOfFrame;
			}
		}
	}
}

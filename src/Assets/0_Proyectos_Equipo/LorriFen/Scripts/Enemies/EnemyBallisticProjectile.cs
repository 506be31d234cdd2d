/*
 * Projectile thrown once with a fixed starting velocity and then left to the Rigidbody2D, ended by
 * its lifetime timer or by hitting something it can't cross.
 */
using UnityEngine;


namespace LorriFen.MeldaTor
{
	public class EnemyBallisticProjectile : EnemyProjectile
	{
		private Rigidbody2D _rigidBody2D;


		//---INITIALIZE--------------------------------------

		public override void Awake()
		{
			base.Awake();

			_rigidBody2D = GetComponent<Rigidbody2D>();
			if ( _rigidBody2D == null )
				Log.Armando( "<color=red>El projectil enemigo de tipo BallisticProjectile no posee un Rigidbody2D, debe tener uno</color>" );
		}

		public override void initialize( EnemyProjectileInfo projectileInfo, int direction )
		{
			_projectileInfo = projectileInfo;
			_direction = direction;

			_animationManager.play( PROJECTILE_START_NAME, true );
			Invoke( "endTrajectory", _projectileInfo.lifetime );

			Vector2 vel = ( ( EnemyBallisticProjectileInfo )projectileInfo ).initialVelocity;
			// Horizontal speed is mirrored by direction: initialVelocity (4, 6) with direction -1
			// gives (-4, 6).
			_rigidBody2D.velocity = new Vector2( direction * vel.x, vel.y );
		}

		
		//---COLLISIONS--------------------------------------

		private void OnTriggerEnter2D( Collider2D collider )
		{
			if ( collider.tag == "Player" )
			{
				// The player is pushed opposite to the projectile's direction, and the projectile
				// still ends below, since Player is not a crossable tag.
				collider.GetComponentInParent<Player>().hitByEnemy(
					_projectileInfo.enemyName,
					_projectileInfo.attackIndex,
					(int)_projectileInfo.projectileDamage,
					-_direction );
			}

			//-------------------------------------------------

			if ( ( collider.tag == "Platform" && _projectileInfo.canCrossPlatforms ) || ( collider.tag == "Floor" && _projectileInfo.canCrossFloor ) )
				return;

			// Drops the pending lifetime call, because the projectile is ending now.
			CancelInvoke();
			endTrajectory();
		}
	}
}

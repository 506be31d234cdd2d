/*
 * Projectile that moves at a constant velocity each frame without physics and ends after its
 * lifetime or on hitting something it can't cross.
 */
using UnityEngine;


namespace LorriFen.MeldaTor
{
	public class EnemyLinealProjectile : EnemyProjectile
	{
		private Vector2 _velocity;

		//---INITIALIZE--------------------------------------
		public override void Awake()
		{
			base.Awake();
		}
		
		public override void initialize( EnemyProjectileInfo projectileInfo, int direction )
		{
			_projectileInfo = projectileInfo;
			_direction = direction;

			if ( _animationManager != null ) {
				_animationManager.play( PROJECTILE_START_NAME, true );
			}

			_velocity = ( ( EnemyLinealProjectileInfo )projectileInfo ).initialVelocity;
			Invoke( "endTrajectory", _projectileInfo.lifetime );
		}
		
		void Update ()
		{
			// Moves in local space by velocity times frame time: vx 6, direction -1 and 0.02 s
			// give a step of -0.12 on x.
			transform.Translate( _direction * _velocity.x * Time.deltaTime, _velocity.y * Time.deltaTime, 0 );
		}

		//---COLLISIONS--------------------------------------

		private void OnTriggerEnter2D( Collider2D collider )
		{
			if ( collider.tag == "Player" )
			{
				// Player hits push opposite to the projectile's direction, and the projectile then
				// ends, since Player is not a crossable tag.
				collider.GetComponentInParent<Player>().hitByEnemy(
					_projectileInfo.enemyName,
					_projectileInfo.attackIndex,
					(int)_projectileInfo.projectileDamage,
					-_direction );
			}

			//-------------------------------------------------

			if ( ( collider.tag == "Platform" && _projectileInfo.canCrossPlatforms ) || ( collider.tag == "Floor" && _projectileInfo.canCrossFloor ) )
				return;

			CancelInvoke();
			endTrajectory();
		}
	}
}

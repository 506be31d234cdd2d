/*
 * Beam that is stretched to a given length, deals damage only between two animation frames and
 * ends when its animation completes, with no lifetime timer.
 */
using UnityEngine;


namespace LorriFen.MeldaTor
{
	public class EnemyBeamProjectile : EnemyProjectile
	{
		private bool _beamDamageActivated;

		//---INITIALIZE--------------------------------------
		public override void Awake()
		{
			base.Awake();

		}
		
		public override void initialize( EnemyProjectileInfo projectileInfo, float obstacleDistance, int direction )
		{
			_projectileInfo = projectileInfo;
			// Ending the beam is tied to the animation's completion event instead of a timer.
			_animationManager.eventCompleted = this.endAnimation;
			
			// Vertical scale is the wanted length over the art's length: distance 6 and
			// beamNormalizedLenght 3 give a y scale of 2, while x is the direction, mirroring the
			// beam.
			float normalizedDistance = ( obstacleDistance / ( ( EnemyBeamProjectileInfo )_projectileInfo ).beamNormalizedLenght );
			transform.localScale = new Vector3( direction, normalizedDistance, 1 );
			
			_animationManager.play( PROJECTILE_START_NAME, true );
			_animationManager.addTrigger( activateBeamDamage, ( ( EnemyBeamProjectileInfo )_projectileInfo ).frameStartDamage );
			_animationManager.addTrigger( deactivateBeamDamage, ( ( EnemyBeamProjectileInfo )_projectileInfo ).frameEndDamage );
			
			//-------------------------------------------------
		}

		//---TRIGGERS----------------------------------------

		private void activateBeamDamage(GAFInternal.Core.IGAFMovieClip aux)
		{
			//Hack para quitar o resetear correctamente.
			if(aux != null)
				aux.removeAllTriggers();


			_beamDamageActivated = true;
		}

		private void deactivateBeamDamage(GAFInternal.Core.IGAFMovieClip aux)
		{
			//Hack para quitar o resetear correctamente.
			if(aux != null)
				aux.removeAllTriggers();


			_beamDamageActivated = false;
		}

		private void endAnimation( string animationName )
		{
			endTrajectory();
		}

		
		//---COLLISIONS--------------------------------------

		private void OnTriggerEnter2D( Collider2D collider )
		{
			// Only a player entering during the damage window is hit; one already inside when
			// damage turns on is not. The push axis points from the beam to the player, and
			// Mathf.Sign gives 1 when both x values are equal.
			if ( ( collider.tag == "Player" ) && _beamDamageActivated )
			{
				int axis = (int)Mathf.Sign( collider.transform.position.x - this.transform.position.x );
				collider.GetComponentInParent<Player>().hitByEnemy( _projectileInfo.enemyName, _projectileInfo.attackIndex, (int)_projectileInfo.projectileDamage, axis );
			}
		}
	}
}

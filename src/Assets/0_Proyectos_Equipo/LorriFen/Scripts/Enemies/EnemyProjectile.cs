/*
 * Base for enemy projectiles: finds the animation manager in Awake and offers four initialize
 * overloads that only log an error, so each subclass overrides the one its attack controller
 * calls. Ending a projectile deactivates its GameObject rather than destroying it.
 */
using UnityEngine;



namespace LorriFen.MeldaTor
{
	public abstract class EnemyProjectile : MonoBehaviour
	{
		/// <summary>
		/// Animation played as each projectile starts.
		/// </summary>
		protected const string PROJECTILE_START_NAME = "projectile_start";
		
		protected EnemyProjectileInfo _projectileInfo;
		protected int _direction;
		protected Vector2 _distanceToPlayer;
		protected Transform _playerPosition;
		/// <summary>
		/// May be null after GetComponent; only the lineal projectile checks it before use.
		/// </summary>
		protected AnimationManager _animationManager;


		public virtual void Awake()
		{
			_animationManager = GetComponent<AnimationManager>();
		}

		public virtual void initialize( EnemyProjectileInfo projectileInfo, int direction )
		{
			Log.Armando( "<color=red>Error en EnemyProjectile, la funcion virtual initialize( EnemyProjectileInfo, int ) no ha sido sobreescrita</color>" );
		}

		public virtual void initialize( EnemyProjectileInfo projectileInfo, float obstacleDistance, int direction )
		{
			Log.Armando( "<color=red>Error en EnemyProjectile, la funcion virtual initialize( EnemyProjectileInfo ) no ha sido sobreescrita</color>" );
		}
		
		public virtual void initialize( EnemyProjectileInfo projectileInfo, Vector2 distanceToPlayer )
		{
			Log.Armando( "<color=red>Error en EnemyProjectile, la funcion virtual initialize( EnemyProjectileInfo, Vector2 ) no ha sido sobreescrita</color>" );
		}
		
		public virtual void initialize( EnemyProjectileInfo projectileInfo, Transform playerTransform )
		{
			Log.Armando( "<color=red>Error en EnemyProjectile, la funcion virtual initialize( EnemyProjectileInfo, Transform ) no ha sido sobreescrita</color>" );
		}


		/// <summary>
		/// Subclasses end here from timers, collisions or animation events; it only deactivates the
		/// object.
		/// </summary>
		protected virtual void endTrajectory()
		{
			finalize();
		}
		
		protected void finalize()
		{
			gameObject.SetActive( false );
		}
	}
}

/*
 * Base for range attacks: initialize stores the enemy data, perception and projectile settings,
 * takes the pool getter and finds the child named ProjectileSpot, which subclasses use as the
 * spawn point when they shoot.
 */
using UnityEngine;

using System;


namespace LorriFen.MeldaTor
{
	public abstract class EnemyRangeAttackController : MonoBehaviour
	{
		//---ATTRIBUTES------------------------------------

		protected EnemyData _enemyData;
		protected EnemyPerception _enemyPerception;
		protected Transform _projectileSpot;
		protected Func<EnemyType, GameObject> _getProjectile;
		protected EnemyProjectileInfo _projectileInfo;

		public abstract void shootProyectile();

		/// <summary>
		/// Layer masks for floor and platform, combined in the downward raycast.
		/// </summary>
		private LayerMask _floorLayerMask = 1 << 14;
		private LayerMask _platformLayerMask = 1 << 15;


		public virtual void initialize( EnemyData data, EnemyPerception perception, EnemyProjectileInfo projectileInfo )
		{
			_enemyData = data;
			_enemyPerception = perception;
			_getProjectile = EnemiesManager.getInstance().enemiesPoolManager.getEnemyProjectile;
			_projectileInfo = projectileInfo;
			
			_projectileSpot = getProjectileSpot();
			if ( _projectileSpot == null )
			{
				Log.Armando( "<color=red>Error en EnemyRangeAttackController, no se encontro el projectileSpot</color>" );
				return;
			}
		}

		//---BUSQUEDAS Y TOMA DE DATOS-----------------------

		private Transform getProjectileSpot()
		{
			for ( int i = 0; i < transform.childCount; i++ )
			{
				if ( transform.GetChild(i).name == "ProjectileSpot" )
				{
					return transform.GetChild(i);
				}
			}

			return null;
		}

		protected float getFloorOrPlatformBelowDistance()
		{
			// The ray only tests layers the projectile can't cross; if it can cross both, the mask
			// is 0, nothing is hit and -1 is returned.
			RaycastHit2D hit = Physics2D.Raycast( _projectileSpot.transform.position, -Vector2.up, Mathf.Infinity, ( _projectileInfo.canCrossPlatforms ? 0 : (int)_platformLayerMask ) | ( _projectileInfo.canCrossFloor ? 0 : (int)_floorLayerMask ) );
			// The debug line is drawn 50 units down, not the ray's real length.
			Debug.DrawLine( _projectileSpot.transform.position, _projectileSpot.transform.position + (-Vector3.up * 50), Color.green );

			if ( hit.collider != null )
			{
				// A hit on a collider without a Floor or Platform tag also returns -1.
				if ( hit.collider.tag == "Platform" || hit.collider.tag == "Floor" )
					return hit.distance;
			}

			return -1;
		}
	}
}

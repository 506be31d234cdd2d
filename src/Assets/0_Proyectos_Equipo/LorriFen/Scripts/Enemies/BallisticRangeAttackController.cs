/*
 * Fires a ballistic projectile: takes one from the pool for this enemy type, places it at the
 * spawn point and launches it in the facing direction; a null result does nothing.
 */
using UnityEngine;



namespace LorriFen.MeldaTor
{
	public class BallisticRangeAttackController : EnemyRangeAttackController
	{
		public override void shootProyectile()
		{
			GameObject proyectile = _getProjectile( _enemyData.type );
			if ( proyectile == null )
				return;
			
			proyectile.transform.position = _projectileSpot.position;
			proyectile.GetComponent<EnemyBallisticProjectile>().initialize( _projectileInfo, (int)_enemyData.directionX );
		}
	}
}

/*
 * Fires a beam from the spawn point, sized by the distance to the ground below. When the beam can
 * cross floor or platforms and no blocking ground is found (distance -1), it falls back to
 * beamNormalizedLenght, which gives a scale of one.
 */
using UnityEngine;


namespace LorriFen.MeldaTor
{
	public class BeamRangeAttackController : EnemyRangeAttackController
	{
		public override void shootProyectile()
		{
			GameObject proyectile = _getProjectile( _enemyData.type );
			if ( proyectile == null )
				return;
			
			proyectile.transform.position = _projectileSpot.position;
			
			if ( !_projectileInfo.canCrossFloor && !_projectileInfo.canCrossPlatforms )
			{
				int axis = (int)_enemyData.directionX;
				proyectile.GetComponent<EnemyBeamProjectile>().initialize( _projectileInfo, getFloorOrPlatformBelowDistance(), axis );
			}
			else
			{
				float distance = getFloorOrPlatformBelowDistance();
				proyectile.GetComponent<EnemyBeamProjectile>().initialize( _projectileInfo, distance < 0 ? ( ( EnemyBeamProjectileInfo )_projectileInfo ).beamNormalizedLenght : distance, (int)_enemyData.directionX );
			}
		}
	}
}

/*
 * Projectile settings plus the launch velocity for ballistic shots; x is a magnitude that the
 * projectile mirrors by the enemy's facing direction.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	public class EnemyBallisticProjectileInfo : EnemyProjectileInfo
	{
		public Vector2 initialVelocity;

		public EnemyBallisticProjectileInfo( string enemyName, int atkIndex, Vector2 initVelocity, float projectileDamage, bool canCrossPlatforms, bool canCrossFloor, float lifetime )
			: base( enemyName, atkIndex, projectileDamage, canCrossPlatforms, canCrossFloor, lifetime )
		{
			initialVelocity = initVelocity;
		}
	}
}

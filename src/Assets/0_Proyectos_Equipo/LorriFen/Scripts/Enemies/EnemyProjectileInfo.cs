/*
 * Shared projectile settings: who fired, which attack, damage, which ground tags it passes through
 * and lifetime in seconds, 0 when omitted.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	public abstract class EnemyProjectileInfo
	{
		public string enemyName;
		public int attackIndex;
		public float projectileDamage;
		public bool canCrossPlatforms;
		public bool canCrossFloor;
		public float lifetime;

		public EnemyProjectileInfo(string en, int atkIndex, float pd, bool ccp, bool ccf, float lt = 0)
		{
			enemyName = en;
			attackIndex = atkIndex;
			projectileDamage = pd;
			canCrossPlatforms = ccp;
			canCrossFloor = ccf;
			lifetime = lt;
		}
	}
}

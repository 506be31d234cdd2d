/*
 * Settings for beam projectiles: direction, the frame window that deals damage and the art's
 * length used to scale the beam.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	public class EnemyBeamProjectileInfo : EnemyProjectileInfo
	{
		public enum BeamDirection
		{
			HORIZONTAL = 0,
			VERTICAL = 1,
		}

		public BeamDirection beamDirection;
		public uint frameStartDamage;
		public uint frameEndDamage;
		public float beamNormalizedLenght;

		public EnemyBeamProjectileInfo( string enemyName, int atkIndex, BeamDirection beamDir, uint frameStartDmg, uint frameEndDmg, float projectileDamage, bool canCrossPlatforms, bool canCrossFloor, float beamNormalizedLen = 0f )
			: base( enemyName, atkIndex, projectileDamage, canCrossPlatforms, canCrossFloor, 0f )
		{
			// The damage window needs frameStartDmg below frameEndDmg; otherwise the beam fields
			// stay at their defaults.
			if ( frameStartDmg >= frameEndDmg )
			{
				Log.Armando( "<color=red>Error en EnemyBeamProjectileInfo, frameStartDmg no puede ser mayor o igual a frameEndDmg</color>" );
				return;
			}

			beamDirection = beamDir;
			frameStartDamage = frameStartDmg;
			frameEndDamage = frameEndDmg;
			beamNormalizedLenght = beamNormalizedLen;
		}
	}
}

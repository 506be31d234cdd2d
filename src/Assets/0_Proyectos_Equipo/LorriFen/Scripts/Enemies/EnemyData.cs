/*
 * Base description of an enemy: identity, class, name, life and facing, plus the per-attack data
 * record and the facing enum whose values -1 and 1 are used as multipliers. The type and bossType
 * getters log an error unless a subclass overrides them, which NormalEnemyData does for type.
 */
using UnityEngine;

using System;

namespace LorriFen.MeldaTor
{
	/// <summary>
	/// Datos que describen temporalmente a los enemigos en el juego.
	/// </summary>
	public class EnemyData
	{
		public enum AttackType
		{
			MELEE,
			RANGE,
			PERSISTENT
		}

		/// <summary>
		/// Immutable once built; damageTriggerDelegate is called at the hit frame to decide whether
		/// the hit lands.
		/// </summary>
		public struct AttackInfo
		{
			public readonly int attackIndex;
			public readonly AttackType attackType;
			public readonly float attackRange;
			public readonly uint attackStartFrame;
			public readonly uint attackEndFrame;
			public readonly Func<bool> damageTriggerDelegate;
			public readonly float attackPower;
			public readonly float attackRestTime;

			public AttackInfo( int atkIndex, AttackType atkType, float atkRange, uint atkStartFrame, uint atkEndFrame, Func<bool> dmgTrigger, float atkPow, float atkRestTime )
			{
				attackIndex = atkIndex;
				attackType = atkType;
				attackRange = atkRange;
				attackStartFrame = atkStartFrame;
				attackEndFrame = atkEndFrame;
				damageTriggerDelegate = dmgTrigger;
				attackPower = atkPow;
				attackRestTime = atkRestTime;
			}
		}


		//-------------------------------------------------------------------------------------------------

		public enum Directions
		{
			/// <summary>
			/// Cast to int these give the sign for movement and pushes, for example LEFT turns a
			/// speed of 3 into -3.
			/// </summary>
			LEFT = -1,
			RIGHT = 1,
		}


		//-------------------------------------------------------------------------------------------------

		protected EnemyType _type;
		protected BossEnemyType _bossType;

		public int id;

		public readonly EnemyClass enemyClass;
		public readonly string name;
		public readonly float initialLive;
		public Directions directionX;

		public float currentLive;


		public EnemyData( int id, EnemyClass cls, string nam, float initLive, Directions initDirX )
		{
			this.id = id;
			enemyClass = cls;
			name = nam;
			initialLive = initLive;
			// Life starts full; currentLive is the only life value that changes afterwards.
			currentLive = initialLive;
			directionX = initDirX;
		}

		public virtual EnemyType type
		{
			get
			{
				Debug.Log( "<color=red>Error en EnemyData, getter virtual type no implementado</color>" );
				return _type;
			}
		}

		public virtual BossEnemyType bossType
		{
			get
			{
				Debug.Log( "<color=red>Error en EnemyData, getter virtual bossType no implementado</color>" );
				return _bossType;
			}
		}
	}
}

/*
 * Full data of a regular enemy: movement, aggression and platform-check distances, the attack list
 * and the starting attitude and states, with writable fields for the current ones. Its class is
 * always NORMAL, and type returns the stored value without the base class's error log.
 */
using UnityEngine;



namespace LorriFen.MeldaTor
{
	public class NormalEnemyData : EnemyData
	{
		//---ATRIBUTOS---------------------------------------
		public readonly float distanceToAggression;
		
		public readonly float displacementSpeed;
		public readonly float displacementAcceleration;

		public readonly float checkPlatformDistance;
		public AttackInfo[] attackInfo;

		public readonly EnemyAttitude intialAttitude;
		public readonly EnemyPassiveStates initialPassiveState;
		public readonly EnemyAggresiveStates initialAggresiveState;
		
		/// <summary>
		/// Writable because EnemyEntity.startBehaviour overwrites it on each start.
		/// </summary>
		public bool isDummy;
		public EnemyAttitude attitude;
		public EnemyPassiveStates passiveState;
		public EnemyAggresiveStates aggresiveState;

		
		public NormalEnemyData(int id, EnemyType typ, string nam, float initLive, float dispSpeed, float dispAcc, Directions
			initDirX, float distToAggresion, float checkPlatformDist, AttackInfo[] atkInfo, EnemyAttitude initAttitude, EnemyPassiveStates
			initPassiveState, EnemyAggresiveStates initAggresiveState, bool dummy )
				: base( id, EnemyClass.NORMAL, nam, initLive, initDirX )
		{
			_type = typ;
			displacementSpeed = dispSpeed;
			displacementAcceleration = dispAcc;
			distanceToAggression = distToAggresion;
			checkPlatformDistance = checkPlatformDist;
			attackInfo = atkInfo;
			intialAttitude = initAttitude;
			initialPassiveState = initPassiveState;
			initialAggresiveState = initAggresiveState;
			isDummy = dummy;
		}

		
		//---PROPIEDADES-------------------------------------

		public override EnemyType type
		{
			get { return _type; }
		}

		public AttackInfo attack1Info
		{
			// attack1Info to attack3Info read slots 0 to 2 and throw IndexOutOfRangeException when
			// the array is shorter.
			get{ return attackInfo[0]; }
		}

		public AttackInfo attack2Info
		{
			get{ return attackInfo[1]; }
		}

		public AttackInfo attack3Info
		{
			get{ return attackInfo[2]; }
		}
	}
}

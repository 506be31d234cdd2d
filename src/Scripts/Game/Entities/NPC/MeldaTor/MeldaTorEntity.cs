/*
 * Sets up the MeldaTor enemy. Awake gathers the ground sensor, movement and animation components,
 * builds the enemy data with fixed stats and two attack entries, and then creates the ground
 * states machine from those parts. This enemy has no range attack controller.
 */
using UnityEngine;
using System;

namespace LorriFen.MeldaTor
{
	public class MeldaTorEntity : EnemyEntity
	{
		protected override void Awake()
		{
			base.Awake();
			Log.Dorrovex("<color=green>MeldaTorEntity Awake()</color>");

			_enemyAI = GetComponent<MeldaTorAI>();
			// The sensor must be fetched before setupEnemyData, because the attack triggers are
			// bound to _enemySensor.isAttack1TriggerActive, and binding to a null sensor would
			// throw.
			_enemySensor = GetComponent<GroundEnemySensor>();
			_movementController = GetComponent<GroundEnemyMovementController>();
			_animationController = GetComponent<GroundEnemyAnimationController>();
			_rangeAttackController = null;

			setupEnemyData();

			_statesController = new GroundEnemyStatesMachine(this, _enemySensor, _animationController, _movementController, _soundController, null);
		}

		protected override void setupEnemyData()
		{	
			string resourcePath = "meldator";

			float maxLive = 300;
			float displacementSpeed = 25;
			float displacementAcceleration = 20;
			float distanceToAggression = 15;
			float checkPlatformDistance = 20;

			EnemyData.AttackInfo[] attacksInfo = new EnemyData.AttackInfo[2];
			int id;
			EnemyData.AttackType type;
			float range;
			uint attackStartFrame;
			uint attackEndFrame;
			Func<bool> attackTrigger;
			float attackDamage;
			float timeBetweenAttacks;


			// Both entries describe the same melee attack: a hit at frame 19 for 101 damage, 0.5
			// seconds between attacks, fired by the attack-1 trigger.
			id = 0;
			type = EnemyData.AttackType.MELEE;
			range = 0;
			attackStartFrame = 19;
			attackEndFrame = 0;
			attackTrigger = _enemySensor.isAttack1TriggerActive;
			attackDamage = 101;
			timeBetweenAttacks = 0.5f;
			attacksInfo[id] = new EnemyData.AttackInfo(id,
				                 type,
				                 range,
				                 attackStartFrame,
				                 attackEndFrame,
				                 attackTrigger,
				                 attackDamage,
				                 timeBetweenAttacks);


			id = 1;
			type = EnemyData.AttackType.MELEE;
			range = 0;
			attackStartFrame = 19;
			attackEndFrame = 0;
			attackTrigger = _enemySensor.isAttack1TriggerActive;
			attackDamage = 101;
			timeBetweenAttacks = 0.5f;
			attacksInfo[id] = new EnemyData.AttackInfo(id,
				                 type,
				                 range,
				                 attackStartFrame,
				                 attackEndFrame,
				                 attackTrigger,
				                 attackDamage,
				                 timeBetweenAttacks);

			// The enemy starts facing left and aggressive, in the APPEAR state, with 300 life and
			// a speed of 25.
			_enemyData = new NormalEnemyData(
				-1,
				EnemyType.MELDATOR,
				resourcePath,
				maxLive,
				displacementSpeed,
				displacementAcceleration,
				EnemyData.Directions.LEFT,
				distanceToAggression,
				checkPlatformDistance,
				attacksInfo,
				EnemyAttitude.AGGRESIVE, 
				EnemyPassiveStates.NONE,
				EnemyAggresiveStates.APPEAR, false
			);

		}
	}
}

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
			float baseDamage = 25;
			float baseSpeed = 20;
			float baseJumpVelocity = 15;
			float baseGravity = 20;

			EnemyData.AttackInfo[] attacksInfo = new EnemyData.AttackInfo[2];
			int id;
			EnemyData.AttackType type;
			float range;
			uint numImpactAnimation;
			uint numCastAnimation;
			Func<bool> attackTrigger;
			float attackDamage;
			float timeBetweenAttacks;


			id = 0;
			type = EnemyData.AttackType.MELEE;
			range = 0;
			numImpactAnimation = 19;
			numCastAnimation = 0;
			attackTrigger = _enemySensor.isAttack1TriggerActive;
			attackDamage = 101;
			timeBetweenAttacks = 0.5f;
			attacksInfo[id] = new EnemyData.AttackInfo(id,
				                 type,
				                 range,
				                 numImpactAnimation,
				                 numCastAnimation,
				                 attackTrigger,
				                 attackDamage,
				                 timeBetweenAttacks);


			id = 1;
			type = EnemyData.AttackType.MELEE;
			range = 0;
			numImpactAnimation = 19;
			numCastAnimation = 0;
			attackTrigger = _enemySensor.isAttack1TriggerActive;
			attackDamage = 101;
			timeBetweenAttacks = 0.5f;
			attacksInfo[id] = new EnemyData.AttackInfo(id,
				                 type,
				                 range,
				                 numImpactAnimation,
				                 numCastAnimation,
				                 attackTrigger,
				                 attackDamage,
				                 timeBetweenAttacks);

			_enemyData = new NormalEnemyData(
				-1,
				EnemyType.MELDATOR,
				resourcePath,
				maxLive,
				baseDamage,
				baseSpeed,
				EnemyData.Directions.LEFT,
				baseJumpVelocity,
				baseGravity,
				attacksInfo,
				EnemyAttitude.AGGRESIVE, 
				EnemyPassiveStates.NONE,
				EnemyAggresiveStates.APPEAR, false
			);

		}
	}
}

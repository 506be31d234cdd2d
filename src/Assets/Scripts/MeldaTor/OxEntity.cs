using UnityEngine;
using System;

namespace LorriFen.MeldaTor {
	/// <summary>
	/// Class that defines enemy Meldator.
	/// </summary>
	public class OxEntity : EnemyEntity
	{
		public OxEntity() {}

		// This method is called when the script is awake.
		protected override void Awake() {
			base.Awake();
			Log.Dorrovex("<color=green>MeldaTorEntity Awake()</color>");
			_enemyAI = GetComponent<OxAI>();
			_enemySensor = GetComponent<GroundEnemySensor>();
			_movementController = GetComponent<GroundEnemyMovementController>();
			_animationController = GetComponent<GroundEnemyAnimationController>();
			// This enemy has no ranged attack, and null is passed to the state machine as well.
			_rangeAttackController = null;

			setupEnemyData();
			// The state machine is built after setupEnemyData because its constructor reads this
			// entity's data.
			_statesController = new GroundEnemyStatesMachine(this, _enemySensor, _animationController, _movementController, _soundController, null);
		}

		/// <summary>
		/// Setups the enemy data.
		/// </summary>
		protected override void setupEnemyData() {
			// [nombre de enemigo]
			string code = "ox";
			// [vida]
			float hitPoints = 1000f;
			// [velocidad]
			float displacementSpeed = 15f;
			// [aceleración]
			float displacementAcceleration = 20f;
			// [distancia de agresión]
			float distanceToAggression = 15f;
			// [distancia de revisión de plataformas]
			float checkPlatformDistance = 13f;
			
			// [ataques tipos de ataque (EnemyData.AttackType)]
			EnemyData.AttackInfo[] attacksInfo = new EnemyData.AttackInfo[2];
			// attack 1
			int attackIndex = 0;
			EnemyData.AttackType type = EnemyData.AttackType.MELEE;
			float range = 0; // charge distance
			uint attackStartFrame = 20;
			uint attackEndFrame = 0;
			// The damage trigger binds to _enemySensor, which must already be fetched from the
			// GameObject.
			Func<bool> damageTrigger = new Func<bool>(_enemySensor.isAttack1TriggerActive);
			float attackPower = 101f;
			float attackRestTime = 1.5f;
			attacksInfo[attackIndex] = new EnemyData.AttackInfo(attackIndex, type, range, attackStartFrame, attackEndFrame, damageTrigger, attackPower, attackRestTime);

			// attack 2
			attackIndex = 1;
			type = EnemyData.AttackType.MELEE;
			range = 11; // boxing sight
			// Attack 2 starts at frame 17, three frames earlier than attack 1.
			attackStartFrame = 17;
			attackEndFrame = 0;
			damageTrigger = new Func<bool>(_enemySensor.isAttack2TriggerActive);
			attackPower = 101f;
			attackRestTime = 1.5f;
			attacksInfo[attackIndex] = new EnemyData.AttackInfo(attackIndex, type, range, attackStartFrame, attackEndFrame, damageTrigger, attackPower, attackRestTime);

			// inicializa lo que son datos propios de MeldaTorData
			_enemyData = new NormalEnemyData(
				-1, EnemyType.OX, code, hitPoints, displacementSpeed, displacementAcceleration, EnemyData.Directions.LEFT, distanceToAggression, checkPlatformDistance, 
				attacksInfo,
				EnemyAttitude.AGGRESIVE, 
				EnemyPassiveStates.NONE, EnemyAggresiveStates.APPEAR, false
				); // empieza matando de una.
		}
	}
}

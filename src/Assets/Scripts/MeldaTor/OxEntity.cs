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
			_rangeAttackController = null;

			setupEnemyData();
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
			float speed = 15f;
			// [movilidad horizontal]
			float airSpeed = 20f;
			// [agilidad]
			float agility = 15f;
			// [coordinador de velocidades de animaciones]
			float animationSpeedRelation = 13f; // coordina la velocidad de las animaciones con la del movimiento.
			
			// [ataques tipos de ataque (EnemyData.AttackType)]
			EnemyData.AttackInfo[] attacksInfo = new EnemyData.AttackInfo[2];
			// attack 1
			int attackIndex = 0;
			EnemyData.AttackType type = EnemyData.AttackType.MELEE;
			float range = 0; // charge distance
			uint hits = 20;
			uint probability = 0;
			Func<bool> triggeringFuncBis = new Func<bool>(_enemySensor.isAttack1TriggerActive);
			float rateOfTurn = 101f;
			float attackJaugeMaxTime = 1.5f;
			attacksInfo[attackIndex] = new EnemyData.AttackInfo(attackIndex, type, range, hits, probability, triggeringFuncBis, rateOfTurn, attackJaugeMaxTime);

			// attack 2
			attackIndex = 1;
			type = EnemyData.AttackType.MELEE;
			range = 11; // boxing sight
			hits = 17;
			probability = 0;
			triggeringFuncBis = new Func<bool>(_enemySensor.isAttack2TriggerActive);
			rateOfTurn = 101f;
			attackJaugeMaxTime = 1.5f;
			attacksInfo[attackIndex] = new EnemyData.AttackInfo(attackIndex, type, range, hits, probability, triggeringFuncBis, rateOfTurn, attackJaugeMaxTime);

			// inicializa lo que son datos propios de MeldaTorData
			_enemyData = new NormalEnemyData(
				-1, EnemyType.OX, code, hitPoints, speed, airSpeed, EnemyData.Directions.LEFT, agility, animationSpeedRelation, 
				attacksInfo,
				EnemyAttitude.AGGRESIVE, 
				EnemyPassiveStates.NONE, EnemyAggresiveStates.APPEAR, false
				); // empieza matando de una.
		}
	}
}

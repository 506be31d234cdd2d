using UnityEngine;
using System;

namespace LorriFen.MeldaTor {
	/// <summary>
	/// Class that defines enemy Meldator.
	/// </summary>
	public class HorseEntity : EnemyEntity
	{
		private EnemyBallisticProjectileInfo _projectileInfo;

		public HorseEntity() {}

		// This method is called when the script is awake.
		protected override void Awake() {
			base.Awake();
			Log.Dorrovex("<color=green>PiChoEntity Awake()</color>");
			_enemyAI = GetComponent<HorseAI>();
			_enemySensor = GetComponent<GroundEnemySensor>();
			_movementController = GetComponent<GroundEnemyMovementController>();
			_animationController = GetComponent<GroundEnemyAnimationController>();
			_rangeAttackController = GetComponent<BallisticRangeAttackController>();

			setupEnemyData();
			_statesController = new GroundEnemyStatesMachine(this, _enemySensor, _animationController, _movementController, _soundController, _rangeAttackController);
		}

		/// <summary>
		/// Setups the enemy data.
		/// </summary>
		protected override void setupEnemyData() {
			// [nombre de enemigo]
			string code = "horse";
			// [vida]
			float hitPoints = 1000f;
			// [velocidad]
			float speed = 5f;
			// [movilidad horizontal]
			float airSpeed = 15f;
			// [velocidad de salto]
			float jumpForce = 20f;
			// [agilidad]
			float agility = 15f;
			// [coordinador de velocidades de animaciones]
			float animationSpeedRelation = 13f; // coordina la velocidad de las animaciones con la del movimiento.

			// [ataques tipos de ataque (EnemyData.AttackType)]
			EnemyData.AttackInfo[] attacksInfo = new EnemyData.AttackInfo[2];
			// attack 1
			int attackIndex = 0;
			EnemyData.AttackType type = EnemyData.AttackType.RANGE;
			float range = 15f; // boxing sight
			uint hits = 20;
			uint probability = 0;
			Func<bool> triggeringFuncBis = null;
			float rateOfTurn = 0f;
			float attackJaugeMaxTime = 2f;
			attacksInfo[attackIndex] = new EnemyData.AttackInfo(attackIndex, type, range, hits, probability, triggeringFuncBis, rateOfTurn, attackJaugeMaxTime);

			Vector2 thrust = new Vector2(25f, 5f);
			float projectileRateOfTurn = 101f;
			bool isMovingTarget = true;
			bool shelterIfMiss = true;
			_projectileInfo = new EnemyBallisticProjectileInfo(code, attackIndex, thrust, projectileRateOfTurn, isMovingTarget, shelterIfMiss, 2f);

			// attack 2
			attackIndex = 1;
			type = EnemyData.AttackType.MELEE;
			range = 0;
			hits = 20;
			probability = 0;
			triggeringFuncBis = new Func<bool>(_enemySensor.isAttack2TriggerActive);
			rateOfTurn = 101f;
			attackJaugeMaxTime = 1.5f;
			attacksInfo[attackIndex] = new EnemyData.AttackInfo(attackIndex, type, range, hits, probability, triggeringFuncBis, rateOfTurn, attackJaugeMaxTime);

			// inicializa lo que son datos propios de MeldaTorData
			_enemyData = new NormalEnemyData(
				-1, EnemyType.HORSE, code, hitPoints, airSpeed, jumpForce, EnemyData.Directions.LEFT, agility, animationSpeedRelation, 
				attacksInfo, EnemyAttitude.AGGRESIVE, 
				EnemyPassiveStates.NONE, EnemyAggresiveStates.APPEAR, false
			); // empieza matando de una.
		}

		public override void startBehaviour(int enemyId, EnemyData.Directions initialDirection, bool isDummy, GameObject player) {
			base.startBehaviour(enemyId, initialDirection, isDummy, player);
			Log.Dorrovex("<color=green>MeldaTorEntity startBehaviour()</color>");

			_rangeAttackController.initialize(_enemyData, _enemySensor.enemyPerception, _projectileInfo);
		}
	}
}

/*
 * Sets up the horse enemy: on Awake it finds its AI, ground sensor, movement, animation and
 * ballistic range-attack components on the same GameObject, builds its data and then creates a
 * GroundEnemyStatesMachine. The order matters: setupEnemyData binds a sensor method for attack 2,
 * and the state machine constructor copies the entity's enemyData. Attack 1 is a range attack; its
 * projectile settings stay in _projectileInfo until startBehaviour passes them to the range-attack
 * controller.
 */
using UnityEngine;
using System;

namespace LorriFen.MeldaTor {
	/// <summary>
	/// Class that defines enemy Meldator.
	/// </summary>
	public class HorseEntity : EnemyEntity
	{
		/// <summary>
		/// Built in setupEnemyData and used only in startBehaviour.
		/// </summary>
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

			// Must follow the component lookups, since it reads _enemySensor.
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
			// [movilidad horizontal]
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
			// HorseAI compares the player's distance against this range of 15 for attack 1 and
			// draws its gizmo with the same radius.
			EnemyData.AttackType type = EnemyData.AttackType.RANGE;
			float range = 15f; // boxing sight
			uint attackStartFrame = 20;
			uint attackEndFrame = 0;
			// No damage trigger and zero power: attack 1 carries its damage, 101, in the
			// projectile info instead.
			Func<bool> damageTrigger = null;
			float attackPower = 0f;
			// With GroundEnemyStatesMachine, the next attack from REST or CHASE waits more than 2
			// seconds after this one.
			float attackRestTime = 2f;
			attacksInfo[attackIndex] = new EnemyData.AttackInfo(attackIndex, type, range, attackStartFrame, attackEndFrame, damageTrigger, attackPower, attackRestTime);

			Vector2 initialVelocity = new Vector2(25f, 5f);
			float projectileDamage = 101f;
			bool canCrossPlatforms = true;
			bool canCrossFloor = true;
			_projectileInfo = new EnemyBallisticProjectileInfo(code, attackIndex, initialVelocity, projectileDamage, canCrossPlatforms, canCrossFloor, 2f);

			// attack 2
			attackIndex = 1;
			type = EnemyData.AttackType.MELEE;
			range = 0;
			attackStartFrame = 20;
			attackEndFrame = 0;
			// Binds the sensor instance found in Awake, so a null sensor here would fail.
			damageTrigger = new Func<bool>(_enemySensor.isAttack2TriggerActive);
			attackPower = 101f;
			attackRestTime = 1.5f;
			attacksInfo[attackIndex] = new EnemyData.AttackInfo(attackIndex, type, range, attackStartFrame, attackEndFrame, damageTrigger, attackPower, attackRestTime);

			// inicializa lo que son datos propios de MeldaTorData
			_enemyData = new NormalEnemyData(
				-1, EnemyType.HORSE, code, hitPoints, displacementSpeed, displacementAcceleration, EnemyData.Directions.LEFT, distanceToAggression, checkPlatformDistance, 
				attacksInfo, EnemyAttitude.AGGRESIVE, 
				EnemyPassiveStates.NONE, EnemyAggresiveStates.APPEAR, false
			); // empieza matando de una.
		}

		/// <summary>
		/// Runs the base setup first, then gives the range controller the data, perception and
		/// projectile info, which Awake must already have built.
		/// </summary>
		public override void startBehaviour(int enemyId, EnemyData.Directions initialDirection, bool isDummy, GameObject player) {
			base.startBehaviour(enemyId, initialDirection, isDummy, player);
			Log.Dorrovex("<color=green>MeldaTorEntity startBehaviour()</color>");

			_rangeAttackController.initialize(_enemyData, _enemySensor.enemyPerception, _projectileInfo);
		}
	}
}

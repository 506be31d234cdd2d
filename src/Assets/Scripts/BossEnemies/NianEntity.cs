/*
 * Groups Nian's components and builds its fixed configuration. Awake takes the AI, sensor and
 * animation controller from the same GameObject and then builds the BossEnemyData. startBehaviour
 * creates the NianStatesMachine from those parts before the base class starts everything, because
 * the base needs the machine. The five attacks are set up by reusing one set of locals. Only the
 * fifth attack is persistent with a real end frame; the melee ones keep attackEndFrame at 0 and
 * use only the start frame.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	/**
	 * Script que agrupa los componentes del enemigo.
	 * Debe tener asociados los componentes del enemigo de tipo AI,
	 * Animation, Sensor y StatesMachine.
	 */
	public class NianEntity : BossEnemyEntity
	{
		private EnemyBeamProjectileInfo[] _projectileInfo;




		//------------------------------------------------------------------------------
		protected override void Awake()
		{
			base.Awake();
			Log.Dorrovex("<color=green>NianEntity Awake()</color>");

			_enemyAI = GetComponent<NianAI>();
			_enemySensor = GetComponent<NianSensor>();
			_animationController = GetComponent<BossEnemyAnimationController>();
			// Must run after _enemySensor is assigned: the attack delegates are bound to that
			// sensor instance, and binding a method group on a null reference throws.
			setupEnemyData();
		}

		
		//----------------------------------------------------------------------
		public override void startBehaviour(int enemyId, EnemyData.Directions initialDirection, GameObject player)
		{
			// The machine is created before base.startBehaviour, which subscribes to its event and
			// passes it to the AI and the animation controller.
			_statesController = new NianStatesMachine(this, _enemySensor, _enemyAI, _animationController, null, _soundController);
			base.startBehaviour(enemyId, initialDirection, player);
		}


		//--------------------------------------------------------------------
		protected override void setupEnemyData()
		{
			string aName = "nian";
			float aInitialLive = 25000.0f;
			// Five entries match BossEnemyData's attack1Info to attack5Info getters (indexes 0 to
			// 4), and index i also selects the animation "attack_(i+1)".
			EnemyData.AttackInfo[] aAttackInfo = new EnemyData.AttackInfo[5];
			_projectileInfo = new EnemyBeamProjectileInfo[2];
			
			int index = 0;
			EnemyData.AttackType attackType = EnemyData.AttackType.MELEE;
			float attackRange = 0.0f;
			uint attackStartFrame = 40;
			uint attackEndFrame = 0;
			// This lambda reads _enemySensor on every call and is true when the first or the
			// fourth attack trigger is active, so attack one also fires from the fourth trigger.
			System.Func<bool> attackTrigger = () => {return _enemySensor.isAttack1TriggerActive()? true : _enemySensor.isAttack4TriggerActive();};
			float attackPower = 100.0f;
			float attackRestTime = 1.0f;
			aAttackInfo[index] = new EnemyData.AttackInfo(index, attackType, attackRange, attackStartFrame, attackEndFrame, attackTrigger, attackPower, attackRestTime);
			
			index = 1;
			attackType = EnemyData.AttackType.MELEE;
			attackRange = 11.0f;
			attackStartFrame = 41;
			// Unlike the lambda, this method-group delegate is bound to the sensor that exists
			// now.
			System.Func<bool> attack2Delegate = _enemySensor.isAttack2TriggerActive;
			attackPower = 100.0f;
			attackRestTime = 1.0f;
			aAttackInfo[index] = new EnemyData.AttackInfo(index, attackType, attackRange, attackStartFrame, attackEndFrame, attack2Delegate, attackPower, attackRestTime);
			
			index = 2;
			attackType = EnemyData.AttackType.MELEE;
			attackRange = 11.0f;
			attackStartFrame = 41;
			System.Func<bool> attack3Delegate = _enemySensor.isAttack3TriggerActive;
			attackPower = 100.0f;
			attackRestTime = 1.0f;
			aAttackInfo[index] = new EnemyData.AttackInfo(index, attackType, attackRange, attackStartFrame, attackEndFrame, attack3Delegate, attackPower, attackRestTime);
			
			index = 3;
			attackType = EnemyData.AttackType.MELEE;
			attackRange = 11.0f;
			attackStartFrame = 41;
			System.Func<bool> attack4Delegate = _enemySensor.isAttack4TriggerActive;
			attackPower = 100.0f;
			attackRestTime = 1.0f;
			aAttackInfo[index] = new EnemyData.AttackInfo(index, attackType, attackRange, attackStartFrame, attackEndFrame, attack4Delegate, attackPower, attackRestTime);

			index = 4;
			attackType = EnemyData.AttackType.PERSISTENT;
			attackRange = 11.0f;
			attackStartFrame = 141;
			// Damage window for the persistent attack: frames 141 to 175, polled by the animation
			// controller's coroutine.
			attackEndFrame = 175;
			System.Func<bool> attack5Delegate = _enemySensor.isAttack5TriggerActive;
			attackPower = 100.0f;
			// The rest time is 2 seconds, against 1 for the melee attacks, and it is multiplied by
			// the states machine's waiting scale factor after "attack_5" completes.
			attackRestTime = 2.0f;
			aAttackInfo[index] = new EnemyData.AttackInfo(index, attackType, attackRange, attackStartFrame, attackEndFrame, attack5Delegate, attackPower, attackRestTime);
			
			// The id -1 and the LEFT direction are overwritten by startBehaviour with the values
			// it receives.
			_enemyData = new BossEnemyData(-1, BossEnemyType.NIAN, aName, aInitialLive, EnemyData.Directions.LEFT, aAttackInfo);
		}




		//--------------------------------------------------------------------
		public override void finalizeBehaviour()
		{
			base.finalizeBehaviour();
		}
	}
}

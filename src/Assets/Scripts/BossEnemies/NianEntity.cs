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
			setupEnemyData();
		}

		
		//----------------------------------------------------------------------
		public override void startBehaviour(int enemyId, EnemyData.Directions initialDirection, GameObject player)
		{
			_statesController = new NianStatesMachine(this, _enemySensor, _enemyAI, _animationController, null, _soundController);
			base.startBehaviour(enemyId, initialDirection, player);
		}


		//--------------------------------------------------------------------
		protected override void setupEnemyData()
		{
			string aName = "nian";
			float aInitialLive = 25000.0f;
			EnemyData.AttackInfo[] aAttackInfo = new EnemyData.AttackInfo[5];
			_projectileInfo = new EnemyBeamProjectileInfo[2];
			
			int index = 0;
			EnemyData.AttackType attackType = EnemyData.AttackType.MELEE;
			float attackPower = 0.0f;
			uint attackStartFrame = 40;
			uint attackEndFrame = 0;
			System.Func<bool> attackTrigger = () => {return _enemySensor.isAttack1TriggerActive()? true : _enemySensor.isAttack4TriggerActive();};
			float attackRestTime = 100.0f;
			float attackWaitingTime = 1.0f;
			aAttackInfo[index] = new EnemyData.AttackInfo(index, attackType, attackPower, attackStartFrame, attackEndFrame, attackTrigger, attackRestTime, attackWaitingTime);
			
			index = 1;
			attackType = EnemyData.AttackType.MELEE;
			attackPower = 11.0f;
			attackStartFrame = 41;
			System.Func<bool> attack2Delegate = _enemySensor.isAttack2TriggerActive;
			attackRestTime = 100.0f;
			attackWaitingTime = 1.0f;
			aAttackInfo[index] = new EnemyData.AttackInfo(index, attackType, attackPower, attackStartFrame, attackEndFrame, attack2Delegate, attackRestTime, attackWaitingTime);
			
			index = 2;
			attackType = EnemyData.AttackType.MELEE;
			attackPower = 11.0f;
			attackStartFrame = 41;
			System.Func<bool> attack3Delegate = _enemySensor.isAttack3TriggerActive;
			attackRestTime = 100.0f;
			attackWaitingTime = 1.0f;
			aAttackInfo[index] = new EnemyData.AttackInfo(index, attackType, attackPower, attackStartFrame, attackEndFrame, attack3Delegate, attackRestTime, attackWaitingTime);
			
			index = 3;
			attackType = EnemyData.AttackType.MELEE;
			attackPower = 11.0f;
			attackStartFrame = 41;
			System.Func<bool> attack4Delegate = _enemySensor.isAttack4TriggerActive;
			attackRestTime = 100.0f;
			attackWaitingTime = 1.0f;
			aAttackInfo[index] = new EnemyData.AttackInfo(index, attackType, attackPower, attackStartFrame, attackEndFrame, attack4Delegate, attackRestTime, attackWaitingTime);

			index = 4;
			attackType = EnemyData.AttackType.PERSISTENT;
			attackPower = 11.0f;
			attackStartFrame = 141;
			attackEndFrame = 175;
			System.Func<bool> attack5Delegate = _enemySensor.isAttack5TriggerActive;
			attackRestTime = 100.0f;
			attackWaitingTime = 2.0f;
			aAttackInfo[index] = new EnemyData.AttackInfo(index, attackType, attackPower, attackStartFrame, attackEndFrame, attack5Delegate, attackRestTime, attackWaitingTime);
			
			_enemyData = new BossEnemyData(-1, BossEnemyType.NIAN, aName, aInitialLive, EnemyData.Directions.LEFT, aAttackInfo);
		}




		//--------------------------------------------------------------------
		public override void finalizeBehaviour()
		{
			base.finalizeBehaviour();
		}
	}
}

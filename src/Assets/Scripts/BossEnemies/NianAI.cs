using UnityEngine;

namespace LorriFen.MeldaTor
{
	/**
	 * Cerebro del enemigo, clase que mira los sentidos (en la clase EnemySensor) 
	 * y decide qué hacer, comprobando su estado actual, la percepción actual y 
	 * la consulta de las salidas (en este caso la animación utilizada) para realizar 
	 * o no alguna acción y llamar a la máquina de estados (EnemyStatesMachine) para 
	 * que ejecute dicha acción o no.
	 */
	public class NianAI : BossEnemyAI
	{
		/// <summary>
		/// Transformation is proposed once currentLive drops below this value. Starting from the
		/// 25000 set in NianEntity, that takes more than 15000 damage.
		/// </summary>
		private const float LIVE_FOR_TRANSFORMATION = 10000.0f;

		/// <summary>
		/// Number of attacks after which ATTACK_5 is forced. It is 4 before the transformation and
		/// 2 after it.
		/// </summary>
		private int _attacksPhaseLimit;
		private bool _enableTransformations;



		//------------------------------------------------------------------------------
		#region Initialization

		protected override void Awake()
		{
			base.Awake();
			Log.Dorrovex("<color=green>NianAI Awake()</color>");
		}

		
		//----------------------------------------------------------------------
		public override void initialize(BossEnemyStatesMachine enemyStatesController, BossEnemyEntity enemyEntity, BossEnemySensor enemySensor)
		{
			base.initialize(enemyStatesController, enemyEntity, enemySensor);
			Log.Dorrovex("<color=green>NianAI initialize()</color>");
			_attacksPhaseLimit = 4;
			_enableTransformations = true;
			_initialized = true;
		}


		//----------------------------------------------------------------------
		public override void finalize()
		{
			base.finalize();
			_initialized = false;
		}
		#endregion


		//--------------------------------------------------------------------
		protected override bool checkAttackConditions()
		{
			// This check comes first, so the phase-limit attack wins over any perceived trigger.
			// Equality is used, so it fires only when the counter lands exactly on the limit.
			if(_attackCounter == _attacksPhaseLimit)
			{
				proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_5);
				return true;
			}
			else if(_enemyPerception.attack1Trigger)
			{
				proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_1);
				return true;
			}
			else if(_enemyPerception.attack2Trigger)
			{
				proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_2);
				return true;
			}
			else if(_enemyPerception.attack3Trigger)
			{
				proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_3);
				return true;
			}
			else if(_enemyPerception.attack4Trigger)
			{
				proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_4);
				return true;
			}
			else if(_enemyPerception.attack6Trigger)
			{
				proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_5);
				return true;
			}
			return false;
		}


		//--------------------------------------------------------------------
		protected override bool checkTransformationConditions()
		{
			// setTransformationAttributes clears _enableTransformations, so TRANSFORMATION is
			// proposed at most once per initialize.
			if(_enableTransformations && _enemyData.currentLive < LIVE_FOR_TRANSFORMATION)
			{
				proposeNewAggresiveState(EnemyAggresiveStates.TRANSFORMATION);
				return true;
			}
			return false;
		}


		//--------------------------------------------------------------------
		public override void setTransformationAttributes()
		{
			// The counter is reset together with the lower limit, so the next ATTACK_5 comes after
			// 2 new attacks.
			_attacksPhaseLimit = 2;
			_enableTransformations = false;
			_attackCounter = 0;
		}

	}
}

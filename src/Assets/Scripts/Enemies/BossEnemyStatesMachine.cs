using UnityEngine;

namespace LorriFen.MeldaTor
{
	/**
	 * Máquina de estados del enemigo. 
	 * Consulta el historial (es decir, la información movida) y decide cuál es el próximo
	 * estado en el que debe realizar una acción.
	 */
	public abstract class BossEnemyStatesMachine
	{	
		protected BossEnemyEntity _enemyEntity;
		protected BossEnemyData _enemyData;
		protected BossEnemySensor _enemySensor;
		protected BossEnemyAI _enemyAI;
		protected EnemyRangeAttackController _rangeAttackController;
		protected BossEnemyAnimationController _animationController;
		protected EnemyMovementController _movementController;
		protected BossEnemySoundController _soundController;

		protected EnemyAggresiveStates _currentAggresiveState;


		/**
		 * Evento que se lanza cuando hay un cambio en los datos del enemigo, para avisarlo
		 * a la entidad del enemigo.
		 */
		public event changeEnemyDataHandler changeEnemyDataEvent;



		/**
		 * Constructor de la máquina de estados.
		 * Requiere que se le especifiquen cada uno de los controladores necesarios.
		 */
		public BossEnemyStatesMachine(BossEnemyEntity entity, BossEnemySensor sensor, BossEnemyAI enemyAI, BossEnemyAnimationController animationController, EnemyMovementController movementController, EnemyRangeAttackController rangeAttackController, BossEnemySoundController soundController)
		{
			Log.Dorrovex("<color=green>EnemyStatesMachine Constuctor()</color>");
			_enemyEntity = entity;
			// enemyData is read once here. A later replacement through the entity's setter is not
			// seen by the states machine.
			_enemyData = _enemyEntity.enemyData;
			_enemySensor = sensor;
			_enemyAI = enemyAI;
			_rangeAttackController = rangeAttackController;
			_animationController = animationController;
			_movementController = movementController;
			_soundController = soundController;
			// A factor of 1.0 keeps rest times as configured. Subclasses may change it to lengthen
			// or shorten every rest.
			_waitingScaleFactor = 1.0f;

			// Completed-animation names arrive through this handler and feed
			// validateCompletedAnimation and the rest timers.
			_animationController.setAnimationCompletedHandler(animationCompletedHandler);
		}


		//----------------------------------------------------------------------
		public void finalize()
		{
			// Finalize sets NONE, notifies once more, and then drops every listener.
			_currentAggresiveState = EnemyAggresiveStates.NONE;
			raiseChangeEnemyDataEvent();
			changeEnemyDataEvent = null;
		}





		//----------------------------------------------------------------------
		protected void raiseChangeEnemyDataEvent() {
			if(changeEnemyDataEvent != null)
			{
				changeEnemyDataEvent();
			}
			else
			{
				Log.Dorrovex("<color=red>changeEnemyDataEvent es nulo!</color>");
			}
		}


		/**
		 * Indica el estado agresivo en el que se encuentra el enemigo.
		 */
		public EnemyAggresiveStates currentAggresiveState
		{
			get { return _currentAggresiveState; }
		}



		/**
		 * Acción que se realiza cuando cambia el estado a un estado animado.
		 */
		public abstract void changeAggresiveState(EnemyAggresiveStates newState);


		/**
		 * Devuelve true o false, indicando si es correcta o no la transición de un estado a otro.
		 */
		protected abstract bool validateAggresiveTransition(EnemyAggresiveStates newState);


		/**
		 * Comprueba que la animación que está corriendo en el AnimationController sea la especificada como
		 * parámetro (animationName).
		 * 
		 * Comprueba el último evento de animación terminada que se registró y lo compara con animationName. 
		 * Devuelve true o false dependiendo del resultado de la comparación.
		 */
		protected bool validateCompletedAnimation(string animationName)
		{
			// A match consumes the name by setting it to "none", so each completed animation
			// validates only once.
			bool result = _animationCompletedName == animationName;
			if(result)
			{
				_animationCompletedName = "none";
			}
			return result; 
		}


		/**
		 * Guarda el nombre de la última animación terminada. 
		 * Es registrado en el evento correspondiente de la librería de reproducción de animaciones que se esté utilizando.
		 */
		private string _animationCompletedName = string.Empty;
		
		private void animationCompletedHandler(string animationName)
		{
			Log.Dorrovex("<color=blue>animationCompletedHandler: " + animationName + "</color>");

			// The name is stored before the switch, so animations without a case are still
			// recorded for validation.
			_animationCompletedName = animationName;
			switch(_animationCompletedName)
			{
				case "attack_1":
				{
					setRestTime(_enemyData.attack1Info.attackRestTime * _waitingScaleFactor);
				}
				break;

				case "attack_2":
				{
					setRestTime(_enemyData.attack2Info.attackRestTime * _waitingScaleFactor);
				}
				break;

				case "attack_3":
				{
					setRestTime(_enemyData.attack3Info.attackRestTime * _waitingScaleFactor);
				}
				break;

				case "attack_4":
				{
					setRestTime(_enemyData.attack4Info.attackRestTime * _waitingScaleFactor);
				}
				break;

				case "attack_5":
				{
					// With the attack 5 rest of 2.0 and a factor of 1.0, attacks may resume 2
					// seconds after "attack_5" completes.
					setRestTime(_enemyData.attack5Info.attackRestTime * _waitingScaleFactor);
					// The attack 5 trigger is cleared when its animation ends, whether or not a
					// hit landed.
					_enemySensor.enemyPerception.attack5Trigger = false;
				}
				break;

				case "dying":
				{
					// Only "dying" raises the boss-killed event.
					EnemiesManager.getInstance().launchBossKilledEvent();
				}
				break;
			}


		}




		private float _restTimeAfterAttack = 0.0f;
		protected void setRestTime(float restTime)
		{
			// Stores an absolute deadline. At Time.time 10.0 with rest 1.0, restTimeCompleted
			// turns true after 11.0.
			_restTimeAfterAttack = Time.time + restTime;
		}
		protected bool restTimeCompleted()
		{
			// The comparison is strict. The initial 0 deadline counts as completed as soon as
			// Time.time is above 0.
			return Time.time > _restTimeAfterAttack;
		}
		protected float _waitingScaleFactor;
	}
}

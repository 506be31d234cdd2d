/*
 * Shared base for boss components. It holds the parts, starts them in a fixed order and owns the
 * boss's live total. Awake fetches the manager and sound controller, and a subclass Awake must
 * fill the sensor, AI, animation controller and enemy data. startBehaviour resets the data,
 * subscribes to the states machine, initializes the sensor, AI, animation and sound, then requests
 * the APPEAR state and sets the facing scale. After that, each change event copies the machine's
 * current state into the data. Damage arrives through the sensor's perception, and
 * finalizeBehaviour undoes the start.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	/**
	 * Clase abstracta que agrupa la implementación para todos los enemigos jefe.
	 */
	public abstract class BossEnemyEntity : MonoBehaviour 
	{
		protected EnemiesManager _enemiesManager;
		protected BossEnemySensor _enemySensor;
		protected BossEnemyAI _enemyAI;
		protected BossEnemyStatesMachine _statesController;
		protected BossEnemyMovementController _movementController;
		protected BossEnemyAnimationController _animationController;
		protected BossEnemySoundController _soundController;
		protected BossEnemyData _enemyData;


		protected abstract void setupEnemyData();



		//----------------------------------------------------------------------
		protected virtual void Awake()
		{
			Log.Dorrovex("<color=green>BossEnemyEntity Awake()</color>");
			_enemiesManager = EnemiesManager.getInstance();
			_soundController = GetComponent<BossEnemySoundController>();
		}


		//----------------------------------------------------------------------
		public virtual void startBehaviour(int enemyId, EnemyData.Directions initialDirection, GameObject player)
		{
			_enemyData.id = enemyId;
			_enemyData.directionX = initialDirection;
			// Live is reset on every start, so restarting a boss restores its full initial live.
			_enemyData.currentLive = _enemyData.initialLive;

			// Attached before setEnemyState, so the APPEAR change can be mirrored into
			// _enemyData.aggresiveState.
			_statesController.changeEnemyDataEvent += enemyDataChanged;
			// The sensor is initialized first; the animation controller below reads its perception
			// object, so both share one instance.
			_enemySensor.initialize(player, this, _enemyAI);
			_enemyAI.initialize(_statesController, this, _enemySensor);
			_animationController.initialize(_enemyData, _enemySensor.enemyPerception, _statesController);
			_soundController.initialize();

			setEnemyState();
			setInitialDirectionX();
		}


		//----------------------------------------------------------------------
		public virtual void finalizeBehaviour()
		{
			Log.Dorrovex("<color=green>BossEnemyEntity finalizeBehaviour()</color>");
			// Unsubscribing before _statesController.finalize() means the NONE state that finalize
			// sets is not copied into the data.
			_statesController.changeEnemyDataEvent -= enemyDataChanged;
			_enemySensor.finalize();
			_statesController.finalize();
			_enemyAI.finalize();
		}



		//----------------------------------------------------------------------
		private void setEnemyState()
		{
			_statesController.changeAggresiveState(EnemyAggresiveStates.APPEAR);
		}


		//----------------------------------------------------------------------
		private void enemyDataChanged()
		{
			_enemyData.aggresiveState = _statesController.currentAggresiveState;
		}


		//----------------------------------------------------------------------
		private void setInitialDirectionX()
		{
			Vector3 newScale = gameObject.transform.localScale;
			// A LEFT facing gives a positive x scale and RIGHT a negative one; Abs keeps the
			// result correct whatever sign the scale had before.
			if(_enemyData.directionX == EnemyData.Directions.LEFT)
			{
				newScale.x = Mathf.Abs(newScale.x);
			}
			else
			{
				newScale.x = -1.0f * Mathf.Abs(newScale.x);
			}
			gameObject.transform.localScale = newScale;
		}


		//----------------------------------------------------------------------
		public void changeDirectionX()
		{
			Log.Dorrovex("<color=red>changeDirectionX</color>");
			_enemyData.directionX = (_enemyData.directionX == EnemyData.Directions.RIGHT) ? EnemyData.Directions.LEFT : EnemyData.Directions.RIGHT;
			Vector3 newScale = gameObject.transform.localScale;
			// Negating the scale mirrors the sprite and keeps the scale in step with the
			// directionX just toggled.
			newScale.x = -newScale.x;
			gameObject.transform.localScale = newScale;
		}


		//----------------------------------------------------------------------
		public void reduceLive(float damage)
		{
			// Once live is zero or below, further hits are ignored.
			if(_enemyData.currentLive <= 0.0f)
			{
				return;
			}

			// Subtracts the damage that receiveDamage stored in the perception, then clears it.
			// Live can go negative: 100 live minus a 250 hit leaves -150, which isLive treats as
			// dead.
			_enemyData.currentLive -= _enemySensor.enemyPerception.damageReceived;
			_enemySensor.enemyPerception.damageReceived = 0.0f;
		}

		
		//----------------------------------------------------------------------
		public void kill()
		{		
			_enemyData.currentLive = 0.0f;

			// Setting live to zero first makes isLive false before the components are finalized.
			finalizeBehaviour();
		}


		//----------------------------------------------------------------------
		#region Getters / Setters
		public BossEnemyData enemyData
		{
			get	{ return _enemyData; }
			set	{ _enemyData = value; }
		}

		public int enemyId
		{
			get	{ return _enemyData.id; }
		}

		public bool isLive
		{
			// Strictly greater than zero, so exactly 0 counts as dead.
			get { return _enemyData.currentLive > 0.0f; }
		}
		#endregion

	}
}

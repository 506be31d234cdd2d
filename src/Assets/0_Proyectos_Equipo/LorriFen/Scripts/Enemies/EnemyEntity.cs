/*
 * Root component of an enemy that owns its sensor, AI, state machine, movement, animation,
 * range-attack and sound parts and drives their lifecycle. startBehaviour resets the data,
 * subscribes to state changes, initializes the parts and applies the starting attitude and facing;
 * finalizeBehaviour removes the subscription and finalizes the parts, so the two calls must stay
 * paired. Life is taken from the damage the sensor's perception has collected, and reaching zero
 * kills the enemy and reports it to the enemies manager as dead and inactive.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	public abstract class EnemyEntity : MonoBehaviour
	{
		protected EnemiesManager _enemiesManager;

		protected EnemySensor _enemySensor;
		protected EnemyAI _enemyAI;
		protected EnemyStatesMachine _statesController;
		protected EnemyMovementController _movementController;
		protected EnemyAnimationController _animationController;
		protected EnemyRangeAttackController _rangeAttackController;
		protected EnemySoundController _soundController;

		protected NormalEnemyData _enemyData = null;

		/// <summary>
		/// startBehaviour writes into _enemyData, so a subclass has to fill it before that call.
		/// </summary>
		protected abstract void setupEnemyData();


		//---INITIALIZE--------------------------------------

		protected virtual void Awake()
		{
			Log.Armando( "<color=green>EnemyEntity Awake()</color>" );

			_enemiesManager = EnemiesManager.getInstance();
			_soundController = GetComponent<EnemySoundController>();
		}

		public virtual void startBehaviour( int enemyId, EnemyData.Directions initialDirection, bool isDummy, GameObject player)
		{
			_enemyData.id = enemyId;
			_enemyData.directionX = initialDirection;
			_enemyData.isDummy = isDummy;
			// Life is refilled on every start, so the enemy begins each run at full life.
			_enemyData.currentLive = _enemyData.initialLive;

			// Subscribed on each start and removed in finalizeBehaviour; skipping that removal
			// would call enemyDataChanged twice after the next start.
			_statesController.changeEnemyDataEvent += enemyDataChanged;

			_enemySensor.initialize( player, this, _enemyAI );
			_enemyAI.initialize( _statesController, this );
			_movementController.initialize( _enemyData );
			_animationController.initialize( _enemyData, _enemySensor.enemyPerception, _statesController );
			_soundController.initialize();

			setEnemyAttitudeAndState();

			setInitialDirectionX();
		}

		public virtual void finalizeBehaviour()
		{
			_statesController.changeEnemyDataEvent -= enemyDataChanged;

			_enemySensor.finalize();
			_statesController.finalize();
			_enemyAI.finalize();
			_movementController.finalize();
		}


		//---ATTITUDE AND STATES-----------------------------
		//Estados lógicos de la máquina de estados

		private void setEnemyAttitudeAndState()
		{
			_statesController.changeAttitude( _enemyData.intialAttitude );

			// In this class _enemyData.attitude is written only by enemyDataChanged, the handler
			// of changeEnemyDataEvent.
			switch( _enemyData.attitude )
			{
				case EnemyAttitude.PASSIVE:
					_statesController.changePassiveState( _enemyData.initialPassiveState );
					break;
				case EnemyAttitude.AGGRESIVE:
					_statesController.changeAggresiveState( _enemyData.initialAggresiveState );
					break;
				default:
					Log.Armando( "<color=red>Error en el switch, opcion no contemplada</color>" );
					break;
			}
		}


		//---ENEMY ACTIONS (REACTIONS)-----------------------
		//El enemigo ejecuta las acción solicitada según lo que ve

		private void enemyDataChanged()
		{
			_enemyData.attitude = _statesController.currentAttitude;
			_enemyData.passiveState = _statesController.currentPassiveState;
			_enemyData.aggresiveState = _statesController.currentAggresiveState;
		}


		//---DIRECTION STATES--------------------------------

		private void setInitialDirectionX()
		{
			Vector3 newScale = gameObject.transform.localScale;

			// LEFT maps to a positive x scale and RIGHT to a negative one, whatever the prefab's
			// sign was.
			if ( _enemyData.directionX == EnemyData.Directions.LEFT )
				newScale.x = Mathf.Abs( newScale.x );
			else // _enemyData.directionX == EnemyData.Directions.RIGHT
				newScale.x = -1f * Mathf.Abs( newScale.x );

			gameObject.transform.localScale = newScale;
		}

		public void changeDirectionX()
		{
			Log.Armando( "<color=red>changeDirectionX</color>" );

			_enemyData.directionX = (_enemyData.directionX == EnemyData.Directions.RIGHT ? EnemyData.Directions.LEFT : EnemyData.Directions.RIGHT);

			Vector3 newScale = gameObject.transform.localScale;
			// Negating keeps the same mapping: RIGHT with scale -2 becomes LEFT with scale 2.
			newScale.x = -newScale.x;
			gameObject.transform.localScale = newScale;
		}


		//---LIVE---------------------------------------
		public void reduceLive( float damage )
		{
			if ( _enemyData.currentLive <= 0 )
				return; // El enemigo ya está muerto, no hace falta hacer nada

			// Damage comes from the perception's damageReceived, which is then zeroed so it isn't
			// applied again: life 10 with 4 received leaves 6.
			_enemyData.currentLive -= _enemySensor.enemyPerception.damageReceived;
			_enemySensor.enemyPerception.damageReceived = 0;

			if ( _enemyData.currentLive <= 0 )
				kill();
		}

		public void kill()
		{
			_enemyData.currentLive = 0;
			finalizeBehaviour();
			_enemiesManager.setEnemyDeath( this, this.transform.position );
			_enemiesManager.setEnemyInactive( this ); // Se hace una vez iniciadas las animaciones de muerte
		}


		//---PROPIEDADES-------------------------------

		public NormalEnemyData enemyData
		{
			get { return _enemyData; }
			set { _enemyData = value; }
		}

		//Propiedades públicas de _enemyData
		public int enemyId
		{
			get { return _enemyData.id; }
		}

		public bool isLive
		{
			get { return _enemyData.currentLive > 0; }
		}
	}
}

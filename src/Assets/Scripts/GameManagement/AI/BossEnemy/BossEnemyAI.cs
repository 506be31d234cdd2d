/*
 * Base state logic for a boss. Each LateUpdate, once _initialized is set, it runs the handler for
 * the current aggressive state. The handlers check death, player death, transformation and attack
 * conditions in a fixed priority before proposing a next state. Proposals go to the
 * BossEnemyStatesMachine, which raises changeEnemyDataEvent; statesChanged then copies the
 * machine's current state back, so _currentAggresiveState changes only through that event.
 * initialize must run before any handler, and finalize undoes its subscription and resets the
 * attack counter and transformation flag.
 */
using UnityEngine;

namespace LorriFen.MeldaTor {
	// base class for boss enemies
	public abstract class BossEnemyAI : MonoBehaviour {
	
		protected BossEnemyEntity _enemyEntity;
		protected BossEnemySensor _enemySensor;
		protected BossEnemyData _enemyData;
		protected BossEnemyPerception _enemyPerception;
		protected BossEnemyStatesMachine _enemyStatesMachine;

		/// <summary>
		/// Local copy of the machine's state, refreshed only by statesChanged; until the first
		/// event it holds its enum's default value.
		/// </summary>
		protected EnemyAggresiveStates _currentAggresiveState;

		protected EnemyData.Directions _currentDirection;
		
		/// <summary>
		/// LateUpdate skips all processing until this is true, and this class never sets it.
		/// </summary>
		protected bool _initialized;

		protected int _attackCounter;
		
		protected bool _activateTransformationTransition;

		protected abstract bool checkAttackConditions();
		
		protected BossEnemyAI() {
		}
		
		protected virtual void Awake() {
			Log.Armando("<color=green>BossEnemyAI Awake()</color>");
			hideFlags = HideFlags.NotEditable;
		}

		/// <summary>
		/// Data and perception are read from the entity and sensor passed in, so both must already
		/// hold them. Each initialize must be paired with one finalize, or statesChanged runs more
		/// than once per event.
		/// </summary>
		public virtual void initialize(BossEnemyStatesMachine enemyStatesController, BossEnemyEntity enemyEntity, BossEnemySensor enemySensor) {
			Log.Armando("<color=green>BossEnemyAI initialize()</color>");

			this._enemyEntity = enemyEntity;
			this._enemySensor = enemySensor;

			this._enemyData = _enemyEntity.enemyData;
			this._enemyPerception = _enemySensor.enemyPerception;

            this._enemyStatesMachine = enemyStatesController;
			_enemyStatesMachine.changeEnemyDataEvent += statesChanged;
		}

		/// <summary>
		/// Also stops coroutines and Invoke calls on this component, but leaves
		/// _currentAggresiveState and _initialized as they are.
		/// </summary>
		public virtual void finalize() {
			_enemyStatesMachine.changeEnemyDataEvent -= statesChanged;

			StopAllCoroutines();
			CancelInvoke();

			_attackCounter = 0;
			_activateTransformationTransition = false;
		}

		void statesChanged() {
			Log.Armando("<color=green>GroundEnemyAI statesChanged()</color>");
			_currentAggresiveState = _enemyStatesMachine.currentAggresiveState;
		}

		void LateUpdate() {
			if(!_initialized)
				return;
			
			processAggresiveStates();
		}

		
		public virtual bool flagStatesActivation() {
			//debe ser sobreescrito si es que se va a incluir estados por banderas
			return false;
		}
		
		public virtual bool damageStateActivation() {
			//debe ser sobreescrito si un estado de daño es aplicado
			return false;
		}


		//carga el chequeo de la muerte en su ia particular
		protected virtual bool checkDeathConditions() {
			// Zero or negative life both count as death, so damage past zero still proposes
			// BOSS_DEATH.
			if(_enemyData.currentLive <= 0) {
				proposeNewAggresiveState(EnemyAggresiveStates.BOSS_DEATH);
				return true;
			}
			return false;
		}
		
		
		/// <summary>
		/// Only asks the machine to change; handlers keep reading the old state until statesChanged
		/// runs.
		/// </summary>
		protected void proposeNewAggresiveState(EnemyAggresiveStates newState) {
			_enemyStatesMachine.changeAggresiveState(newState);
		}
		
		protected virtual void processAggresiveStates() {
			// ATTACK_1 to ATTACK_5 share one handler. BOSS_DEATH does nothing, and any state
			// without a case here, such as TURN, only logs.
			switch(_currentAggresiveState) {
					
				case EnemyAggresiveStates.NONE: 
					chooseInitialAgressiveState(); break;
				case EnemyAggresiveStates.APPEAR: 
					appearing(); break;
				case EnemyAggresiveStates.REST: 
					resting(); break;
				case EnemyAggresiveStates.CHASE: 
					chasing(); break;
				case EnemyAggresiveStates.ATTACK_1: 
				case EnemyAggresiveStates.ATTACK_2: 
				case EnemyAggresiveStates.ATTACK_3: 
				case EnemyAggresiveStates.ATTACK_4: 
				case EnemyAggresiveStates.ATTACK_5: 
					attackingPlayer(); break;
				case EnemyAggresiveStates.TRANSITION_TO_VICTORY: 
					gotoVictory(); break;
				case EnemyAggresiveStates.TRANSFORMATION: 
					transforming(); break;
				case EnemyAggresiveStates.BOSS_DEATH: 
					break;
				default: 
					Log.Armando("<color=red>Error en el switch, opcion no contemplada: </color>" + _currentAggresiveState); break;
			}
		}

		protected virtual void chooseInitialAgressiveState() {
			proposeNewAggresiveState(EnemyAggresiveStates.REST);
		}


		protected virtual void appearing() {
			proposeNewAggresiveState(EnemyAggresiveStates.REST);
		}
	
	
		/// <summary>
		/// The order sets priority: the boss's own death, then the player's death, then
		/// transformation, then the subclass attack check. The first check that proposes a state
		/// ends this frame's work; if none does, the boss stays resting.
		/// </summary>
		protected virtual void resting()
		{
			if(checkDeathConditions())
				return;

			if(checkVictoryConditions())
				return;//finaliza ya que el personaje ha muerto, e ingresa en un estado final

			if(checkTransformationConditions())
				return;
			
			if(checkAttackConditions()) 
				return;			
		}

		
		protected virtual void chasing() {
			if(checkVictoryConditions() || checkAttackConditions()) //cuando esta buscando el personaje, chequea primero si el personaje está vivo
				return; // y luego verifica si el enemigo puede lanzar un ataque.
			
			// Chasing has no death check of its own; a player behind the boss makes it propose
			// TURN.
			if(!isPlayerForward()) {
				proposeNewAggresiveState(EnemyAggresiveStates.TURN);
				return;
			}
		}

		//Chequea si el personaje esta vivo, sino paga a transitar el estado de victoria.
		protected virtual bool checkVictoryConditions() {
			if(!_enemyPerception.playerIsLive) {
				proposeNewAggresiveState(EnemyAggresiveStates.TRANSITION_TO_VICTORY);
				return true;
			}
			return false;
		}

		protected virtual bool checkTransformationConditions() {
			Debug.Log("<color=red>Error, funcion virtual checkTransformationConditions() no implementada</color>");
			return false;
		}

		protected virtual void attackingPlayer() {
			if(checkDeathConditions())
				return;

			if(checkVictoryConditions())
				return;

			proposeNewAggresiveState(EnemyAggresiveStates.REST);
		}

		//Llama al estado de transicion hacia la victoria
		protected virtual void gotoTransitionToVictory() {
			proposeNewAggresiveState(EnemyAggresiveStates.TRANSITION_TO_VICTORY);	
		}
		
		protected virtual void gotoVictory() {
			if(checkDeathConditions())
				return;
			
			// Stays in victory while the sensor reports the player dead, and returns to REST once
			// the sensor reports the player alive.
			if(!_enemySensor.playerIsLive)
				return;
			
			proposeNewAggresiveState(EnemyAggresiveStates.REST);
		}

		protected virtual void transforming() {
			proposeNewAggresiveState(EnemyAggresiveStates.REST);
		}

		//Asignando los valores para la transformación.
		public virtual void setTransformationAttributes() {
			Debug.Log("<color=red>Error, funcion virtual setTransformationSetup() no implementada</color>");
		}

		protected virtual bool distanceToRangeAttack() {
			Debug.Log("<color=red>Error, funcion virtual distanceToRangeAttack() no implementada</color>");
			return false;
		}
		
		/// <summary>
		/// Forward means the sign of the horizontal distance matches the facing. Facing LEFT with
		/// distanceToPlayer.x = -3 gives true, facing RIGHT with the same -3 gives false, and x = 0
		/// is never forward.
		/// </summary>
		protected bool isPlayerForward() {
			if (_enemyData.directionX == EnemyData.Directions.LEFT && _enemyPerception.distanceToPlayer.x < 0)
				return true;
			
			if (_enemyData.directionX == EnemyData.Directions.RIGHT && _enemyPerception.distanceToPlayer.x > 0)
				return true;
			
			return false;
		}

		public void incrementAttackCounter() {
			_attackCounter++;
		}

		public void restartAttackCounter() {
			_attackCounter = 0;
		}
	}

}

/*
 * Tracks an enemy's attitude (NONE, PASSIVE, AGGRESIVE) together with one passive and one
 * aggressive sub-state, and turns accepted passive changes into calls on the animation, movement
 * and sound controllers. Every change request first goes through a validate method: a refused
 * request is only logged, while an accepted one updates the fields and then raises
 * changeEnemyDataEvent so a listener can refresh its enemy data. Changing attitude resets the
 * sub-state that no longer applies. Subclasses define the aggressive transitions; they can gate
 * them on the last completed animation, which the constructor's handler records, and on a
 * Time.time based rest deadline between attacks.
 */
using UnityEngine;

namespace LorriFen.MeldaTor {
	/// <summary>
	/// Abstract class for enemy states machines.
	/// </summary>
	public abstract class EnemyStatesMachine
	{
		// attributes
		protected EnemyEntity _enemyEntity;
		/// <summary>
		/// Copied from entity.enemyData in the constructor, so the entity must have built its data
		/// before it creates this machine.
		/// </summary>
		protected NormalEnemyData _enemyData;
		protected EnemySensor _enemySensor;
		protected EnemyRangeAttackController _rangeAttackController;
		protected EnemyAnimationController _animationController;
		protected EnemyMovementController _movementController;
		protected EnemySoundController _soundController;
		/// <summary>
		/// These three start at their enum defaults and change only through the change methods or
		/// finalize.
		/// </summary>
		protected EnemyAttitude _currentAttitude;
		protected EnemyPassiveStates _currentPassiveState;
		protected EnemyAggresiveStates _currentAggresiveState;

		// event
		public event changeEnemyDataHandler changeEnemyDataEvent;

		/// <summary>
		/// Name of the most recently completed animation; validateCompletedAnimation overwrites it
		/// with "none" on a match, so each completion satisfies at most one check.
		/// </summary>
		private string _animationCompletedName = string.Empty;
		/// <summary>
		/// Absolute Time.time deadline, not a duration.
		/// </summary>
		private float _restTimeAfterAttack;

		public EnemyStatesMachine(EnemyEntity entity, EnemySensor sensor, EnemyAnimationController animationController
			                     , EnemyMovementController movementController, EnemySoundController soundController, EnemyRangeAttackController rangeAttackController) {
			Log.Dorrovex("<color=green>EnemyStatesMachine Constuctor()</color>");
			_enemyEntity = entity;
			_enemyData = _enemyEntity.enemyData;
			_enemySensor = sensor;
			_rangeAttackController = rangeAttackController;
			_animationController = animationController;
			_movementController = movementController;
			_soundController = soundController;

			// Without this registration _animationCompletedName is never set, so no transition
			// gated on a completed animation could ever be accepted.
			_animationController.setAnimationCompletedHandler(animationCompletedHandler);
		}

		// Finalize all resources, set current states to none and throw an event to inform to the listener that enemy data must be updated.
		public void finalize()
		{
			// States are set directly, skipping validation and all controller calls.
			_currentAttitude = EnemyAttitude.NONE;
			_currentPassiveState = EnemyPassiveStates.NONE;
			_currentAggresiveState = EnemyAggresiveStates.NONE;
			// Raised before the listeners are cleared so the final NONE states still reach them;
			// any later raise only logs.
			raiseChangeEnemyDataEvent();
			changeEnemyDataEvent = null;
		}

		protected void raiseChangeEnemyDataEvent() {
			if (changeEnemyDataEvent != null)
				changeEnemyDataEvent();
			else 
				Log.Dorrovex("<color=red>changeEnemyDataEvent es nulo!</color>");
		}

		#region attitude

		public EnemyAttitude currentAttitude {
			get { return _currentAttitude; }
		}

		// Change enemy attitude.
		public virtual void changeAttitude(EnemyAttitude newAttitude) {
			// A refused change leaves every field untouched and raises no event.
			if (!validateAttitudeTransition(newAttitude)) {
				Log.Dorrovex("<color=red>NO</color> se va a realizar el cambio de <b>"+_currentAttitude.ToString()+"</b> a <b>"+newAttitude.ToString()+"</b>");
				return;
			}
			Log.Dorrovex("<color=green>SI</color> se va a realizar el cambio de <b>"+_currentAttitude.ToString()+"</b> a <b>"+newAttitude.ToString()+"</b>");
			_currentAttitude = newAttitude;
			// Resets the sub-state of the attitude being left, e.g. entering PASSIVE sets the
			// aggressive sub-state to NONE but keeps the passive one.
			switch (_currentAttitude) {
			case EnemyAttitude.NONE :
				_currentPassiveState = EnemyPassiveStates.NONE;
				_currentAggresiveState = EnemyAggresiveStates.NONE;
				break;
			case EnemyAttitude.PASSIVE :
				_currentAggresiveState = EnemyAggresiveStates.NONE;
				break;
			case EnemyAttitude.AGGRESIVE :
				_currentPassiveState = EnemyPassiveStates.NONE;
				break;
			default:
				Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada: </color>"+_currentAttitude.ToString());
				break;
			}
			Log.Dorrovex("attitude: "+_currentAttitude+" - passive: "+_currentPassiveState+" - aggresive: "+_currentAggresiveState);
			raiseChangeEnemyDataEvent();
		}

		// Validates if enemy state can change to newAttitude.
		protected virtual bool validateAttitudeTransition(EnemyAttitude newAttitude) {
			// Requesting the current attitude is refused, so repeats raise no event.
			if (_currentAttitude == newAttitude)
				return false;
			// From NONE any other attitude is allowed, and PASSIVE and AGGRESIVE can swap; a move
			// back to NONE is always refused here and only finalize sets it.
			switch (_currentAttitude) {
			case EnemyAttitude.NONE :
				return true; // cualquiera puede pasar a AGGRESIVE
			case EnemyAttitude.PASSIVE :
				if (newAttitude == EnemyAttitude.AGGRESIVE)
					return true;
				break;
			case EnemyAttitude.AGGRESIVE :
				if (newAttitude == EnemyAttitude.PASSIVE)
					return true;
				break;
			default:
				Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada: </color>"+_currentAttitude.ToString());
				break;
			}
			return false;
		}

		#endregion

		#region passive states

		public EnemyPassiveStates currentPassiveState {
			get { return _currentPassiveState; }
		}

		// Change enemy state to newState.
		public void changePassiveState(EnemyPassiveStates newState) {
			if (!validatePassiveTransition(newState)) {
				Log.Dorrovex("<color=red>NO</color> se va a realizar el cambio de <b>"+_currentPassiveState.ToString()+"</b> a <b>"+newState.ToString()+"</b>");
				return;
			}
			Log.Dorrovex("<color=green>SI</color> se va a realizar el cambio de <b>"+_currentPassiveState.ToString()+"</b> a <b>"+newState.ToString()+"</b>");

			_currentPassiveState = newState;
			// IDLE and VICTORY make the same calls, NONE makes none, and TURN only turns the
			// movement.
			switch (_currentPassiveState) {
			case EnemyPassiveStates.NONE :
				break;
			case EnemyPassiveStates.IDLE :
				_animationController.showIdle();
				_movementController.stand();
				break;
			case EnemyPassiveStates.PATROL :
				_animationController.showPatrol();
				_movementController.patrol();
				_soundController.playSound(EnemySound.DISPLACEMENT);
				break;
			case EnemyPassiveStates.TURN :
				_movementController.turn();
				break;
			case EnemyPassiveStates.VICTORY :
				_animationController.showIdle();
				_movementController.stand();
				break;
			default:
				Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada: </color>"+_currentPassiveState.ToString());
				break;
			}
			raiseChangeEnemyDataEvent();
		}

		// Validates if enemy state can change to given to newState
		protected bool validatePassiveTransition(EnemyPassiveStates newState) {
			// Rules by current state: NONE, TURN and VICTORY accept any other state; IDLE accepts
			// only PATROL; PATROL accepts IDLE or TURN.
			if (newState == _currentPassiveState)
				return false;
			switch (_currentPassiveState) {
			case EnemyPassiveStates.NONE :
				return true; // default, solo se sale de aqui cuando se ejecuta el primer update
			case EnemyPassiveStates.IDLE :
				if (newState == EnemyPassiveStates.PATROL)
					return true;
				break;
			case EnemyPassiveStates.PATROL :
				if (newState == EnemyPassiveStates.IDLE || newState == EnemyPassiveStates.TURN)
					return true;
				break;
			case EnemyPassiveStates.TURN :
				return true;
			case EnemyPassiveStates.VICTORY :
				return true;
			default:
				Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada: </color>"+_currentPassiveState.ToString());
				break;
			}
			return false;
		}
		#endregion

		#region aggresive states

		public EnemyAggresiveStates currentAggresiveState {
			get { return _currentAggresiveState; }
		}

		public abstract void changeAggresiveState(EnemyAggresiveStates newState);

		// Choca aqui, la validacion de transiciones en Aggresive es diferente para MeldaTor y PiChoEstoEntonces.
		protected abstract bool validateAggresiveTransition(EnemyAggresiveStates newState);

		/// <summary>
		/// Example: after "attack_1" completes, the first call with "attack_1" returns true and a
		/// second returns false until that animation completes again.
		/// </summary>
		protected bool validateCompletedAnimation(string animationName) {
			bool wasCompleted = (_animationCompletedName == animationName);
			if (wasCompleted)
				_animationCompletedName = "none";
			return wasCompleted;
		}
				
		/// <summary>
		/// Every completion is stored; "appear" also switches on the sensor's defense collider.
		/// </summary>
		private void animationCompletedHandler(string animationName) {
			Log.Dorrovex("<color=blue>animationCompletedHandler: " + animationName+"</color>");
			_animationCompletedName = animationName;
			switch (_animationCompletedName) {
			case "appear" : // meldator
				_enemySensor.activeDefenseCollider();
				break;
			}
		}

		protected void setRestTimeAfterAttack(float restTime) {
			// Example: at Time.time 10 with restTime 2 the deadline is 12.
			_restTimeAfterAttack = Time.time + restTime;
		}

		protected bool restTimeAfterAttackCompleted() {
			// Strictly greater, so in the example above this is true only after 12; before any
			// attack the field is 0.
			return (Time.time > _restTimeAfterAttack);
		}

		#endregion
	}
}

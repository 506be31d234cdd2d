/*
 * Supplies the ground-enemy aggressive sub-states for the base state machine. changeAggresiveState
 * checks the request against a table keyed by the current state; on acceptance it drives the
 * animation, movement, sound and sensor for the new state and then raises the change event. Some
 * exits wait on other parts: APPEAR moves to REST only after the "appear" animation completes,
 * attacks end with REST or TRANSITION_TO_VICTORY only after their animation completes, and
 * ATTACK_1 or ATTACK_2 can start from REST or CHASE only after the rest deadline set by the
 * previous attack has passed.
 */
using UnityEngine;

namespace LorriFen.MeldaTor {
	/// <summary>
	/// Class that defines a state machine for normal ground enemies.
	/// </summary>
	public class GroundEnemyStatesMachine : EnemyStatesMachine
	{

		/// <summary>
		/// All collaborators go straight to the base constructor, which also registers the
		/// animation-completed handler.
		/// </summary>
		public GroundEnemyStatesMachine(EnemyEntity entity, EnemySensor sensor, EnemyAnimationController animationController
									   , EnemyMovementController movementController, EnemySoundController soundController, EnemyRangeAttackController rangeAttackController)
									   : base(entity, sensor, animationController, movementController, soundController, rangeAttackController) {
			Log.Dorrovex("<color=green>GroundEnemyStatesMachine Constuctor()</color>");
		}

		// Change enemy state to newState.
		public override void changeAggresiveState(EnemyAggresiveStates newState) {
			// A refused request changes nothing and raises no event.
			if (!validateAggresiveTransition(newState)) {
				Log.Dorrovex("<color=red>NO</color> se va a realizar el cambio de <b>"+_currentAggresiveState.ToString()+"</b> a <b>"+newState.ToString()+"</b>");
				return;
			}
			Log.Dorrovex("<color=green>SI</color> se va a realizar el cambio de <b>"+_currentAggresiveState.ToString()+"</b> a <b>"+newState.ToString()+"</b>");
			// Set before the controller calls and the event, so listeners read the new state.
			_currentAggresiveState = newState;
			switch (_currentAggresiveState) {
			case EnemyAggresiveStates.NONE :
				break;
			// The completion of this animation later arms the defense collider through the base
			// handler and lets validation accept REST.
			case EnemyAggresiveStates.APPEAR :
				_animationController.showAppear();
				_soundController.playSound(EnemySound.APPEAR);
				break;
			case EnemyAggresiveStates.REST :
				_animationController.showIdle();
				_movementController.stand();
				break;
			case EnemyAggresiveStates.CHASE :
				_animationController.showChase();
				_movementController.chase();
				_soundController.playSound(EnemySound.DISPLACEMENT);
				break;
			case EnemyAggresiveStates.TURN :
				_movementController.turn();
				break;
			case EnemyAggresiveStates.FALL :
				_animationController.showInAir();
				_movementController.stopMovements();
				break;
			// SURROUND makes the same calls as CHASE and differs only in the exits validation
			// allows.
			case EnemyAggresiveStates.SURROUND :
				_animationController.showChase();
				_movementController.chase();
				_soundController.playSound(EnemySound.DISPLACEMENT);
				break;
			// Each jump state also puts the sensor into the matching jump mode; only JUMP_UP
			// passes a measured distance, the sensor's distance to the platform.
			case EnemyAggresiveStates.JUMP_UP :
				_animationController.showInAir();
				_movementController.jumpUp(_enemySensor.enemyPerception.distanceToPlatform);
				_enemySensor.activeJumpUpMode();
				_soundController.playSound(EnemySound.JUMP);
				break;
			case EnemyAggresiveStates.JUMP_DOWN :
				_animationController.showInAir();
				_movementController.jumpDown();
				_enemySensor.activeJumpDownMode();
				_soundController.playSound(EnemySound.JUMP);
				break;
			case EnemyAggresiveStates.JUMP_FRONT :
				_animationController.showInAir();
				_movementController.jumpFront();
				_enemySensor.activeJumpFrontMode();
				_soundController.playSound(EnemySound.JUMP);
				break;
			// LANDING only zeroes velocity and leaves the in-air animation from the preceding
			// state.
			case EnemyAggresiveStates.LANDING :
				_movementController.setVelocityToZero();
				break;
			// Each attack reads its own AttackInfo: animation, attack movement by attackIndex, a
			// new rest deadline from attackRestTime, and sound variant 0, 1 or 2. Example: with an
			// attack 1 rest time of 2, an ATTACK_1 or ATTACK_2 request from REST or CHASE is
			// refused until more than 2 seconds have passed.
			case EnemyAggresiveStates.ATTACK_1 :
				_animationController.showAttack(_enemyData.attack1Info);
				_movementController.attackMovement(_enemyData.attack1Info.attackIndex);
				setRestTimeAfterAttack(_enemyData.attack1Info.attackRestTime);
				_soundController.playSound(EnemySound.ATTACK, 0);
				break;
			case EnemyAggresiveStates.ATTACK_2 :
				_animationController.showAttack(_enemyData.attack2Info);
				_movementController.attackMovement(_enemyData.attack2Info.attackIndex);
				setRestTimeAfterAttack(_enemyData.attack2Info.attackRestTime);
				_soundController.playSound(EnemySound.ATTACK, 1);
				break;
			case EnemyAggresiveStates.ATTACK_3 :
				_animationController.showAttack(_enemyData.attack3Info);
				_movementController.attackMovement(_enemyData.attack3Info.attackIndex);
				setRestTimeAfterAttack(_enemyData.attack3Info.attackRestTime);
				_soundController.playSound(EnemySound.ATTACK, 2);
				break;
			// Stops all sounds along with the hurt movement.
			case EnemyAggresiveStates.DAMAGE :
				_movementController.getHurt();
				_soundController.stopSounds();
				break;
			// No controller call; only the change event is raised.
			case EnemyAggresiveStates.TRANSITION_TO_VICTORY:
				break;
			default:
				Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada: </color>"+_currentAggresiveState.ToString());
				break;
			}
			raiseChangeEnemyDataEvent();
		}

		// Overrides base method to validate the transition into aggresive states.
		protected override bool validateAggresiveTransition(EnemyAggresiveStates newState) {
			// DAMAGE is the one state that may be entered again, so each repeated hit reruns
			// getHurt and raises the event.
			if (newState == _currentAggresiveState && _currentAggresiveState != EnemyAggresiveStates.DAMAGE)
				return false;

			switch (_currentAggresiveState) {
			case EnemyAggresiveStates.NONE :
				return true; // default, solo se sale de aqui cuando se ejecuta el primer update
			case EnemyAggresiveStates.APPEAR :
				// Short-circuit order means the completion flag is consumed only when REST is
				// requested, not by other requests.
				if (newState == EnemyAggresiveStates.REST && validateCompletedAnimation("appear"))
					return true;
				break;
			case EnemyAggresiveStates.REST :
				// From REST an attack needs the rest deadline passed; FALL is not accepted here,
				// unlike from CHASE.
				if (newState == EnemyAggresiveStates.CHASE || newState == EnemyAggresiveStates.TURN 
					|| newState == EnemyAggresiveStates.JUMP_UP || newState == EnemyAggresiveStates.JUMP_DOWN
					||newState == EnemyAggresiveStates.JUMP_FRONT|| newState == EnemyAggresiveStates.DAMAGE
					|| newState == EnemyAggresiveStates.TRANSITION_TO_VICTORY
					||((newState == EnemyAggresiveStates.ATTACK_1 || newState == EnemyAggresiveStates.ATTACK_2) 
						&& restTimeAfterAttackCompleted())
					)
					return true;
				break;
			case EnemyAggresiveStates.CHASE :
				if (newState == EnemyAggresiveStates.REST || newState == EnemyAggresiveStates.TURN 
					|| newState == EnemyAggresiveStates.JUMP_UP || newState == EnemyAggresiveStates.JUMP_DOWN
					||newState == EnemyAggresiveStates.JUMP_FRONT|| newState == EnemyAggresiveStates.DAMAGE
					|| newState == EnemyAggresiveStates.FALL
					|| newState == EnemyAggresiveStates.TRANSITION_TO_VICTORY
					|| newState == EnemyAggresiveStates.DUMMY_WAIT
					||((newState == EnemyAggresiveStates.ATTACK_1 || newState == EnemyAggresiveStates.ATTACK_2) 
						&& restTimeAfterAttackCompleted())
					)
					return true;
				break;
			// After a turn, chasing resumes only by going through REST.
			case EnemyAggresiveStates.TURN :
				if (newState == EnemyAggresiveStates.DAMAGE || newState == EnemyAggresiveStates.FALL 
					|| newState == EnemyAggresiveStates.REST)
					return true;
				break;
			// Airborne states (FALL and all three jumps) exit only to LANDING or DAMAGE, and
			// LANDING only to REST.
			case EnemyAggresiveStates.FALL :
				if (newState == EnemyAggresiveStates.LANDING || newState == EnemyAggresiveStates.DAMAGE )
					return true;
				break;
			case EnemyAggresiveStates.SURROUND :
				if (newState == EnemyAggresiveStates.CHASE  || newState == EnemyAggresiveStates.JUMP_FRONT 
					|| newState == EnemyAggresiveStates.FALL
				    || newState == EnemyAggresiveStates.TRANSITION_TO_VICTORY
					)
					return true;
				break;
			case EnemyAggresiveStates.JUMP_UP :
				if (newState == EnemyAggresiveStates.LANDING || newState == EnemyAggresiveStates.DAMAGE )
					return true;
				break;
			case EnemyAggresiveStates.JUMP_DOWN :
				if (newState == EnemyAggresiveStates.LANDING || newState == EnemyAggresiveStates.DAMAGE )
					return true;
				break;
			case EnemyAggresiveStates.JUMP_FRONT :
				if (newState == EnemyAggresiveStates.LANDING || newState == EnemyAggresiveStates.DAMAGE )
					return true;
				break;
			case EnemyAggresiveStates.LANDING :
				if (newState == EnemyAggresiveStates.REST)
					return true;
				break;
			case EnemyAggresiveStates.ATTACK_1 :
				// DAMAGE interrupts an attack at any time; the other exits wait for the attack
				// animation and consume its completion flag only when requested.
				if (newState == EnemyAggresiveStates.DAMAGE ||
					((newState == EnemyAggresiveStates.REST || newState == EnemyAggresiveStates.TRANSITION_TO_VICTORY) 
						&& validateCompletedAnimation("attack_1")))
					return true;
				break;
			case EnemyAggresiveStates.ATTACK_2 :
				if (newState == EnemyAggresiveStates.DAMAGE ||
					((newState == EnemyAggresiveStates.REST || newState == EnemyAggresiveStates.TRANSITION_TO_VICTORY) 
						&& validateCompletedAnimation("attack_2")))
					return true;
				break;
			case EnemyAggresiveStates.TRANSITION_TO_VICTORY:
				// Any state other than this one is accepted.
				return true;
			case EnemyAggresiveStates.DAMAGE :
				if (newState == EnemyAggresiveStates.DAMAGE || newState == EnemyAggresiveStates.REST)
					return true;
				break;
			default:
				Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada.</color>");
				break;
			}
			// Any pair not listed above is refused.
			return false;
		}
	}
}

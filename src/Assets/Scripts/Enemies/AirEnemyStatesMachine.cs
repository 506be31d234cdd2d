/*
 * Runs the state machine for an air enemy, deciding which aggressive-state changes are allowed and
 * what each accepted state does. changeAggresiveState first asks validateAggresiveTransition; if
 * it refuses, nothing changes. If it accepts, the new state is stored, and the animation, movement
 * and sound controllers inherited from EnemyStatesMachine are driven for that state, then
 * raiseChangeEnemyDataEvent is fired. Attack states start a rest timer with
 * setRestTimeAfterAttack, and validation lets a new attack start from REST or CHASE only after
 * restTimeAfterAttackCompleted is true. Leaving APPEAR or an attack waits until
 * validateCompletedAnimation confirms the named animation has finished.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
  public class AirEnemyStatesMachine : EnemyStatesMachine
  {
    #region EnemyStatesMachine implementation

    public AirEnemyStatesMachine(EnemyEntity entity, EnemySensor sensor,
      EnemyAnimationController animationController,
      EnemyMovementController movementController,
      EnemySoundController soundController,
      EnemyRangeAttackController rangeAttackController)
      : base(entity, sensor, animationController, movementController, soundController, rangeAttackController)
    {
      Log.Dorrovex("<color=green>GroundEnemyStatesMachine Constuctor()</color>");
    }

    public override void changeAggresiveState(EnemyAggresiveStates newState)
    {
      if (!validateAggresiveTransition(newState))
      {
        Log.Dorrovex("<color=red>NO</color> se va a realizar el cambio de <b>" +
          _currentAggresiveState.ToString() + "</b> a <b>" + newState.ToString() + "</b>");
        return;
      }

      Log.Dorrovex("<color=green>SI</color> se va a realizar el cambio de <b>" +
        _currentAggresiveState.ToString() + "</b> a <b>" + newState.ToString() + "</b>");

      // The state is stored before the switch, so the controller calls and the raised event all
      // see the new state.
      _currentAggresiveState = newState;
      switch (_currentAggresiveState)
      {
        case EnemyAggresiveStates.NONE:
          break;
        case EnemyAggresiveStates.APPEAR:
          _animationController.showAppear();
          _soundController.playSound(EnemySound.APPEAR);
          break;
        case EnemyAggresiveStates.REST:
          _animationController.showIdle();
          _movementController.stand();
          _soundController.playSound(EnemySound.IDLE);
          break;
        case EnemyAggresiveStates.CHASE:
          _animationController.showChase();
          _movementController.chase();
          _soundController.playSound(EnemySound.DISPLACEMENT);
          break;
        case EnemyAggresiveStates.TURN:
          // Turning stops all sounds and leaves the current animation in place.
          _movementController.turn();
          _soundController.stopSounds();
          break;
        case EnemyAggresiveStates.ATTACK_1:
          _animationController.showAttack(_enemyData.attack1Info);
          _movementController.stopMovements();
          _soundController.playSound(EnemySound.ATTACK);
          // Starts the cooldown that blocks ATTACK_1 or ATTACK_2 from REST or CHASE until
          // restTimeAfterAttackCompleted returns true.
          setRestTimeAfterAttack(_enemyData.attack1Info.attackRestTime);
          break;
        case EnemyAggresiveStates.ATTACK_2:
          _animationController.showAttack(_enemyData.attack2Info);
          _movementController.stopMovements();
          _soundController.playSound(EnemySound.ATTACK, 1);
          setRestTimeAfterAttack(_enemyData.attack2Info.attackRestTime);
          break;
        case EnemyAggresiveStates.DAMAGE:
          _movementController.getHurt();
          break;
        case EnemyAggresiveStates.TRANSITION_TO_VICTORY:
          break;
        default:
          Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada: </color>" +
            _currentAggresiveState.ToString());
          break;
      }

      // Raised after every accepted change, including NONE and TRANSITION_TO_VICTORY, which
      // trigger nothing else.
      raiseChangeEnemyDataEvent();
    }

    protected override bool validateAggresiveTransition(EnemyAggresiveStates newState)
    {
      // A repeat of the current state is refused, except DAMAGE. Because DAMAGE to DAMAGE passes,
      // each new hit runs getHurt again and raises the event again.
      if (newState == _currentAggresiveState && _currentAggresiveState != EnemyAggresiveStates.DAMAGE)
      {
        return false;
      }

      switch (_currentAggresiveState)
      {
        // From NONE any state is accepted. NONE to NONE was already refused above.
        case EnemyAggresiveStates.NONE:
          return true;
        case EnemyAggresiveStates.APPEAR:
          // APPEAR can only go to REST, and only after the "appear" animation has completed. Any
          // other request keeps the enemy in APPEAR.
          if (newState == EnemyAggresiveStates.REST && validateCompletedAnimation("appear"))
          {

            return true;
          }
          break;
        case EnemyAggresiveStates.REST:
          // From REST, movement, jump, damage and victory requests pass at once. ATTACK_1 and
          // ATTACK_2 pass only when the post-attack rest time has run out.
          if (newState == EnemyAggresiveStates.CHASE || newState == EnemyAggresiveStates.TURN
            || newState == EnemyAggresiveStates.JUMP_UP || newState == EnemyAggresiveStates.JUMP_DOWN
            || newState == EnemyAggresiveStates.JUMP_FRONT
            || newState == EnemyAggresiveStates.DAMAGE
            || newState == EnemyAggresiveStates.TRANSITION_TO_VICTORY
            || ((newState == EnemyAggresiveStates.ATTACK_1 || newState == EnemyAggresiveStates.ATTACK_2) && restTimeAfterAttackCompleted()))
          {
            return true;
          }
          break;
        case EnemyAggresiveStates.CHASE:
          // CHASE allows the same targets as REST plus FALL and DUMMY_WAIT, and swaps CHASE for
          // REST as a target.
          if (newState == EnemyAggresiveStates.REST || newState == EnemyAggresiveStates.TURN
            || newState == EnemyAggresiveStates.JUMP_UP || newState == EnemyAggresiveStates.JUMP_DOWN
            || newState == EnemyAggresiveStates.JUMP_FRONT
            || newState == EnemyAggresiveStates.DAMAGE
            || newState == EnemyAggresiveStates.FALL
            || newState == EnemyAggresiveStates.TRANSITION_TO_VICTORY
            || newState == EnemyAggresiveStates.DUMMY_WAIT
            || ((newState == EnemyAggresiveStates.ATTACK_1 || newState == EnemyAggresiveStates.ATTACK_2) && restTimeAfterAttackCompleted()))
          {
            return true;
          }
          break;
        case EnemyAggresiveStates.TURN:
          // TURN cannot go straight to CHASE or to an attack. After a turn the enemy must pass
          // through REST, unless it is hurt or falls.
          if (newState == EnemyAggresiveStates.DAMAGE
            || newState == EnemyAggresiveStates.FALL
            || newState == EnemyAggresiveStates.REST)
          {
            return true;
          }
          break;
        case EnemyAggresiveStates.ATTACK_1:
          // DAMAGE may interrupt an attack at any time. REST or victory must wait for the
          // "attack_1" animation to complete.
          if ((newState == EnemyAggresiveStates.REST
            || newState == EnemyAggresiveStates.TRANSITION_TO_VICTORY) && validateCompletedAnimation("attack_1"))
          {
            return true;
          }
          if (newState == EnemyAggresiveStates.DAMAGE)
          {
            return true;
          }
          break;
        case EnemyAggresiveStates.ATTACK_2:
          if ((newState == EnemyAggresiveStates.REST
            || newState == EnemyAggresiveStates.TRANSITION_TO_VICTORY)
            && validateCompletedAnimation("attack_2"))
          {
            return true;
          }
          if (newState == EnemyAggresiveStates.DAMAGE)
          {
            return true;
          }
          break;
        case EnemyAggresiveStates.TRANSITION_TO_VICTORY:
          // From TRANSITION_TO_VICTORY every different state is accepted.
          return true;
        case EnemyAggresiveStates.DAMAGE:
          // DAMAGE is left only for REST, so a hurt enemy always recovers through REST.
          if (newState == EnemyAggresiveStates.DAMAGE || newState == EnemyAggresiveStates.REST)
          {
            return true;
          }
          break;
        default:
          Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada.</color>");
          break;
      }
      // Requests not matched in their case fall through to here, as do current states with no
      // case, and are refused.
      return false;
    }
    #endregion EnemyStatesMachine implementation
  }
}

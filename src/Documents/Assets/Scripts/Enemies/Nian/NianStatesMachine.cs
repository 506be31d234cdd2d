/*
 * Aggressive-state machine for the boss. changeAggresiveState first asks
 * validateAggresiveTransition whether the move from the current state is allowed, then stores the
 * new state, starts its animation and sound, updates the AI's attack counter or transformation
 * values, and raises the change-enemy-data event. Transitions are gated by the rest timer when
 * leaving APPEAR or starting an attack from REST, and by a finished named animation when leaving
 * an attack or TRANSFORMATION. The constructor passes null to the base as the argument between the
 * animation controller and the range attack controller.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class NianStatesMachine : BossEnemyStatesMachine
    {
        /* -- Instanciación -- */
        public NianStatesMachine(BossEnemyEntity entity, BossEnemySensor sensor, BossEnemyAI aI, BossEnemyAnimationController animationController, EnemyRangeAttackController rangeAttackController, BossEnemySoundController soundController) 
            : base(entity, sensor, aI, animationController, null, rangeAttackController, soundController)
        {
            Log.Armando("<color=green>GroundEnemyStatesMachine Constuctor()</color>");
        }
        /* -- FIN Instanciación -- */

        /* -- Métodos públicos utilizados por ControllerState -- */
        public override void changeAggresiveState(EnemyAggresiveStates newState)
        {
            // A refused change is silent: no state, animation, sound or event changes, so the
            // caller has to request it again later.
            if (!validateAggresiveTransition(newState))
            {
                return;
            }

            Log.Armando("<color=green>SI</color> se va a realizar el cambio de <b>" + _currentAggresiveState.ToString() + "</b> a <b>" + newState.ToString() + "</b>");

            _currentAggresiveState = newState;

            switch (_currentAggresiveState)
            {
                case EnemyAggresiveStates.NONE:

                    break;

                case EnemyAggresiveStates.APPEAR:
                    _animationController.showIdle();
                    _soundController.playSound(EnemySound.APPEAR, 0);
                    _animationController.showBossPresentation();
                    // Starts the rest timer that validateAggresiveTransition checks with
                    // restTimeCompleted before APPEAR may move to REST.
                    setRestTime(4);
                    break;

                case EnemyAggresiveStates.REST:
                    _animationController.showIdle();
                    _soundController.playSound(EnemySound.IDLE, 0);
                    break;

                case EnemyAggresiveStates.ATTACK_1:
                    // The sound variant index is the attack number minus one: ATTACK_1 plays index
                    // 0 and ATTACK_5 plays index 4.
                    _animationController.showAttack(_enemyData.attack1Info);
                    _soundController.playSound(EnemySound.ATTACK, 0);
                    // ATTACK_1 to ATTACK_4 each increment the AI's attack counter, while ATTACK_5
                    // and TRANSITION_TO_VICTORY restart it.
                    _enemyAI.incrementAttackCounter();
                    break;

                case EnemyAggresiveStates.ATTACK_2:
                    _animationController.showAttack(_enemyData.attack2Info);
                    _soundController.playSound(EnemySound.ATTACK, 1);
                    _enemyAI.incrementAttackCounter();
                    break;

                case EnemyAggresiveStates.ATTACK_3:
                    _animationController.showAttack(_enemyData.attack3Info);
                    _soundController.playSound(EnemySound.ATTACK, 2);
                    _enemyAI.incrementAttackCounter();
                    break;

                case EnemyAggresiveStates.ATTACK_4:
                    _animationController.showAttack(_enemyData.attack4Info);
                    _soundController.playSound(EnemySound.ATTACK, 3);
                    _enemyAI.incrementAttackCounter();
                    break;

                case EnemyAggresiveStates.ATTACK_5:
                    _animationController.showAttack(_enemyData.attack5Info);
                    _soundController.playSound(EnemySound.ATTACK, 4);
                    _enemyAI.restartAttackCounter();
                    break;

                case EnemyAggresiveStates.TRANSITION_TO_VICTORY:
                    _animationController.showIdle();
                    _enemyAI.restartAttackCounter();
                    _soundController.playSound(EnemySound.IDLE, 0);
                    break;

                case EnemyAggresiveStates.TRANSFORMATION:
                    _animationController.showTransformation(0);
                    _waitingScaleFactor = 0.5f;
                    _enemyAI.setTransformationAttributes();
                    _soundController.playSound(EnemySound.TRANSFORM, 0);
                    break;

                case EnemyAggresiveStates.BOSS_DEATH:
                    _animationController.showDeath();
                    // The entity is killed in the same step that starts the death animation, and
                    // from BOSS_DEATH every further transition is refused.
                    _enemyEntity.kill();
                    _soundController.playSound(EnemySound.DEATH_1, 0);
                    break;

                default:
                    Log.Armando("<color=red>Error en el switch, opcion no contemplada: </color>" + _currentAggresiveState.ToString());
                    break;
            }

            // Raised after every accepted change, including a change to NONE and the default
            // branch.
            raiseChangeEnemyDataEvent();
        }
        /* -- FIN Métodos públicos utilizados por ControllerState -- */

        /* -- Métodos auxiliares -- */
        protected override bool validateAggresiveTransition(EnemyAggresiveStates newState)
        {
            // Re-entering the current state is refused before any case below is checked, so even
            // TRANSITION_TO_VICTORY cannot repeat itself.
            if (newState == _currentAggresiveState)
            {
                return false;
            }

            switch (_currentAggresiveState)
            {
                // From NONE the boss may only appear or rest, with no timer check.
                case EnemyAggresiveStates.NONE:
                    if(newState == EnemyAggresiveStates.REST || newState == EnemyAggresiveStates.APPEAR)
                    {
                        return true;
                    }
                    break;
                case EnemyAggresiveStates.APPEAR:
                    if (newState == EnemyAggresiveStates.REST && restTimeCompleted())
                    {
                        return true;
                    }
                    break;
                case EnemyAggresiveStates.REST:
                    // From REST, victory, transformation and death are accepted at once, while the
                    // five attacks also need restTimeCompleted; e.g. REST to ATTACK_3 is refused
                    // until the rest timer has finished.
                    if(newState == EnemyAggresiveStates.TRANSITION_TO_VICTORY || newState == EnemyAggresiveStates.TRANSFORMATION || newState == EnemyAggresiveStates.BOSS_DEATH || ((newState == EnemyAggresiveStates.ATTACK_1 || newState == EnemyAggresiveStates.ATTACK_2 || newState == EnemyAggresiveStates.ATTACK_3 || newState == EnemyAggresiveStates.ATTACK_4 || newState == EnemyAggresiveStates.ATTACK_5) && restTimeCompleted()))
                    {
                        return true;
                    }
                    break;
                case EnemyAggresiveStates.ATTACK_1:
                    // Death interrupts an attack at any moment, but returning to REST or moving to
                    // victory waits until the animation named attack_1 has completed; the next
                    // four cases apply the same rule with their own animation names.
                    if (newState == EnemyAggresiveStates.BOSS_DEATH || ((newState == EnemyAggresiveStates.REST || newState == EnemyAggresiveStates.TRANSITION_TO_VICTORY) && validateCompletedAnimation("attack_1")))
                    {
                        return true;
                    }
                    break;
                case EnemyAggresiveStates.ATTACK_2:
                    if (newState == EnemyAggresiveStates.BOSS_DEATH || ((newState == EnemyAggresiveStates.REST || newState == EnemyAggresiveStates.TRANSITION_TO_VICTORY) && validateCompletedAnimation("attack_2")))
                    {
                        return true;
                    }
                    break;
                case EnemyAggresiveStates.ATTACK_3:
                    if (newState == EnemyAggresiveStates.BOSS_DEATH || ((newState == EnemyAggresiveStates.REST || newState == EnemyAggresiveStates.TRANSITION_TO_VICTORY) && validateCompletedAnimation("attack_3")))
                    {
                        return true;
                    }
                    break;
                case EnemyAggresiveStates.ATTACK_4:
                    if (newState == EnemyAggresiveStates.BOSS_DEATH || ((newState == EnemyAggresiveStates.REST || newState == EnemyAggresiveStates.TRANSITION_TO_VICTORY) && validateCompletedAnimation("attack_4")))
                    {
                        return true;
                    }
                    break;
                case EnemyAggresiveStates.ATTACK_5:
                    if (newState == EnemyAggresiveStates.BOSS_DEATH || ((newState == EnemyAggresiveStates.REST || newState == EnemyAggresiveStates.TRANSITION_TO_VICTORY) && validateCompletedAnimation("attack_5")))
                    {
                        return true;
                    }
                    break;
                case EnemyAggresiveStates.TRANSITION_TO_VICTORY:
                    // Any state other than TRANSITION_TO_VICTORY itself is accepted, NONE
                    // included, without timer or animation checks.
                    return true; //el estado de transición a victoria puede tomar cualquier estado
                case EnemyAggresiveStates.TRANSFORMATION:
                    // TRANSFORMATION can only go back to REST, and only after the transformation
                    // animation completes; death is not accepted from here.
                    if (newState == EnemyAggresiveStates.REST && validateCompletedAnimation("transformation"))
                    {
                        return true;
                    }
                    break;
                case EnemyAggresiveStates.BOSS_DEATH:
                    // Death is final: no new state is accepted.
                    return false;
                default:
                    Log.Armando("<color=red>Error en el switch, opcion no contemplada.</color>");
                    break;
            }

            // Every pair not matched above is refused, e.g. APPEAR straight to ATTACK_1 or REST
            // back to NONE.
            return false;
        }
        /* -- FIN Métodos auxiliares -- */
    }
}

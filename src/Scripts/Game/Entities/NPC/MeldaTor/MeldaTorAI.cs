/*
 * Chooses this enemy's aggressive actions on top of GroundEnemyAI. checkAttackConditions and
 * checkJumpConditions test perception triggers and sensor readings of the player in a fixed order.
 * Each proposes the first matching state and returns whether it proposed one. initialize and
 * finalize set and clear _initialized after the base versions run.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class MeldaTorAI : GroundEnemyAI
    {
        protected override void Awake()
        {
            base.Awake();
            Log.Dorrovex("<color=green>MeldaTorAI Awake()</color>");

            _enemyEntity = this.gameObject.GetComponent<MeldaTorEntity>();

            // Keeps the component from being edited in the Inspector.
            hideFlags = HideFlags.NotEditable;
        }

        public override void initialize(EnemyStatesMachine enemyStatesController, EnemyEntity enemyEntity)
        {
            base.initialize(enemyStatesController, enemyEntity);
            Log.Dorrovex("<color=green>MeldaTorAI initialize()</color>");

            _initialized = true;
        }

        public override void finalize()
        {
            base.finalize();

            _initialized = false;
        }

        override protected bool checkAttackConditions()
        {
            // A dummy always proposes waiting and never reaches the attack checks.
            if (_enemyData.isDummy)
            {
                proposeNewAggresiveState(EnemyAggresiveStates.DUMMY_WAIT);
                return true;
            }

            if (_enemyPerception.farAttack1Trigger && _enemySensor.isPlayerApproaching())
            {
                proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_1);
                return true;
            }

            if (_enemyPerception.nearAttack1Trigger && _enemySensor.isPlayerDistancing())
            {
                proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_1);
                return true;
            }

            // Crouching is tested before the general in-range case. A crouching player in range
            // gets ATTACK_2, any other non-running player gets ATTACK_1, and a running player with
            // only this trigger gets no attack.
            if (_enemyPerception.attack1Trigger && _enemySensor.isPlayerCrouching())
            {
                proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_2);
                return true;
            }

            if (_enemyPerception.attack1Trigger && !_enemySensor.isPlayerRunning())
            {
                proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_1);
                return true;
            }

            return false;
        }

        override protected bool checkJumpConditions()
        {
            // Jumps are considered only while the enemy is on the ground.
            if (!_enemyPerception.isLanded)
                return false;

            VerticalDistanceToPlayerState verticalDTPState = verticalDistanceToPlayerState();

            if (!_enemySensor.isPlayerJumping() && verticalDTPState == VerticalDistanceToPlayerState.ABOVE && _enemySensor.isTherePlatformAbove())
            {

                proposeNewAggresiveState(EnemyAggresiveStates.JUMP_UP);
                return true;
            }

            if (!_enemySensor.isPlayerJumping() &&
                (verticalDTPState == VerticalDistanceToPlayerState.BELOW ||
                 verticalDTPState == VerticalDistanceToPlayerState.FORWARD_BELOW))
            {
                if (_enemySensor.isTherePlatformBelow())
                {
                    proposeNewAggresiveState(EnemyAggresiveStates.JUMP_DOWN);
                    return true;
                }
            }

            // When the way ahead is blocked and the player is in front, the enemy jumps forward.
            if (!_enemyPerception.canMoveFront && isPlayerForward())
            {
                proposeNewAggresiveState(EnemyAggresiveStates.JUMP_FRONT);
                return true;
            }

            return false;
        }
    }
}

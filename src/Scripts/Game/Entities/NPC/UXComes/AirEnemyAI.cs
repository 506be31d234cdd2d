/*
 * Base class for flying enemies. Each step, processAggresiveStates or processPassiveStates runs
 * the handler for the current state, and that handler proposes the next state or attitude through
 * the states machine. The aggressive flow settles in REST, then turns toward the player or chases,
 * and switches to victory once the player dies. The passive handlers idle, patrol or celebrate
 * until the player is seen ahead. Subclasses supply verifyAttackConditions, which rest and chase
 * consult before anything else.
 */
namespace LorriFen.MeldaTor
{
    public abstract class AirEnemyAI : EnemyAI
    {
        protected override void Awake()
        {
            base.Awake();
            Log.Dorrovex("<color=green>GroundEnemyAI Awake()</color>");

            // Flying enemies read their surroundings through an AirEnemySensor.
            _enemySensor = this.gameObject.GetComponent<AirEnemySensor>();
        }

        public override void initialize(EnemyStatesMachine enemyStatesController, EnemyEntity enemyEntity)
        {
            base.initialize(enemyStatesController, enemyEntity);
            Log.Dorrovex("<color=green>GroundEnemyAI initialize()</color>");
        }

        public override void finalize()
        {
            base.finalize();
        }

        public override bool flagStatesActivation()
        {
            // Flying enemies never activate flag states.
            return false;
        }

        public override bool damageStateActivation(EnemySensor.DamageType damageType)
        {
            // Only positive damage counts: a passive enemy turns aggressive and loses life. Only
            // normal damage that leaves it alive proposes DAMAGE and returns true; a lethal hit or
            // another damage type returns false after the life is reduced.
            if (_enemyPerception.damageReceived > 0)
            {
                if (_currentAttitude == EnemyAttitude.PASSIVE)
                {
                    proposeNewAttitude(EnemyAttitude.AGGRESIVE);
                }

                _enemyEntity.reduceLive(_enemyPerception.damageReceived);

                if (damageType == EnemySensor.DamageType.NORMAL && _enemyEntity.isLive)
                {
                    proposeNewAggresiveState(EnemyAggresiveStates.DAMAGE);
                    return true;
                }
            }

            return false;
        }

        protected override void processAggresiveStates()
        {
            switch (_currentAggresiveState)
            {
                case EnemyAggresiveStates.NONE:
                    chooseInitialAgressiveState();
                    break;

                case EnemyAggresiveStates.APPEAR:
                    appearing();
                    break;

                case EnemyAggresiveStates.REST:
                    resting();
                    break;

                case EnemyAggresiveStates.CHASE:
                    chasing();
                    break;

                case EnemyAggresiveStates.TURN:
                    turningDirection();
                    break;

                case EnemyAggresiveStates.ATTACK_1:
                case EnemyAggresiveStates.ATTACK_2:
                    attackingPlayer();
                    break;

                case EnemyAggresiveStates.DAMAGE:
                    getHurt();
                    break;

                case EnemyAggresiveStates.TRANSITION_TO_VICTORY:
                    gotoVictory();
                    break;

                // Any other state, such as the jump states, is only logged here.
                default:
                    Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada: </color>" + _currentAggresiveState.ToString());
                    break;
            }
        }

        protected virtual void chooseInitialAgressiveState()
        {
            proposeNewAggresiveState(EnemyAggresiveStates.REST);
        }

        protected virtual void appearing()
        {
            proposeNewAggresiveState(EnemyAggresiveStates.REST);
        }

        protected virtual void resting()
        {
            // The victory and attack checks come first and propose their own states, so the enemy
            // turns or chases only when neither applies.
            if (verifyVictoryConditions() || verifyAttackConditions())
                return;

            if (!isPlayerForward())
            {
                proposeNewAggresiveState(EnemyAggresiveStates.TURN);
                return;
            }

            proposeNewAggresiveState(EnemyAggresiveStates.CHASE);
        }

        protected virtual void chasing()
        {
            if (verifyVictoryConditions() || verifyAttackConditions())
                return;

            if (!isPlayerForward())
            {
                proposeNewAggresiveState(EnemyAggresiveStates.TURN);
                return;
            }
        }

        /// <summary>
        /// Implementations propose an attack state and return true when they do, which ends rest or
        /// chase for that step.
        /// </summary>
        protected abstract bool verifyAttackConditions();

        protected virtual bool verifyVictoryConditions()
        {
            if (!_enemyPerception.playerIsLive)
            {
                proposeNewAggresiveState(EnemyAggresiveStates.TRANSITION_TO_VICTORY);
                return true;
            }

            return false;
        }

        protected virtual void turningDirection()
        {
            // A passive turn resumes patrolling; an aggressive turn goes back to REST unless the
            // player is dead.
            if (_currentAttitude == EnemyAttitude.PASSIVE)
            {
                proposeNewPassiveState(EnemyPassiveStates.PATROL);
            }
            else
            {
                if (verifyVictoryConditions())
                    return;

                proposeNewAggresiveState(EnemyAggresiveStates.REST);
            }
        }

        protected virtual void idleInVictory()
        {
            // When the player is alive again, the enemy leaves victory and turns aggressive.
            if (!_enemyPerception.playerIsLive)
                return;

            proposeNewAttitude(EnemyAttitude.AGGRESIVE);
        }

        protected virtual void attackingPlayer()
        {
            if (verifyVictoryConditions())
                return;

            proposeNewAggresiveState(EnemyAggresiveStates.REST);
        }

        private void getHurt()
        {
            proposeNewAggresiveState(EnemyAggresiveStates.REST);
        }

        protected virtual void gotoTransitionToVictory()
        {
            proposeNewAggresiveState(EnemyAggresiveStates.TRANSITION_TO_VICTORY);
        }

        protected virtual void gotoVictory()
        {
            // Switches attitude first, then sets the passive state that victory runs in.
            proposeNewAttitude(EnemyAttitude.PASSIVE);
            proposeNewPassiveState(EnemyPassiveStates.VICTORY);
        }

        protected override void processPassiveStates()
        {
            switch (_currentPassiveState)
            {
                case EnemyPassiveStates.IDLE:
                    idle();
                    break;

                case EnemyPassiveStates.PATROL:
                    patrolling();
                    break;

                case EnemyPassiveStates.TURN:
                    turningDirection();
                    break;

                case EnemyPassiveStates.VICTORY:
                    idleInVictory();
                    break;

                default:
                    Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada: </color>" + _currentPassiveState.ToString());
                    break;
            }
        }

        protected virtual void idle()
        {
            // Idle reacts only to a live player; patrolling below has no such check.
            if (!_enemyPerception.playerIsLive)
                return;

            if (isPlayerForward())
            {
                proposeNewAttitude(EnemyAttitude.AGGRESIVE);
                return;
            }
        }

        protected virtual void patrolling()
        {
            if (isPlayerForward())
            {
                proposeNewAttitude(EnemyAttitude.AGGRESIVE);
                return;
            }

            if (!_enemyPerception.canMoveFront)
                proposeNewPassiveState(EnemyPassiveStates.TURN);
        }

        protected void proposeNewPassiveState(EnemyPassiveStates newState)
        {
            _enemyStatesMachine.changePassiveState(newState);
        }
    }
}

/*
 * Ground enemy behaviour built on EnemyAI: on each step, the handler for the current aggressive or
 * passive state reads perception and proposes the next state or attitude. Aggressive play loops
 * mainly through REST, CHASE and TURN. Airborne states go through LANDING back to REST. A dead
 * player leads through TRANSITION_TO_VICTORY into the passive VICTORY state, which lasts until the
 * player is alive again. flagStatesActivation and damageStateActivation are public entry points
 * that override the current state for falls and hits, and subclasses supply the attack and jump
 * tests used in a fixed priority order.
 */
using UnityEngine;

using GAF.Core;
using GAF.Animation;
using GAFInternal;
using GAFInternal.Core;
using GAFInternal.Utils;

namespace LorriFen.MeldaTor {
    public abstract class GroundEnemyAI : EnemyAI {

        /// <summary>
        /// A true result ends the current resting or chasing step before any lower-priority check
        /// runs.
        /// </summary>
        protected abstract bool checkAttackConditions ();

        
        /// <summary>
        /// As with checkAttackConditions, true stops the step. It is checked after the turn test,
        /// so a jump is only considered with the player ahead.
        /// </summary>
        protected abstract bool checkJumpConditions();

        protected override void Awake()
        {
            base.Awake();

            Log.Dorrovex("<color=green>GroundEnemyAI Awake()</color>");
            // Must run before initialize, because EnemyAI.initialize reads this sensor's
            // perception.
            _enemySensor = gameObject.GetComponent<GroundEnemySensor>();
        }

        public override void initialize(EnemyStatesMachine enemyStatesController, EnemyEntity enemyEntity)
        {
            base.initialize(enemyStatesController,enemyEntity);

            Log.Dorrovex("<color=green>GroundEnemyAI initialize()</color>");
        }


        public override void finalize ()
        { 
            base.finalize();
        }


        /*======================================================================
        *               GENERALES ( ESTADOS MAYORES )
        ======================================================================*/
        #region GENERALES
        public override bool flagStatesActivation()
        {   
            // A fall starts when the enemy is not landed and not in one of the three jump states,
            // so a jump in progress is not replaced by FALL.
            if(    !_enemyPerception.isLanded 
                && _currentAggresiveState != EnemyAggresiveStates.JUMP_DOWN 
                && _currentAggresiveState != EnemyAggresiveStates.JUMP_UP
                && _currentAggresiveState != EnemyAggresiveStates.JUMP_FRONT )
            {
                // A passive enemy that leaves the ground turns aggressive first, so the FALL
                // aggressive state is the one processed.
                if(_currentAttitude == EnemyAttitude.PASSIVE)
                {
                    proposeNewAttitude(EnemyAttitude.AGGRESIVE);
                }

                proposeNewAggresiveState(EnemyAggresiveStates.FALL);
                
                return true;
            }            
            return false;
        }

        public override bool damageStateActivation( EnemySensor.DamageType damageType )
        {
            // Hits during the aggressive APPEAR state are ignored completely: no life loss and no
            // attitude change.
            if( _currentAttitude == EnemyAttitude.AGGRESIVE &&  _currentAggresiveState == EnemyAggresiveStates.APPEAR)
            {
                //--- No puede recibir daño mirntras esta aparenciendo
                return false;
            }

            if(_currentAttitude == EnemyAttitude.PASSIVE)
            {
                proposeNewAttitude(EnemyAttitude.AGGRESIVE);
            }

            // Life is reduced for every damage type, including types that do not lead to the
            // DAMAGE state.
            _enemyEntity.reduceLive( _enemyPerception.damageReceived );

            // Only NORMAL damage that leaves the enemy alive enters DAMAGE and returns true; any
            // other type, or a killing hit, returns false after the life loss.
            if(damageType == EnemySensor.DamageType.NORMAL && _enemyEntity.isLive)
            {
                proposeNewAggresiveState(EnemyAggresiveStates.DAMAGE);
                return true;
            }   

            return false;
        }
        #endregion

        /*=================================================================
        *                        MOVIMIENTOS
        ==================================================================*/
        
        #region MOVIMIENTOS AGGRESIVE STATES

        protected override void processAggresiveStates()
        {
            // FALL and the three jump states share falling(), and ATTACK_1 and ATTACK_2 share
            // attackingPlayer(); any state not listed is logged.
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

                case EnemyAggresiveStates.FALL:
                case EnemyAggresiveStates.JUMP_UP:
                case EnemyAggresiveStates.JUMP_DOWN:
                case EnemyAggresiveStates.JUMP_FRONT:
                    falling();
                break;

                case EnemyAggresiveStates.LANDING:
                    landing();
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

                default:
                    Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada: </color>" + _currentAggresiveState.ToString() );
                break;
            }
        }

        /*---------------------------------------------------------------------------
        * ACTIONS AGGRESIVE STATES
        ---------------------------------------------------------------------------*/
        #region ACTIONS
        protected virtual void chooseInitialAgressiveState()
        {
            // With no aggressive state yet, the enemy starts in REST, which then picks the real
            // action.
            proposeNewAggresiveState(EnemyAggresiveStates.REST);
        }

        protected virtual void appearing()
        {
            // The default appearance goes straight to REST.
            proposeNewAggresiveState(EnemyAggresiveStates.REST);
        }

        protected virtual void resting ()
        {
            // Checks run in priority order: victory (which proposes TRANSITION_TO_VICTORY),
            // attack, turning when the player is behind, jump, then holding still. Only when none
            // of these fires does the enemy start to CHASE.
            if(    checkVictoryConditions()
                || checkAttackConditions() )
            {
                return;
            }

            if(!isPlayerForward())
            {
                proposeNewAggresiveState(EnemyAggresiveStates.TURN);
                return;
            }

            if( checkJumpConditions() )
            {
                return;
            }

            // Returning with no proposal keeps the enemy in REST while the player is jumping
            // within 2 units ahead horizontally.
            if( _enemySensor.isPlayerJumping() && checkMinimumHorizontalApproachDistance() )
            {
                return;
            }

            proposeNewAggresiveState(EnemyAggresiveStates.CHASE);
        }

        protected virtual void chasing()
        {
            // Same priorities as resting, except that a jumping player close ahead sends the enemy
            // back to REST. When nothing fires, no proposal is made, so CHASE continues.
            if ( checkVictoryConditions() || checkAttackConditions() )
            {
                return;
            }

            if ( _enemySensor.isPlayerJumping() && checkMinimumHorizontalApproachDistance() )
            {
                proposeNewAggresiveState(EnemyAggresiveStates.REST);
                return;
            }

            if ( !isPlayerForward() )
            {
                proposeNewAggresiveState(EnemyAggresiveStates.TURN);
                return;
            }


            if ( checkJumpConditions() )
            {
                return;
            }
        }
            

        protected virtual bool checkVictoryConditions()
        {
            // A dead player ends any aggressive action; callers return on true, so nothing else is
            // proposed in the same step.
            if( !_enemyPerception.playerIsLive )
            {
                proposeNewAggresiveState(EnemyAggresiveStates.TRANSITION_TO_VICTORY);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Shared by the aggressive and passive TURN states: passive turns go back to PATROL,
        /// aggressive ones to REST unless the player has died.
        /// </summary>
        protected virtual void turningDirection ()
        {
            if( _currentAttitude == EnemyAttitude.PASSIVE )
            {
                proposeNewPassiveState(EnemyPassiveStates.PATROL);
            }
            else
            {
                if( checkVictoryConditions() )
                {
                    return;
                }

                proposeNewAggresiveState(EnemyAggresiveStates.REST);
            }
        }

        protected virtual void idleInVictory()
        {
            // Stays in VICTORY while the player is dead; once the player is alive again, the enemy
            // turns aggressive.
            if(!_enemyPerception.playerIsLive)
            {
                //--- Esperar el reset
                return;
            }

            proposeNewAttitude(EnemyAttitude.AGGRESIVE);
        }

        protected virtual void falling()
        {
            // Airborne states end only when perception reports the enemy as landed; until then
            // nothing is proposed.
            if(_enemyPerception.isLanded)
            {
                proposeNewAggresiveState(EnemyAggresiveStates.LANDING);
            }
        }

        protected virtual void landing()
        {
            // The next processing after LANDING proposes REST.
            proposeNewAggresiveState(EnemyAggresiveStates.REST);
        }

        protected virtual void attackingPlayer ()
        {
            if( checkVictoryConditions() )
            {
                return;
            }

            // Unless the player has died, the attack state is followed by REST.
            proposeNewAggresiveState(EnemyAggresiveStates.REST);
        }


        private void getHurt()
        {
            // After a hit, the enemy returns to REST.
            proposeNewAggresiveState(EnemyAggresiveStates.REST);
        }

        protected virtual void gotoTransitionToVictory()
        {
            // Same proposal as checkVictoryConditions makes, but without checking whether the
            // player is alive.
            proposeNewAggresiveState(EnemyAggresiveStates.TRANSITION_TO_VICTORY);
        }

        
        protected virtual void gotoVictory()
        { 
            // The attitude is switched first, then the passive state is set to VICTORY, which
            // idleInVictory handles.
            proposeNewAttitude(EnemyAttitude.PASSIVE);
            proposeNewPassiveState(EnemyPassiveStates.VICTORY);
        }
        #endregion
            #endregion

        #region MOVIMIENTOS PASSIVE STATES
        protected override void processPassiveStates()
        {
            // Passive states not listed are logged. TURN reuses turningDirection, whose passive
            // branch returns to PATROL.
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
                    Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada: </color>" + _currentPassiveState.ToString() );
                break;
            }
        }

        /*--------------------
        * Actions
        ----------------------*/
        #region ACTIONS
        protected virtual void idle()
        {
            // An idle enemy ignores a dead player and turns aggressive only when the player is in
            // front; a player behind leaves it idle.
            if(!_enemyPerception.playerIsLive)
            {
                return;
            }

            if( isPlayerForward() )
            {
                proposeNewAttitude(EnemyAttitude.AGGRESIVE);
                return;
            }
        }

        protected virtual void patrolling()
        {
            // Seeing the player ahead takes priority; otherwise TURN is proposed once perception
            // reports that the enemy cannot move forward.
            if(isPlayerForward() )
            {
                proposeNewAttitude(EnemyAttitude.AGGRESIVE);
                return;
            }

            if( !_enemyPerception.canMoveFront )
            {
                proposeNewPassiveState( EnemyPassiveStates.TURN )                ;
            }
        }
        #endregion

        /*----------------------------
        *            PROPOSE 
        -----------------------------*/
        protected void proposeNewPassiveState(EnemyPassiveStates newState)
        {
            // Forwards to the state machine, like the EnemyAI method of the same name.
            _enemyStatesMachine.changePassiveState(newState);
        }



        #endregion

    }
}

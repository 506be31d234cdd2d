/*
 * Base enemy brain: on each LateUpdate after initialization, it runs either the aggressive or the
 * passive state handler, chosen by the cached attitude. Subclasses turn what the enemy perceives
 * into proposals sent to the EnemyStatesMachine. The machine's changeEnemyDataEvent calls
 * statesChanged, which refreshes the cached attitude, states, direction and life, so the handlers
 * read only those cached values. A subclass must assign _enemySensor before initialize, because
 * initialize reads its perception. Every initialize needs a matching finalize to drop the event
 * subscription and stop coroutines and invokes.
 */
using UnityEngine;

namespace LorriFen.MeldaTor {
    public abstract class EnemyAI : MonoBehaviour {

        /// <summary>
        /// Distance in world units, 2. checkMinimumApproachDistance compares its square (4) with
        /// the squared offset, and checkMinimumHorizontalApproachDistance compares it with the
        /// horizontal gap alone.
        /// </summary>
        protected const float MINIMUN_APPROACH_DISTANCE = 2.0f;

        protected EnemyEntity _enemyEntity;
        protected EnemySensor _enemySensor;
        protected NormalEnemyData _enemyData;
        protected EnemyPerception _enemyPerception;
        protected EnemyStatesMachine _enemyStatesMachine;
       
        /// <summary>
        /// Copy of the enemy data's life, taken at initialize and refreshed by statesChanged.
        /// </summary>
        protected float _currentLive;

        /// <summary>
        /// Chooses which of the two state sets LateUpdate processes.
        /// </summary>
        protected EnemyAttitude       _currentAttitude;
        protected EnemyPassiveStates  _currentPassiveState;
        protected EnemyAggresiveStates  _currentAggresiveState;

        protected EnemyData.Directions _currentDirection;

        /// <summary>
        /// LateUpdate does nothing while this is false.
        /// </summary>
        protected bool _initialized;


        /*==================================================
        *               ABSTRACTS FUNCTIONS
        =================================================*/
        #region ABSTRACTS FUNCTIONS
        public abstract bool flagStatesActivation( );
        /// <summary>
        /// The ground implementation returns true only for NORMAL damage that leaves the enemy
        /// alive, and it applies the life loss itself.
        /// </summary>
        public abstract bool damageStateActivation( EnemySensor.DamageType damageType );
        
        protected abstract void processAggresiveStates();
        protected abstract void processPassiveStates();

        #endregion

        /*==========================================
        *               UTILS
        =========================================*/
        #region UTILS

        protected enum DistanceToPlayerState
        {
            FAR,
            NEAR
        }

        protected enum VerticalDistanceToPlayerState
        {
            FORWARD,
            FORWARD_ABOVE,
            FORWARD_BELOW,
            ABOVE,
            BELOW,
        }
        #endregion


        /**==========================================
        *               EVENTS FUNCTIONS
        =========================================*/
        #region EVENTS FUNCTIONS

        protected virtual void Awake ()
        {
        }

     
        /// <summary>
        /// _enemySensor must already be set here (GroundEnemyAI does it in Awake) because its
        /// perception is read below. Each call adds statesChanged to the event again, so it must be
        /// matched by finalize.
        /// </summary>
        public virtual void initialize( EnemyStatesMachine enemyStatesController, EnemyEntity enemyEntity)
        {
            Log.Dorrovex("<color=green>EnemyAI initialize()</color>");
           
            _enemyEntity        = enemyEntity;
            _enemyData          = _enemyEntity.enemyData;
            _enemyPerception    = _enemySensor.enemyPerception;

            _enemyStatesMachine = enemyStatesController;
            _enemyStatesMachine.changeEnemyDataEvent += statesChanged;

            _currentLive      = _enemyData.currentLive;
        }


        public virtual void finalize ()
        {
            // Removes the same handler added in initialize; StopAllCoroutines and CancelInvoke act
            // only on this component.
            _enemyStatesMachine.changeEnemyDataEvent -=statesChanged;
            StopAllCoroutines();
            CancelInvoke();
        }

        /// <summary>
        /// Event handler for the state machine: copies its attitude and both state values, plus
        /// direction and life from the enemy data, so the handlers work on this snapshot.
        /// </summary>
        private void statesChanged()
        {
            
            Log.Dorrovex("<color=green>GroundEnemyAI statesChanged()</color>");

            _currentAttitude        = _enemyStatesMachine.currentAttitude;
            _currentPassiveState    = _enemyStatesMachine.currentPassiveState;
            _currentAggresiveState  = _enemyStatesMachine.currentAggresiveState;
    
            _currentDirection   = _enemyData.directionX;
            _currentLive        = _enemyData.currentLive;
        }


        /// <summary>
        /// Runs after every Update of the frame; attitudes other than AGGRESIVE and PASSIVE are
        /// only logged.
        /// </summary>
        private void LateUpdate()
        {
            if(!_initialized)
                return;

            switch (_currentAttitude)
            {
                case EnemyAttitude.AGGRESIVE:
                    processAggresiveStates();
                break;

                case EnemyAttitude.PASSIVE:
                    processPassiveStates();
                break;

                default:
                    Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada: </color>" + _currentAttitude.ToString() );
                break;
            }
        }

        #endregion


        /*=============================================
        *               PROPOSE FUNCTIONS
        =============================================*/

        #region PROPOSE FUNCTIONS
        /*--------------------------------------------
        *               Attitude
        -------------------------------------------*/
        protected void proposeNewAttitude(EnemyAttitude newAttitude)
        {
            // Proposals only forward to the state machine; the cached _current fields stay
            // unchanged until statesChanged runs.
            _enemyStatesMachine.changeAttitude( newAttitude );
        }

        protected void proposeNewAggresiveState(EnemyAggresiveStates newState)
        {
            _enemyStatesMachine.changeAggresiveState( newState );
        }

        protected void proposeNewPassiveState(EnemyPassiveStates newState)
        {
            _enemyStatesMachine.changePassiveState(newState);
        }

        #endregion


        /*-------------------------------------------
        *           Perception
        ----------------------------------------------*/
        #region PERCEPTION

        
        protected virtual bool distanceToRangeAttack ()
        {
            // Default for subclasses that do not override it: logs and reports no range attack.
            Debug.Log("<color=red>Error, funcion virtual distanceToRangeAttack() no implementada</color>");
            return false;
        }

        /// <summary>
        /// Forward means the horizontal offset to the player has the sign of the facing: facing
        /// LEFT needs x &lt; 0 and facing RIGHT needs x &gt; 0. An x of exactly 0 is never forward.
        /// </summary>
        protected bool isPlayerForward()
        {
            if(_enemyData.directionX == EnemyData.Directions.LEFT && _enemyPerception.distanceToPlayer.x < 0)
            {
                return true;
            }

            if(_enemyData.directionX == EnemyData.Directions.RIGHT && _enemyPerception.distanceToPlayer.x > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sorts the offset by slope. If |x| &gt; 2|y|, or the player is near and ahead, the result
        /// is FORWARD. Otherwise, with y &gt; 0, it is FORWARD_ABOVE when 2|x| &gt; y and ABOVE
        /// when not, and y &lt;= 0 mirrors this with FORWARD_BELOW and BELOW. Example: x=3, y=4
        /// gives 3 &gt; 8 false, then 6 &gt; 4, so FORWARD_ABOVE; x=1, y=5 gives 2 &gt; 5 false, so
        /// ABOVE.
        /// </summary>
        protected VerticalDistanceToPlayerState verticalDistanceToPlayerState()
        {
            if(Mathf.Abs(_enemyPerception.distanceToPlayer.x) > 2.0f * Mathf.Abs(_enemyPerception.distanceToPlayer.y) || checkMinimumApproachDistance() )
            {
                return VerticalDistanceToPlayerState.FORWARD;
            }
            else if( _enemyPerception.distanceToPlayer.y > 0 )
            {
                if ( 2.0f * Mathf.Abs(_enemyPerception.distanceToPlayer.x) > _enemyPerception.distanceToPlayer.y )
                {
                    return VerticalDistanceToPlayerState.FORWARD_ABOVE;
                }
                else
                {
                    return VerticalDistanceToPlayerState.ABOVE;
                }
                 
            }
            else
            {
                // A zero offset ends up here and gives BELOW, since -0 < 0 is false.
                if ( -2.0f * Mathf.Abs(_enemyPerception.distanceToPlayer.x) < _enemyPerception.distanceToPlayer.y )
                {
                    return VerticalDistanceToPlayerState.FORWARD_BELOW;
                }
                else
                {
                    return VerticalDistanceToPlayerState.BELOW;
                }
            }
        }


        protected bool checkMinimumApproachDistance()
        {
            // Squared length of the whole offset, z included, so no square root is needed; the
            // limit is squared to match.
            float sqrMagnitude = Vector3.SqrMagnitude(_enemyPerception.distanceToPlayer);
            
            // Example: offset (1.5, 1, 0) gives 3.25 < 4, so the result is true when the player is
            // also forward.
            if( isPlayerForward() && sqrMagnitude < MINIMUN_APPROACH_DISTANCE * MINIMUN_APPROACH_DISTANCE )
            {
                return true;
            }

            return false;
        }

        protected bool checkMinimumHorizontalApproachDistance()
        {
            // Horizontal-only variant: a player 1.5 units ahead counts as near however high above
            // the enemy it is.
            if (isPlayerForward() && Mathf.Abs(_enemyPerception.distanceToPlayer.x) < MINIMUN_APPROACH_DISTANCE)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}

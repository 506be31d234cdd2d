/*
 * Base class for enemy movement: subclasses supply the movement coroutine, and this class starts
 * or stops it and holds the speed state it reads. patrol and chase set a speed cap and start the
 * coroutine if it is not running. stand, turn, attackMovement and stopMovements stop it, and
 * updateSpeed ramps _currentSpeed up to the cap. Awake saves the rigidbody's gravity scale so
 * finalize can restore it, and initialize must run before any movement because it loads speed and
 * acceleration from the enemy data.
 */
using UnityEngine;
using System.Collections;

namespace LorriFen.MeldaTor {

    public abstract class EnemyMovementController : MonoBehaviour {
       

        protected EnemyEntity _enemyEntity;

        protected NormalEnemyData _enemyData;
   
        private EnemyStatesMachine _statesController;

        protected Rigidbody2D _rigidBody2D;
        private float _maxDisplacementSpeed;
        private float _maxWalkSpeed;
        private float _acceleration;
        protected float _initialGravityScale;
        
        private float _currentMaxSpeed;
        protected float _currentSpeed; 

        /// <summary>
        /// Set by the subclass coroutine when it starts and cleared by stopMovementCoroutine.
        /// patrol and chase check it, so repeated calls do not start a second coroutine.
        /// </summary>
        protected bool _movementCoroutineActivated;

        
        protected abstract IEnumerator movementCoroutine ();

        protected virtual void Awake()
        {
            Log.Dorrovex("<color=green>GroundEnemyMovementController Awake()</color>");
            
            _enemyEntity  = GetComponent<EnemyEntity>();
            _rigidBody2D  = GetComponent<Rigidbody2D>();
            _initialGravityScale = _rigidBody2D.gravityScale;
        }


        public virtual void initialize( NormalEnemyData enemyData )
        {
            Log.Dorrovex("<color=green>GroundEnemyMovementController initialize()</color>");

            _enemyData = enemyData;

            // The walk and chase caps both come from displacementSpeed, so patrol and chase reach
            // the same top speed.
            _maxDisplacementSpeed    = _enemyData.displacementSpeed;
            _maxWalkSpeed       = _enemyData.displacementSpeed;
            _acceleration       = _enemyData.displacementAcceleration;
        }


        public virtual void finalize()
        { 
            _rigidBody2D.gravityScale = _initialGravityScale;
            _rigidBody2D.velocity = Vector2.zero;
        }
        


        /*===================================================
        *              Standing
        ===================================================*/
        #region Standing
        public virtual void stand()
        {
            _currentSpeed    = 0.0f; 
            stopMovementCoroutine();
        }

        public virtual void turn()
        {
            _currentSpeed = 0.0f;
            stopMovementCoroutine();
            // Speed is reset to zero before the flip, so after a turn the enemy accelerates again
            // from rest.
            _enemyEntity.changeDirectionX();
        }
        #endregion
        /*=====================================================
        *                   PATROL 
        ======================================================*/ 
        #region Patrol

        public virtual void patrol()
        {
            // If the coroutine is already running, only the cap changes; the speed keeps ramping,
            // or is clamped to the new cap on the next update.
            _currentMaxSpeed = _maxWalkSpeed;

            if(!_movementCoroutineActivated)
            {
                startMovementCoroutine();
            }
        }
        #endregion
        /*===============================================
        *               CHASING
        ===============================================*/
        #region Chasing
        public virtual void chase()
        {
            _currentMaxSpeed = _maxDisplacementSpeed;
             
            if(!_movementCoroutineActivated)
            {
                startMovementCoroutine();
            }
        }
        #endregion


        /*==========================================
        *               DAMAGES
        ==========================================*/
        #region Damages
        public virtual void getHurt()
        {
            // Only the speed is zeroed; a running movement coroutine keeps going and accelerates
            // again from 0.
            _currentSpeed = 0.0f;
        }
        #endregion

        /*==========================================================
        *
        * Attacks
        * 
        ==========================================================*/
        public virtual void attackMovement( int attackIndex )
        {
            // Every attack index stops movement the same way unless a subclass overrides this.
            stopMovements();
        }

        /*====================================================
        *                     UTIL FUNCTIONS
        ====================================================*/
        public void stopMovements()
        {
            stopMovementCoroutine();
            setVelocityToZero();
        }

        protected void stopMovementCoroutine()
        {
            // Stopping by name only reaches coroutines started with the same string, which
            // startMovementCoroutine uses. Renaming movementCoroutine breaks both calls.
            StopCoroutine("movementCoroutine");
            _movementCoroutineActivated = false;
        }

        protected void startMovementCoroutine()
        {
            StartCoroutine("movementCoroutine"); 
        }


        protected void updateSpeed()
        {
            // Linear ramp clamped at the cap: with acceleration 4 and a 0.02 s frame, speed grows
            // 0.08 per frame and reaches a cap of 2 after 25 frames. A cap lowered below the
            // current speed takes effect on the next call.
            _currentSpeed += _acceleration * Time.deltaTime;
            
            if(_currentSpeed > _currentMaxSpeed)
            {
                _currentSpeed = _currentMaxSpeed;
            }
        }

        /// <summary>
        /// Clears the rigidbody's linear and angular velocity; _currentSpeed, which drives the
        /// Translate-based movement, is not touched.
        /// </summary>
        public void setVelocityToZero()
        {
            Log.Dorrovex("<color=black>setInpulseToZero()</color>");
            _rigidBody2D.velocity = Vector2.zero;
            _rigidBody2D.angularVelocity = 0.0f;
        }


        /// <summary>
        /// Default for enemies that do not jump: only logs.
        /// </summary>
        public virtual void jumpUp(float distance)
        {
            Log.Dorrovex("<color=red>Error en EnemyMovementController, la funcion virtual jumpUp() no implementada</color>");
        }

        public virtual void jumpDown()
        {
            Log.Dorrovex("<color=red>Error en EnemyMovementController, la funcion virtual jumpDown() no implementada</color>");
        }

        public virtual void jumpFront()
        {
            Log.Dorrovex("<color=red>Error en EnemyMovementController, la funcion virtual jumpFront() no implementada</color>");
        }
    }
}

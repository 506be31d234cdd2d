/*
 * Flying movement. initialize turns gravity off so the body hovers, and the movement coroutine
 * moves the enemy horizontally each frame at a speed that ramps toward the current cap. finalize
 * restores the gravity scale saved in Awake.
 */
using UnityEngine;
using System.Collections;

namespace LorriFen.MeldaTor {
    public class AirEnemyMovementController : EnemyMovementController {

        protected override void Awake()
        {
            Log.Dorrovex("<color=green>AirEnemyMovementController Awake()</color>");
            base.Awake();
        }

        public override void initialize( NormalEnemyData enemyData )
        {
            Log.Dorrovex("<color=green>GroundEnemyMovementController initialize()</color>");
            base.initialize(enemyData);

            // Zero gravity keeps the body from falling while it moves only along x.
            _rigidBody2D.gravityScale = 0f;
        }

        public override void finalize()
        {   
            StopAllCoroutines();
            _rigidBody2D.gravityScale = _initialGravityScale;
            _rigidBody2D.velocity = Vector2.zero;
        }

        #region Corutinas
        /*===========================================
        *             MOVEMENT COROUTINE
        ============================================*/
        protected override IEnumerator movementCoroutine()
        {   
            _movementCoroutineActivated = true;

            WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
            
            while (true)
            {
                updateSpeed();

                // The direction cast to int multiplies speed times frame time. Movement uses
                // Translate, not rigidbody velocity, and never changes y.
                transform.Translate((int)_enemyData.directionX * _currentSpeed  * Time.deltaTime,  0, 0);
                yield return waitForEndOfFrame;
            }
        }
        #endregion
    }

}

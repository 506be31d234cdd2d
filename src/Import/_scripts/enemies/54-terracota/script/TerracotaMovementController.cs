/*
 * Ground movement plus an attack jump that sets the body's velocity outright; finalize also stops
 * every coroutine running on this component.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class TerracotaMovementController : GroundEnemyMovementController
    {
    	
    		
    	public TerracotaMovementController()
    	{
    		
    	}


        //--------------------------------
        //  Life cycle methods
        //--------------------------------

        protected override void Awake()
        {
            Log.Dorrovex("<color=green>TerracotaMovementController Awake()</color>");
            base.Awake();

        }

        public override void initialize(NormalEnemyData enemyData)
        {
            
            Log.Dorrovex("<color=green>GroundEnemyMovementController initialize()</color>");
            base.initialize(enemyData);
        }

        public override void finalize()
        {
            base.finalize();
            base.StopAllCoroutines();
        }
        
        public void attackJumpMovement()
        {
            // Replaces the current velocity: 15 horizontally, scaled by directionX's integer
            // value, and 10 upward. A value of -1 gives (-15, 10).
            _rigidBody2D.velocity = new Vector2((int)_enemyData.directionX * 15f , 10f);
        }
        
    }
}

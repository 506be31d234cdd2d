/*
 * Chooses attacks and jumps for a ground enemy with a ranged shot and a melee run. Attack checks
 * run in order and the first match wins: dummy wait; a far-trigger shot at an approaching player
 * when no platform is below; the melee run when attack2Trigger is set; then a shot when the player
 * is in range, ahead, on the same level and no platform is below. Jump checks apply only while
 * landed and go up, down, then front.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class XiaoAI : GroundEnemyAI
    {  
    	public XiaoAI()
    	{
    		
    	}	
    		
        //****************************************************
        //  Override methods
        //****************************************************

        //--------------------------------
        //  Life cycle methods
        //--------------------------------

        protected override void Awake()
        {   
            base.Awake();
            Log.Dorrovex("<color=green>MeldaTorAI Awake()</color>");
            //Asignacion de componentes
            _enemyEntity = gameObject.GetComponent<XiaoEntity>();
            
            //Ocultando esta referencia del componente del editor, para eviar ediciones
            hideFlags = HideFlags.NotEditable;
        }
        
            
        public override void initialize(EnemyStatesMachine enemyStatesController, EnemyEntity enemyEntity)
        {
            base.initialize(enemyStatesController, enemyEntity); 
            Log.Dorrovex("<color=green>MeldaTorAI initialize()</color>");

            // Raised only after base initialization returns; finalize clears it.
            _initialized = true;
        }
        
        public override void finalize()
        {
            base.finalize();
            _initialized = false;
        }
        
        //--------------------------------
        //  EnemyAI methods
        //--------------------------------

        protected override bool checkAttackConditions()
        {
            if (_enemyData.isDummy)
            {
                proposeNewAggresiveState(EnemyAggresiveStates.DUMMY_WAIT);            
                return true;
            }  
            
            // The far shot is tested before the melee run, so an approaching player in the far
            // trigger draws a shot even while attack2Trigger is set.
            if (_enemySensor.isPlayerApproaching() && _enemyPerception.farAttack1Trigger && !_enemySensor.isTherePlatformBelow())
            { 
                proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_1);            
                return true;
            }
            
            if (_enemyPerception.attack2Trigger)
            { 
                proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_2);
                return true;
            }
            
            // Besides range and facing, the player must be in the FORWARD vertical state, so a
            // player above or below is not shot from here.
            if (distanceToRangeAttack() && isPlayerForward() && !_enemySensor.isTherePlatformBelow() && verticalDistanceToPlayerState() == VerticalDistanceToPlayerState.FORWARD)
            {   
                proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_1);            
                return true;
            }
            
            return false;
        }

        protected override bool checkJumpConditions()
        {
            if (!_enemyPerception.isLanded)
            {
                return false;
            }
            
            VerticalDistanceToPlayerState verticalDistance = verticalDistanceToPlayerState();
            //Arriba
            if (!_enemySensor.isPlayerJumping() && _enemyPerception.distanceToPlayer.y > _enemyData.attack2Info.attackRange && verticalDistance == VerticalDistanceToPlayerState.ABOVE && _enemySensor.isTherePlatformAbove())
            {
                // Needs the player not jumping and above, a platform above, and a vertical offset
                // larger than attack2Info's range. With 11, a player 8 units higher causes no
                // jump; one 12 higher can.
                proposeNewAggresiveState(EnemyAggresiveStates.JUMP_UP);
                return true;
            }
            //Abajo
            if (!_enemySensor.isPlayerJumping() && (verticalDistance == VerticalDistanceToPlayerState.BELOW || verticalDistance == VerticalDistanceToPlayerState.FORWARD_BELOW) && _enemySensor.isTherePlatformBelow())
            {
                // BELOW and FORWARD_BELOW both lead down when a platform exists below.
                proposeNewAggresiveState(EnemyAggresiveStates.JUMP_DOWN);
                return true;
            }
            
            //Cerca de pared
            if (!_enemyPerception.canMoveFront && isPlayerForward())
            {
                // Checked last: the front is blocked with the player in front.
                proposeNewAggresiveState(EnemyAggresiveStates.JUMP_FRONT);
                return true;
            }
                    
            return false;
        }

        protected override bool distanceToRangeAttack()
        {
            // Straight-line distance against attack1Info's range: with 13, an offset of (12, 5)
            // has magnitude 13 and passes.
            return _enemyPerception.distanceToPlayer.magnitude <= _enemyData.attack1Info.attackRange;
        }
        
        //****************************************************
        //  Debug methods
        //****************************************************

        private void OnDrawGizmos()
        {
            if (_currentAggresiveState == EnemyAggresiveStates.ATTACK_1)
            {
                // Editor aid that draws the attack 1 radius while attack 1 is current.
                Gizmos.DrawWireSphere(transform.position, _enemyData.attack1Info.attackRange);
            }
        }	
    }
}

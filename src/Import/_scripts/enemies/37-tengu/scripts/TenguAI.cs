/*
 * Decides a flying enemy's attack in the aggressive loop. A dummy proposes DUMMY_WAIT; otherwise
 * attack 1 is proposed while the perception's attack1Trigger is set, and false means no attack
 * state was proposed. Awake binds the sibling TenguEntity and locks this component in the
 * inspector, and initialize marks the AI ready after the base setup.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class TenguAI : AirEnemyAI
    {
    	
    	public TenguAI()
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
            _enemyEntity = gameObject.GetComponent<TenguEntity>();
            
            //Ocultando esta referencia del componente del editor, para eviar ediciones
            hideFlags = HideFlags.NotEditable;
        }    
        
        public override void initialize(EnemyStatesMachine enemyStatesController, EnemyEntity enemyEntity)
        {
            base.initialize(enemyStatesController, enemyEntity); 
            Log.Dorrovex("<color=green>MeldaTorAI initialize()</color>");

            // Raised only after base.initialize has returned, so the AI counts as ready only once
            // the shared setup is done.
            _initialized = true;
        }
        
        public override void finalize()
        {
            base.finalize();        
        }
        
        //--------------------------------
        //  EnemyAI methods
        //--------------------------------
          
        protected override bool verifyAttackConditions()
        {
            // The dummy check comes first, so a dummy never proposes an attack even while
            // attack1Trigger is active.
            if (_enemyData.isDummy)
            {
                proposeNewAggresiveState(EnemyAggresiveStates.DUMMY_WAIT);            
                return true;
            }  
            
            // attack1Trigger comes from the perception, which the attack trigger colliders update
            // through their enter and exit events.
            if (_enemyPerception.attack1Trigger)
            {   
                proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_1);            
                return true;
            }
            
            return false;
        }
    }
}

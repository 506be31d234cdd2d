using UnityEngine;

using System;

namespace LorriFen.MeldaTor
{
    public class TerracotaEntity : EnemyEntity
    { 
    	public TerracotaEntity()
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
            Log.Dorrovex("<color=green>MeldaTorEntity Awake()</color>");
            _enemyAI = GetComponent<TerracotaAI>();
            _enemySensor = GetComponent<GroundEnemySensor>();
            _movementController = GetComponent<TerracotaMovementController>();
            _animationController = GetComponent<TerracotaAnimationController>();
            _rangeAttackController = null;
            setupEnemyData();
            _statesController = new GroundEnemyStatesMachine(this, _enemySensor, _animationController, _movementController, _soundController, null);        
        }

        //--------------------------------
        //  Setup methods
        //--------------------------------

        protected override void setupEnemyData()
        {
            string name = "terracota";
            float health = 1000;
            float scale = 5f;
            float velocity = 20f;
            float distView = 15f;
            float velocityAttack = 20f;
            
            EnemyData.AttackInfo[] attacks = new EnemyData.AttackInfo[1];
            
            int attackIndex = 0;
            EnemyData.AttackType attackType = EnemyData.AttackType.PERSISTENT;
            float attackPower = 10f;
            uint attackStartFrame = 13;
            uint attackEndFrame = 58;
            Func<bool> trigger = _enemySensor.isAttack1TriggerActive;
            float attackRange = 101f;
            float invincibleTime = 1f;
            attacks[attackIndex] = new EnemyData.AttackInfo(attackIndex, attackType, attackPower, attackStartFrame, attackEndFrame, trigger, attackRange, invincibleTime);
           
            _enemyData = new NormalEnemyData(
                -1,
                EnemyType.TERRACOTA,
                name,
                health,
                scale,
                velocity,
                EnemyData.Directions.LEFT,
                distView,
                velocityAttack,
                attacks,
                EnemyAttitude.AGGRESIVE,
                EnemyPassiveStates.NONE,
                EnemyAggresiveStates.APPEAR,
                false);
        }
    }
}

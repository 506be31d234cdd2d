/*
 * Assembles the Terracota ground enemy with its own movement and animation controllers and no
 * range attack controller, passing null for it to the ground state machine. Its one attack is
 * persistent: contact is polled from the sensor's attack 1 trigger while the attack animation
 * runs.
 */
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
            // No ranged attack, and this class does not initialize a range controller later.
            _rangeAttackController = null;
            // Runs after the sensor lookup because the attack trigger binds isAttack1TriggerActive
            // on it.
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
            float displacementSpeed = 5f;
            float displacementAcceleration = 20f;
            float distanceToAggression = 15f;
            float checkPlatformDistance = 20f;
            
            EnemyData.AttackInfo[] attacks = new EnemyData.AttackInfo[1];
            
            int attackIndex = 0;
            // Persistent attack with range 10 and power 101, resting 1 second.
            // TerracotaAnimationController jumps at frame 13 and ends the damage window at frame
            // 58.
            EnemyData.AttackType attackType = EnemyData.AttackType.PERSISTENT;
            float attackRange = 10f;
            uint attackStartFrame = 13;
            uint attackEndFrame = 58;
            Func<bool> trigger = _enemySensor.isAttack1TriggerActive;
            float attackPower = 101f;
            float attackRestTime = 1f;
            attacks[attackIndex] = new EnemyData.AttackInfo(attackIndex, attackType, attackRange, attackStartFrame, attackEndFrame, trigger, attackPower, attackRestTime);
           
            // Health 1000, speed 5, and APPEAR as the first aggressive state.
            _enemyData = new NormalEnemyData(
                -1,
                EnemyType.TERRACOTA,
                name,
                health,
                displacementSpeed,
                displacementAcceleration,
                EnemyData.Directions.LEFT,
                distanceToAggression,
                checkPlatformDistance,
                attacks,
                EnemyAttitude.AGGRESIVE,
                EnemyPassiveStates.NONE,
                EnemyAggresiveStates.APPEAR,
                false);
        }
    }
}

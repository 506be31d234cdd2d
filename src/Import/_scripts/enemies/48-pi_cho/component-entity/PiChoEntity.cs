/*
 * Assembles a ground enemy with two attacks: a ranged ballistic shot and a melee run whose hit is
 * decided by the sensor. Awake fetches the sensor before calling setupEnemyData, because the melee
 * attack's trigger delegate is bound to that sensor. It then builds the ground state machine with
 * the ballistic range controller. startBehaviour passes the enemy data, perception and projectile
 * description to that controller.
 */
using System;

using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class PiChoEntity : EnemyEntity
    {    
        
        /// <summary>
        /// Projectile description for attack 0, created in setupEnemyData and handed on in
        /// startBehaviour.
        /// </summary>
        private EnemyBallisticProjectileInfo _projectileInfo;

        public PiChoEntity()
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
            Log.Dorrovex("<color=green>PiChoEntity Awake()</color>");
            _enemyAI = GetComponent<PiChoAI>();
            _enemySensor = GetComponent<GroundEnemySensor>();
            _movementController = GetComponent<GroundEnemyMovementController>();
            _animationController = GetComponent<GroundEnemyAnimationController>();
            _rangeAttackController = GetComponent<BallisticRangeAttackController>();
            // Must follow the GetComponent calls; binding isAttack2TriggerActive on a missing
            // sensor would fail.
            setupEnemyData();
            _statesController = new GroundEnemyStatesMachine(this, _enemySensor, _animationController, _movementController, _soundController, _rangeAttackController);
        }

        //--------------------------------
        //  Setup methods
        //--------------------------------

        protected override void setupEnemyData()
        {
            string name = "picho";
            float health = 300;
            float displacementSpeed = 5f;
            float displacementAcceleration = 20f;            
            float distanceToAggression = 15f;
            float checkPlatformDistance = 13f;

            // Two slots: index 0 is the ranged shot and index 1 the melee run; the same locals are
            // reused for both.
            EnemyData.AttackInfo[] attacks = new EnemyData.AttackInfo[2];

            //attack normal
            int attackIndex = 0;
            // Ranged shot reaching 13, firing from frame 41, resting 3 seconds; power is 0 because
            // the projectile deals the damage.
            EnemyData.AttackType attackType = EnemyData.AttackType.RANGE;
            float attackRange = 13f;
            uint attackStartFrame = 41;
            uint attackEndFrame = 0;
            Func<bool> trigger = null;
            float attackPower = 0f;
            float attackRestTime = 3f;
            attacks[attackIndex] = new EnemyData.AttackInfo(attackIndex, attackType, attackRange, attackStartFrame, attackEndFrame, trigger, attackPower, attackRestTime);
            
            //ballistic attack
            Vector2 initialVelocity = new Vector2(20f, 5f);
            float projectileDamage = 101f;
            bool canCrossPlatforms = true;
            bool canCrossFloor = true;
            // Created while attackIndex is still 0, so the shot is tied to the ranged attack;
            // moving this below the reassignment would tie it to the melee slot. The shot launches
            // at (20, 5), deals 101 and passes through platforms and floor.
            _projectileInfo = new EnemyBallisticProjectileInfo(name, attackIndex, initialVelocity, projectileDamage, canCrossPlatforms, canCrossFloor, 2f);

            //attack run
            attackIndex = 1;
            // Melee run from frame 20 with range 0. attackEndFrame is not reassigned and stays 0
            // from the first attack; contact comes from isAttack2TriggerActive, dealing 101 with a
            // 1.5 second rest.
            attackType = EnemyData.AttackType.MELEE;
            attackRange = 0f;
            attackStartFrame = 20;
            
            trigger = _enemySensor.isAttack2TriggerActive;
            attackPower = 101f;
            attackRestTime = 1.5f;
            attacks[attackIndex] = new EnemyData.AttackInfo(attackIndex, attackType, attackRange, attackStartFrame, attackEndFrame, trigger, attackPower, attackRestTime);
            
            // Health 300, speed 5, and APPEAR as the first aggressive state.
            _enemyData = new NormalEnemyData(
                -1,
                EnemyType.PI_CHO,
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

        public override void startBehaviour(int enemyId, EnemyData.Directions initialDirection, bool isDummy, GameObject player)
        {
            base.startBehaviour(enemyId, initialDirection, isDummy, player);
            Log.Dorrovex("<color=green>XiaoEntity startBehaviour()</color>");
            _rangeAttackController.initialize(_enemyData, _enemySensor.enemyPerception, _projectileInfo);
        }
    }
}

/*
 * Assembles a ground enemy with a straight-line ranged shot and a melee run. Awake fetches the
 * sensor before setupEnemyData, because the run attack binds the sensor's isAttack2TriggerActive.
 * It creates the ground state machine with null for the range controller. The lineal range
 * controller fetched here is initialized separately in startBehaviour with the data, perception
 * and projectile info.
 */
using UnityEngine;

using System;

namespace LorriFen.MeldaTor
{
    public class XiaoEntity : EnemyEntity
    { 
        /// <summary>
        /// Straight-line projectile for attack 0, kept from setupEnemyData until startBehaviour.
        /// </summary>
        EnemyLinealProjectileInfo _projectileInfo;

        public XiaoEntity()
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
            _enemyAI = GetComponent<XiaoAI>();
            _enemySensor = GetComponent<GroundEnemySensor>();
            _movementController = GetComponent<GroundEnemyMovementController>();
            _animationController = GetComponent<GroundEnemyAnimationController>();
            _rangeAttackController = GetComponent<LinealRangeAttackController>();
            setupEnemyData();
            _statesController = new GroundEnemyStatesMachine(this, _enemySensor, _animationController, _movementController, _soundController, null);
        }

        //--------------------------------
        //  Setup methods
        //--------------------------------

        protected override void setupEnemyData()
        {
            string name = "xiao";
            float health = 1000;
            float displacementSpeed = 15f;
            float displacementAcceleration = 20f;
            float distanceToAggression = 15f;
            float checkPlatformDistance = 13f;

            EnemyData.AttackInfo[] attacks = new EnemyData.AttackInfo[2];

            //attack normal
            int attackIndex = 0;
            // Ranged shot with reach 13, firing at frame 33 and resting 2 seconds. It has no end
            // frame or trigger, and power is 0 because the projectile deals 101.
            EnemyData.AttackType attackType = EnemyData.AttackType.RANGE;
            float attackRange = 13f;
            uint attackStartFrame = 33;
            float attackPower = 0f;
            float attackRestTime = 2f;

            attacks[attackIndex] = new EnemyData.AttackInfo(attackIndex, attackType, attackRange, attackStartFrame, 0, null, attackPower, attackRestTime);
            
            //Linear attack
            Vector2 initialVelocity = new Vector2(17f, 0f);
            float projectileDamage = 101f;
            bool canCrossPlatforms = true;
            bool canCrossFloor = true;
            // Created while attackIndex is 0, tying it to the shot. Velocity (17, 0) keeps it
            // horizontal, and it passes through platforms and floor.
            _projectileInfo = new EnemyLinealProjectileInfo(name, attackIndex, initialVelocity, projectileDamage, canCrossPlatforms, canCrossFloor, 1f);
            
            //attack run
            attackIndex = 1;
            // Melee run with range 11 from frame 26; contact comes from isAttack2TriggerActive,
            // with power 101 and a 1.5 second rest.
            attackType = EnemyData.AttackType.MELEE;
            attackRange = 11f;
            attackStartFrame = 26;
            Func<bool> trigger = _enemySensor.isAttack2TriggerActive;
            attackPower = 101f;
            attackRestTime = 1.5f;
            attacks[attackIndex] = new EnemyData.AttackInfo(attackIndex, attackType, attackRange, attackStartFrame, 0, trigger, attackPower, attackRestTime);
            
            // Health 1000, speed 15, and APPEAR as the first aggressive state.
            _enemyData = new NormalEnemyData(
                -1, 
                EnemyType.XIAO,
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
            base.startBehaviour(enemyId,initialDirection, isDummy, player);
            Log.Dorrovex("<color=green>XiaoEntity startBehaviour()</color>");
            // Uses _projectileInfo, so Awake must have built the data before this runs.
            _rangeAttackController.initialize(_enemyData, _enemySensor.enemyPerception, _projectileInfo);
        }
    }
}

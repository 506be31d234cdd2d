using UnityEngine;

using System;

namespace LorriFen.MeldaTor
{
    public class XiaoEntity : EnemyEntity
    { 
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
            float scale = 15f;
            float velocity = 20f;
            float distView = 15f;
            float velocityAttackRun = 13f;

            EnemyData.AttackInfo[] attacks = new EnemyData.AttackInfo[2];

            //attack normal
            int attackIndex = 0;
            EnemyData.AttackType attackType = EnemyData.AttackType.RANGE;
            float attackPower = 13f;
            uint attackStartFrame = 33;
            float attackRange = 0f;
            float invincibleTime = 2f;

            attacks[attackIndex] = new EnemyData.AttackInfo(attackIndex, attackType, attackPower, attackStartFrame, 0, null, attackRange, invincibleTime);
            
            //Linear attack
            Vector2 startingPosition = new Vector2(17f, 0f);
            float bulletForce = 101f;
            bool movingEnduring = true;
            bool movingStoppable = true;
            _projectileInfo = new EnemyLinealProjectileInfo(name, attackIndex, startingPosition, bulletForce, movingEnduring, movingStoppable, 1f);
            
            //attack run
            attackIndex = 1;
            attackType = EnemyData.AttackType.MELEE;
            attackPower = 11f;
            attackStartFrame = 26;
            Func<bool> trigger = _enemySensor.isAttack2TriggerActive;
            attackRange = 101f;
            invincibleTime = 1.5f;
            attacks[attackIndex] = new EnemyData.AttackInfo(attackIndex, attackType, attackPower, attackStartFrame, 0, trigger, attackRange, invincibleTime);
            
            _enemyData = new NormalEnemyData(
                -1, 
                EnemyType.XIAO,
                name,
                health,
                scale,
                velocity,
                EnemyData.Directions.LEFT,
                distView, 
                velocityAttackRun,            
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
            _rangeAttackController.initialize(_enemyData, _enemySensor.enemyPerception, _projectileInfo);
        }
    }
}

using System;

using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class PiChoEntity : EnemyEntity
    {    
        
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
            float scale = 2f;
            float velocity = 5f;
            float distView = 20f;            
            float velocityAttack = 15f;
            float velocityAttackRun = 13f;

            EnemyData.AttackInfo[] attacks = new EnemyData.AttackInfo[2];

            //attack normal
            int attackIndex = 0;
            EnemyData.AttackType attackType = EnemyData.AttackType.RANGE;
            float attackPower = 13f;
            uint attackStartFrame = 41;
            uint attackEndFrame = 0;
            Func<bool> trigger = null;
            float attackRange = 0f;
            float invincibleTime = 3f;
            attacks[attackIndex] = new EnemyData.AttackInfo(attackIndex, attackType, attackPower, attackStartFrame, attackEndFrame, trigger, attackRange, invincibleTime);
            
            //ballistic attack
            Vector2 startingPosition = new Vector2(20f, 5f);
            float bulletForce = 101f;
            bool movingEnduring = true;
            bool movingStoppable = true;
            _projectileInfo = new EnemyBallisticProjectileInfo(name, attackIndex, startingPosition, bulletForce, movingEnduring, movingStoppable, 2f);

            //attack run
            attackIndex = 1;
            attackType = EnemyData.AttackType.MELEE;
            attackPower = 0f;
            attackStartFrame = 20;
            
            trigger = _enemySensor.isAttack2TriggerActive;
            attackRange = 101f;
            invincibleTime = 1.5f;
            attacks[attackIndex] = new EnemyData.AttackInfo(attackIndex, attackType, attackPower, attackStartFrame, attackEndFrame, trigger, attackRange, invincibleTime);
            
            _enemyData = new NormalEnemyData(
                -1,
                EnemyType.PI_CHO,
                name,
                health,
                velocity,
                distView,
                EnemyData.Directions.LEFT,
                velocityAttack,
                velocityAttackRun,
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

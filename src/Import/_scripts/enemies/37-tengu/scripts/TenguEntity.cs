using System;

using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class TenguEntity : EnemyEntity
    {    
        private EnemyBeamProjectileInfo _projectileInfo;

        public TenguEntity()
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
            _enemyAI = GetComponent<TenguAI>();
            _enemySensor = GetComponent<AirEnemySensor>();
            _movementController = GetComponent<AirEnemyMovementController>();
            _animationController = GetComponent<AirEnemyAnimationController>();
            _rangeAttackController = GetComponent<BeamRangeAttackController>();
            setupEnemyData();
            _statesController = new AirEnemyStatesMachine(this, _enemySensor, _animationController, _movementController, _soundController, _rangeAttackController);
        }

        //--------------------------------
        //  Setup methods
        //--------------------------------

        protected override void setupEnemyData()
        {
            string name = "tengu";
            float health = 400;
            float scale = 2f;
            float velocity = 10f;
            float distView = 20f;            
            float velocityAttack = 30f;
            float velocityAttackRun = 20f;

            EnemyData.AttackInfo[] attacks = new EnemyData.AttackInfo[1];

            //attack normal
            int attackIndex = 0;
            EnemyData.AttackType attackType = EnemyData.AttackType.RANGE;
            float attackPower = 15f;
            uint attackStartFrame = 30;
            uint attackEndFrame = 0;
            Func<bool> trigger = null;
            float attackRange = 0f;
            float invincibleTime = 2f;
            attacks[attackIndex] = new EnemyData.AttackInfo(attackIndex, attackType, attackPower, attackStartFrame, attackEndFrame, trigger, attackRange, invincibleTime);
            
            _enemyData = new NormalEnemyData(
                -1,
                EnemyType.TENGU,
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
                EnemyAggresiveStates.REST,
                false);


            //beam attack
            uint initialSize = 3;
            uint maxSize = 15;
            float bulletForce = 101f;
            bool movingEnduring = false;
            bool movingStoppable = false;
            float inRythmTimeScale = 22.22f;
            _projectileInfo = new EnemyBeamProjectileInfo(name, attackIndex, EnemyBeamProjectileInfo.BeamDirection.VERTICAL, initialSize, maxSize, bulletForce, movingEnduring, movingStoppable, inRythmTimeScale);

        }

        public override void startBehaviour(int enemyId, EnemyData.Directions initialDirection, bool isDummy, GameObject player)
        {
            base.startBehaviour(enemyId, initialDirection, isDummy, player);
            Log.Dorrovex("<color=green>MeldaTorEntity startBehaviour()</color>");
            _rangeAttackController.initialize(_enemyData, _enemySensor.enemyPerception, _projectileInfo);
        }
    }
}

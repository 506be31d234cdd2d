/*
 * Assembles a flying enemy that fires a vertical beam. Awake gathers the air sensor, movement,
 * animation and beam attack components, builds the enemy data, and then creates the air state
 * machine from those parts. startBehaviour later hands the data, the sensor's perception and the
 * beam description to the range attack controller, so Awake must have run first.
 */
using System;

using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class TenguEntity : EnemyEntity
    {    
        /// <summary>
        /// Beam settings built in setupEnemyData and held until startBehaviour passes them to the
        /// range attack controller.
        /// </summary>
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
            // The data is built after the components are fetched and before the state machine is
            // created.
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
            float displacementSpeed = 10f;
            float displacementAcceleration = 20f;            
            float distanceToAggression = 30f;
            float checkPlatformDistance = 20f;

            EnemyData.AttackInfo[] attacks = new EnemyData.AttackInfo[1];

            //attack normal
            int attackIndex = 0;
            // A single ranged attack in slot 0. It reaches 15 units, starts on animation frame 30
            // and rests 2 seconds; power is 0 and there is no trigger delegate because the beam
            // carries the 101 damage.
            EnemyData.AttackType attackType = EnemyData.AttackType.RANGE;
            float attackRange = 15f;
            uint attackStartFrame = 30;
            uint attackEndFrame = 0;
            Func<bool> trigger = null;
            float attackPower = 0f;
            float attackRestTime = 2f;
            attacks[attackIndex] = new EnemyData.AttackInfo(attackIndex, attackType, attackRange, attackStartFrame, attackEndFrame, trigger, attackPower, attackRestTime);
            
            // Starts with id -1, facing left, with an aggressive attitude and REST as the first
            // aggressive state; distanceToAggression is 30.
            _enemyData = new NormalEnemyData(
                -1,
                EnemyType.TENGU,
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
                EnemyAggresiveStates.REST,
                false);


            //beam attack
            uint frameStartDamage = 3;
            // The beam deals damage from its frame 3 to frame 15 and cannot cross platforms or
            // floor. It reuses attackIndex, still 0, so it belongs to the one attack above.
            uint frameEndDamage = 15;
            float projectileDamage = 101f;
            bool canCrossPlatforms = false;
            bool canCrossFloor = false;
            float beamNormalizedLength = 22.22f;
            _projectileInfo = new EnemyBeamProjectileInfo(name, attackIndex, EnemyBeamProjectileInfo.BeamDirection.VERTICAL, frameStartDamage, frameEndDamage, projectileDamage, canCrossPlatforms, canCrossFloor, beamNormalizedLength);

        }

        public override void startBehaviour(int enemyId, EnemyData.Directions initialDirection, bool isDummy, GameObject player)
        {
            base.startBehaviour(enemyId, initialDirection, isDummy, player);
            Log.Dorrovex("<color=green>MeldaTorEntity startBehaviour()</color>");
            // Runs after base.startBehaviour and relies on _projectileInfo, which Awake has
            // already built.
            _rangeAttackController.initialize(_enemyData, _enemySensor.enemyPerception, _projectileInfo);
        }
    }
}

/*
 * Animation controller for flying enemies: it plays clips on the shared AnimationManager for the
 * appear, idle, patrol, chase and attack requests. For range attacks, it registers a frame trigger
 * that fires the projectile through the range attack controller. Patrol and chase both play the
 * fly clip, and showHurt plays nothing.
 */
using GAF.Animation;
using GAF.Core;
using GAFInternal;
using GAFInternal.Core;

namespace LorriFen.MeldaTor {
    public class AirEnemyAnimationController : EnemyAnimationController {

        private EnemyData.AttackInfo _currentAttackInfo;

        protected override void Awake() {
            base.Awake();
            Log.Dorrovex("<color=green>AirEnemyAnimationController Awake()</color>");
        }

        public override void initialize(NormalEnemyData enemyData, EnemyPerception perception, EnemyStatesMachine statesMachine) {

            base.initialize(enemyData, perception, statesMachine);

            Log.Dorrovex("<color=green>AirEnemyAnimationController initialize()</color>");
            // Runs after base.initialize and replaces the ground movement controller that the base
            // looks up.
            _movementController = GetComponent<AirEnemyMovementController>();
        }

        public override void showAppear() {
            _animationManager.play("appear", true);
        }

        public override void showIdle() {
            _animationManager.play("idle", true);
        }

        public override void showPatrol() {
            _animationManager.play("fly", true);
        }

        public override void showChase() {
            _animationManager.play("fly", true);
        }


        public override void showAttack(EnemyData.AttackInfo attackInfo) {

            // Kept for the trigger. The clip name uses a 1-based suffix, so attackIndex 0 plays
            // attack_1 and 1 plays attack_2.
            _currentAttackInfo = attackInfo;

            /*Definir cual ataque es, si el 1 o el 2*/
            _animationManager.play("attack_" + (_currentAttackInfo.attackIndex + 1), true);

            switch ( _currentAttackInfo.attackType ) {
                case EnemyData.AttackType.RANGE:
                    // The launch fires at attackStartFrame of the attack clip, not when the clip
                    // starts. Only RANGE attacks are handled; other types are logged.
                    _animationManager.addTrigger( airAttackLaunchTrigger, _currentAttackInfo.attackStartFrame );
                    break;

                default:
                    Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada: </color>" + _currentAttackInfo.attackType.ToString());
                break;
            }
        }

        public override void showHurt() {
        }

        /*===================================================================
        *           TRIGGERS
        ==================================================================*/
        #region TRIGGERS
        private void airAttackLaunchTrigger (IGAFMovieClip aux) {
            // Clearing the clip's triggers makes the launch fire once per registration, since
            // showAttack adds a new trigger for each attack.
            if ( aux != null ) {
                aux.removeAllTriggers();
            }

            _rangeAttackController.shootProyectile();
        }


        /// <summary>
        /// Same behaviour as airAttackLaunchTrigger.
        /// </summary>
        private void rangeAttackTrigger (IGAFMovieClip aux) {
            if ( aux != null ) {
                aux.removeAllTriggers();
            }
            _rangeAttackController.shootProyectile();
        }

       
        #endregion
    }
}

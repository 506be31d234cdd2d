/*
 * Boss sensor that turns trigger events from child colliders into flags on a BossEnemyPerception.
 * Awake caches the circle collider, creates the perception object and hooks the two private
 * handlers into every defense collider and attack trigger. initialize runs the base setup before
 * marking the sensor initialized, and finalize restores the collider to solid and clears the
 * perception flags. Player contact with an attack trigger sets the flag for that attack slot, and
 * a player attack touching a defense collider sets contactWithPlayer.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class NianSensor : BossEnemySensor
    {
        //Variables de control
        private CircleCollider2D _physicCollider;

        //Constructor
        public NianSensor()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            Log.Armando("<color=green>BossEnemySensor Awake()</color>");

            _physicCollider = GetComponent<CircleCollider2D>();
            // Must exist before any trigger fires, because both handlers write to it without a
            // null check.
            _enemyPerception = new BossEnemyPerception();

            registerTriggers();
        }

        private void registerTriggers()
        {
            //Registro de los triggers de los collider de defensa
            for (int i = 0; i < defenseColliders.Length; i++)
            {
                // Each entry in defenseColliders must carry an EnemyDefenseCollider (and each
                // attack trigger an EnemyAttackTrigger), or GetComponent returns null and the
                // assignment throws.
                defenseColliders[i].GetComponent<EnemyDefenseCollider>().triggerHandler = defenseColliderHandler;
            }

            for (int i = 0; i < attackTriggers.Length; i++)
            {
                attackTriggers[i].GetComponent<EnemyAttackTrigger>().triggerHandler = attackTriggerHandler;
            }
        }

        /* -- Métodos públicos superclase Enemy -- */
        public override void initialize(GameObject player, BossEnemyEntity entity, BossEnemyAI enemyAI)
        {
            Log.Armando("<color=green>BossEnemySensor initialize()</color>");

            base.initialize(player, entity, enemyAI);

            Log.Armando("<color=green>GroundEnemySensor initialize()</color>");
            // Set only after the base initialize has completed.
            _initialized = true;
        }

        public override void finalize()
        {
            base.finalize();

            // Turns the circle collider back into a solid collider, the same change
            // OnTriggerExit2D makes when leaving a platform.
            _physicCollider.isTrigger = false;

            _enemyPerception.restartFlags();
        }
        /* -- FIN Métodos públicos superclase Enemy -- */

        /* -- Métodos auxiliares -- */
        private void attackTriggerHandler(string objectTag, EnemyAttackTrigger.AttackTriggerPosition position, bool onEnter)
        {
            // Only the Player tag is handled; other tags are ignored without logging. Each flag
            // takes the onEnter value, so it mirrors the last enter or exit reported for that
            // trigger, e.g. enter on ATTACK_3 sets attack3Trigger true and the matching exit sets
            // it false.
            if(objectTag == "Player")
            {
                switch (position)
                {
                    case EnemyAttackTrigger.AttackTriggerPosition.ATTACK_1:
                        _enemyPerception.attack1Trigger = onEnter;
                        break;
                    case EnemyAttackTrigger.AttackTriggerPosition.ATTACK_2:
                        _enemyPerception.attack2Trigger = onEnter;
                        break;
                    case EnemyAttackTrigger.AttackTriggerPosition.ATTACK_3:
                        _enemyPerception.attack3Trigger = onEnter;
                        break;
                    case EnemyAttackTrigger.AttackTriggerPosition.ATTACK_4:
                        _enemyPerception.attack4Trigger = onEnter;
                        break;
                    case EnemyAttackTrigger.AttackTriggerPosition.ATTACK_5:
                        _enemyPerception.attack5Trigger = onEnter;
                        break;
                    case EnemyAttackTrigger.AttackTriggerPosition.ATTACK_6:
                        _enemyPerception.attack6Trigger = onEnter;
                        break;
                    default:
                        Log.Armando("<color=red>Error en el switch, opcion no contemplada: </color>" + position.ToString());
                        break;
                }
            }
        }

        private void defenseColliderHandler(string objectTag, bool onEnter)
        {
            // Any other tag only logs, leaving contactWithPlayer unchanged.
            if (objectTag == "PlayerAttack")
            {
                _enemyPerception.contactWithPlayer = onEnter;
                Log.Armando("<color=red>contact with player</color>");
            }
            else
            {
                Log.Armando("<color=red>Error en el if, opcion no contemplada: </color>" + objectTag);
            }
        }
        /* -- FIN Métodos auxiliares -- */

        /* -- Triggers del GO -- */
        private void OnTriggerExit2D(Collider2D collidedObject)
        {
            Log.Armando("<color=black>EnemySensor.OnTriggerExit2D: </color>" + collidedObject.tag);

            // Leaving a Platform collider sets isTrigger off, so the boss collides physically
            // again.
            if (collidedObject.tag == "Platform")
            {
                _physicCollider.isTrigger = false;
            }
        }
        /* -- FIN Triggers del GO -- */
    }
}

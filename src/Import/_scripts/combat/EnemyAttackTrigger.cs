/*
 * Relays 2D trigger contacts on an enemy's attack zone to the callback placed in triggerHandler.
 * Each event carries the other object's tag, this zone's position, and true when the contact
 * begins or false when it ends. The owner must assign the handler; until then, enter and exit
 * events are only logged through Log.Dorrovex.
 */
using UnityEngine;
using System;

namespace LorriFen.MeldaTor
{
    //Una clase para que los enteders puedan estar en inmovilidad de controlador y solo se encargar de enviar el trigger de evento de player.
    public class EnemyAttackTrigger : MonoBehaviour
    {
        /// <summary>
        /// The numeric values are not attack numbers. The FAR and NEAR variants take 2 and 3, so
        /// ATTACK_2 is 4 and ATTACK_8 is 10.
        /// </summary>
        public enum AttackTriggerPosition
        {
            NONE = 0,
            ATTACK_1 = 1,
            ATTACK_1_FAR = 2,
            ATTACK_1_NEAR = 3,
            ATTACK_2 = 4,
            ATTACK_3 = 5,
            ATTACK_4 = 6,
            ATTACK_5 = 7,
            ATTACK_6 = 8,
            ATTACK_7 = 9,
            ATTACK_8 = 10
        }

        public AttackTriggerPosition triggerPosition;
        public Action<string, AttackTriggerPosition, bool> triggerHandler;

        private void OnTriggerEnter2D(Collider2D collidedObject)
        {
            Log.Dorrovex("<color=blue>Attack OnTriggerEnter2D: " + collidedObject.tag + " - position: " + triggerPosition + "</color>");

            if (triggerHandler != null)
            {
                // Enter passes true; the exit method below passes false with the same tag and
                // position, so a handler can track when a contact starts and stops.
                triggerHandler(collidedObject.tag, triggerPosition, true);
            }
            else { Log.Dorrovex("<color=red>El handler es nulo.</color>"); }
        }

        private void OnTriggerExit2D(Collider2D collidedObject)
        {
            Log.Dorrovex("<color=blue>Attack OnTriggerExit2D: " + collidedObject.tag + " - position: " + triggerPosition + "</color>");

            if (triggerHandler != null)
            {
                triggerHandler(collidedObject.tag, triggerPosition, false);
            }
            else { Log.Dorrovex("<color=red>El handler es nulo.</color>"); }
        }
    }
}

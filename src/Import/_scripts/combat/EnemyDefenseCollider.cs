/*
 * Forwards physical collisions on an enemy's body, not trigger overlaps, to triggerHandler. It
 * passes the other collider's tag plus true when contact starts and false when contact ends.
 */
using UnityEngine;
using System;

namespace LorriFen.MeldaTor
{
    public class EnemyDefenseCollider : MonoBehaviour
    {
        public Action<string, bool> triggerHandler;

        private void OnCollisionEnter2D(Collision2D collidedObject)
        {
            if (triggerHandler != null)
            {
                // Collision2D.collider is the incoming collider, so the tag belongs to the object
                // that touched this one.
                triggerHandler(collidedObject.collider.tag, true);
            }
            else { Debug.Log("<color=red>El handler es nulo.</color>"); }
        }

        private void OnCollisionExit2D(Collision2D collidedObject)
        {
            Debug.Log("<color=blue>Defense OnTriggerExit2D: " + collidedObject.collider.tag + "</color>");

            if (triggerHandler != null)
            {
                triggerHandler(collidedObject.collider.tag, false);
            }
            else { Debug.Log("<color=red>El handler es nulo.</color>"); }
        }
    }
}

/*
 * Reports 2D trigger enter and exit on an enemy's probes, below or front-below, to triggerHandler
 * with the other object's tag and true or false. Events are dropped silently while no handler is
 * assigned.
 */
using UnityEngine;
using System;

public class EnemyPhysicTrigger : MonoBehaviour
{

    public enum PhysicsTriggerPosition
    {
        NONE = 0,
        BELOW = 1,
        FRONT_BELOW = 2
    }

    public PhysicsTriggerPosition triggerPosition;
    public Action<string, PhysicsTriggerPosition, bool> triggerHandler;

    private void OnTriggerEnter2D(Collider2D collidedObject)
    {
        if (triggerHandler != null)
        {
            triggerHandler(collidedObject.tag, triggerPosition, true);
        }
    }

    private void OnTriggerExit2D(Collider2D collidedObject)
    {
        if (triggerHandler != null)
        {
            triggerHandler(collidedObject.tag, triggerPosition, false);
        }
    }

}

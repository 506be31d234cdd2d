using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LorriFen.MeldaTor
{
  /// <summary>
  /// Enemies sensor.
  /// Encargado de "percibir" las emociones del enemigo.
  /// </summary>
  public class GroundEnemySensor : EnemySensor
  {
    [Header("Physic Sensors")]
    public GameObject frontBelowPhysicTrigger;

    [Header("Attack Sensors")]
    public GameObject attack1Trigger;
    public GameObject farAttack1Trigger;
    public GameObject nearAttack1Trigger;
    public GameObject attack2Trigger;

    private CircleCollider2D _physicCollider;
    private Rigidbody2D _rigidBody;

    private enum JumpMode
    {
      NONE,
      JUMP_UP,
      JUMP_DOWN,
      JUMP_FRONT
    }

    private JumpMode _currentJumpMode;
    private bool _checkExitPlatform;

    #region Awake, Strart and Update method.

    /// <summary>
    /// base.Awake must run first to fetch the enemies manager. The perception is created here so it
    /// exists before initialize copies playerIsLive into it.
    /// </summary>
    protected override void Awake()
    {
      base.Awake();
      Log.Dorrovex("<color=green>GroundEnemySensor Awake()</color>");
      _physicCollider = GetComponent<CircleCollider2D>();
      _enemyPerception = new GroundEnemyPerception();
      _rigidBody = GetComponent<Rigidbody2D>();
      registerTriggers();
    }

    /// <summary>
    /// frontBelowPhysicTrigger and defenseCollider must be assigned. The four attack triggers are
    /// optional, and all share attackTriggerHandler, which tells them apart by position.
    /// </summary>
    private void registerTriggers()
    {
      frontBelowPhysicTrigger.GetComponent<EnemyPhysicTrigger>().triggerHandler = physicsTriggerHandler;
      defenseCollider.GetComponent<EnemyDefenseCollider>().triggerHandler = defenseColliderHandler;
      if (attack1Trigger != null)
      {
        attack1Trigger.GetComponent<EnemyAttackTrigger>().triggerHandler = attackTriggerHandler;
      }
      if (nearAttack1Trigger != null)
      {
        nearAttack1Trigger.GetComponent<EnemyAttackTrigger>().triggerHandler = attackTriggerHandler;
      }
      if (farAttack1Trigger != null)
      {
        farAttack1Trigger.GetComponent<EnemyAttackTrigger>().triggerHandler = attackTriggerHandler;
      }
      if (attack2Trigger != null)
      {
        attack2Trigger.GetComponent<EnemyAttackTrigger>().triggerHandler = attackTriggerHandler;
      }
    }

    #endregion

    #region Initialize and finalize

    public override void initialize(GameObject player, EnemyEntity entity, EnemyAI enemyAI)
    {
      base.initialize(player, entity, enemyAI);
      Log.Dorrovex("<color=green>GroundEnemySensor initialize()</color>");
      // The defense collider stays off until activeDefenseCollider is called.
      defenseCollider.SetActive(false);
      _currentJumpMode = JumpMode.NONE;
      _checkExitPlatform = false;
      // Set last, so Update only starts reading the player once everything above is ready.
      _initialized = true;
    }

    public override void finalize()
    {
      base.finalize();
      // Makes the body solid again in case finalize runs while a jump had left it as a trigger.
      _physicCollider.isTrigger = false;
      _enemyPerception.restartFlags();
    }

    #endregion

    #region Enemy perceptions

    /// <summary>
    /// Ons collision enter2 d.
    /// Evento de choque rigido detectado por el EnemySensor
    /// </summary>
    /// <param name="collidedObject">Collided object.</param>
    private void OnCollisionEnter2D(Collision2D collidedObject)
    {
      if (collidedObject.gameObject.tag == "Floor" || collidedObject.gameObject.tag == "Platform")
      {
        _enemyPerception.isLanded = true;
      }
    }

    private void OnCollisionExit2D(Collision2D collidedObject)
    {
      if (collidedObject.gameObject.tag == "Floor" || collidedObject.gameObject.tag == "Platform")
      {
        _enemyPerception.isLanded = false;
        // Leaving the ground notifies the AI right away instead of waiting for another perception
        // change.
        _enemyAI.flagStatesActivation();
      }
    }

    #endregion

    #region Triggers
    /// <summary>
    /// Activa el flag canMoveFront para que el personaje puede caminar hacia el frente.
    /// Manejador del evento de los triggers PHYSICS(FRONT_BELOW, IN_EDGE_NOMARK, BELOW_LIMIT)
    /// </summary>
    /// <param name="objectTag"> tag del objeto que impacto </param>
    /// <param name="triggerPosition"> posicion del trigger impactado </param>
    /// <param name="onEnter"> informa si entro o salio del trigger </param>
    private void physicsTriggerHandler(string objectTag, EnemyPhysicTrigger.PhysicsTriggerPosition triggerPosition, bool onEnter)
    {
      switch (triggerPosition)
      {
        case EnemyPhysicTrigger.PhysicsTriggerPosition.FRONT_BELOW:
          // The tag is ignored. canMoveFront follows the last enter or exit on the front-below
          // trigger.
          _enemyPerception.canMoveFront = onEnter;
          break;
        default:
          Log.Dorrovex("<color=red>Error en el switch de physicsTriggerHandler, opcion no contemplada: </color>" + triggerPosition.ToString());
          break;
      }
    }

    private void attackTriggerHandler(string objectTag, EnemyAttackTrigger.AttackTriggerPosition position, bool onEnter)
    {
      // Only the player tag counts. Entering sets the matching flag and leaving clears it.
      if (objectTag == "Player")
      {
        switch (position)
        {
          case EnemyAttackTrigger.AttackTriggerPosition.ATTACK_1:
            _enemyPerception.attack1Trigger = onEnter;
            break;
          case EnemyAttackTrigger.AttackTriggerPosition.ATTACK_1_FAR:
            _enemyPerception.farAttack1Trigger = onEnter;
            break;
          case EnemyAttackTrigger.AttackTriggerPosition.ATTACK_1_NEAR:
            _enemyPerception.nearAttack1Trigger = onEnter;
            break;
          case EnemyAttackTrigger.AttackTriggerPosition.ATTACK_2:
            _enemyPerception.attack2Trigger = onEnter;
            break;
          default:
            Log.Dorrovex("<color=red>Error en el switch de attackTriggerHandler, opcion no contemplada.</color>");
            break;
        }
      }
    }

    /// <summary>
    /// Updates the defense results.
    /// manejador de la variable contactWithPlayer de la clase EnemyPerception
    /// </summary>
    /// <param name="objectTag">el objeto que interactua con el coordinador</param>
    /// <param name="onEnter">informa si entro o salio del coordinador defensivo</param>
    private void defenseColliderHandler(string objectTag, bool onEnter)
    {
      if (objectTag == "PlayerAttack")
      {
        _enemyPerception.contactWithPlayer = onEnter;
        Log.Dorrovex("<color=blue>contact with player</color>");
      }
      else
      {
        Log.Dorrovex("<color=red>Error en defenseColliderHandler: opcion no contemplada.</color>");
      }
    }

    #endregion

    #region Implementations Sensor Methods

    /// <summary>
    /// Activates the jump up down mode.
    /// </summary>
    public override void activeJumpUpMode()
    {
      _currentJumpMode = JumpMode.JUMP_UP;
      _enemyPerception.isLanded = false;
      // The collider becomes a trigger so the enemy passes up through platforms.
      // checkJumpUpTrigger or OnTriggerExit2D makes it solid again.
      _physicCollider.isTrigger = true;
      _checkExitPlatform = false;
      // The coroutine is started by name, so renaming checkJumpUpTrigger breaks this without a
      // compile error.
      StartCoroutine("checkJumpUpTrigger");
    }

    IEnumerator checkJumpUpTrigger()
    {
      WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
      // Waits until the enemy starts falling. A vertical velocity of 0 at the apex still waits,
      // and the first negative value restores the solid collider.
      while (_rigidBody.velocity.y >= 0)
      {
        yield return waitForEndOfFrame;
      }
      _physicCollider.isTrigger = false;
    }



    /// <summary>
    /// Activates the jump down mode.
    /// </summary>
    public override void activeJumpDownMode()
    {
      _currentJumpMode = JumpMode.JUMP_DOWN;
      _enemyPerception.isLanded = false;
      // Stays a trigger until the body enters a Floor trigger or leaves a Platform one.
      _physicCollider.isTrigger = true;
    }

    /// <summary>
    /// Manejo de reaccion a los disparadores que estan en el modo jump down
    /// </summary>
    /// <param name="collidedObject">disparador collisionado</param>
    private void OnTriggerEnter2D(Collider2D collidedObject)
    {
      // On the way up, touching a platform only arms _checkExitPlatform. The collider turns solid
      // when the enemy then leaves that platform.
      if (_currentJumpMode == JumpMode.JUMP_UP && collidedObject.tag == "Platform")
      {
        _checkExitPlatform = true;
        return;
      }
      if (_currentJumpMode == JumpMode.JUMP_DOWN && collidedObject.tag == "Floor")
      {
        _physicCollider.isTrigger = false;
        return;
      }
    }

    private void OnTriggerExit2D(Collider2D collidedObject)
    {
      if (_currentJumpMode == JumpMode.JUMP_UP && _checkExitPlatform && collidedObject.tag == "Platform")
      {
        _checkExitPlatform = false;
        _physicCollider.isTrigger = false;
        return;
      }
      if (_currentJumpMode == JumpMode.JUMP_DOWN && collidedObject.tag == "Platform")
      {
        _physicCollider.isTrigger = false;
        return;
      }
    }

    /// <summary>
    /// Activates the jump front mode.
    /// </summary>
    public override void activeJumpFrontMode()
    {
      // A front jump keeps the collider solid and only clears isLanded.
      _currentJumpMode = JumpMode.JUMP_FRONT;
      _enemyPerception.isLanded = false;
    }
    #endregion
  }
}

/*
 * Gives ground enemies working perception properties by backing each override with the protected
 * field from EnemyPerception. Most properties are plain storage. farAttack1Trigger and
 * nearAttack1Trigger are one-shot: reading a true value clears it. restartFlags extends the base
 * reset with the landing and movement flags.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
  /// <summary>
  /// EnemyPerception contiene la informacion que "percibe" el enemigo y
  /// que causa cambios en la condicion.
  /// </summary>
  public class GroundEnemyPerception : EnemyPerception
  {

    #region Properties
    public override bool isLanded
    {
      get
      {
        return _isLanded;
      }
      set
      {
        _isLanded = value;
      }
    }

    public override bool landBelow
    {
      get
      {
        return _landBelow;
      }
      set
      {
        _landBelow = value;
      }
    }

    public override bool canMoveFront
    {
      get
      {
        return _canMoveFront;
      }
      set
      {
        _canMoveFront = value;
      }
    }

    /// <summary>
    /// Unlike the far and near triggers, this keeps its value until written again, such as on
    /// trigger exit.
    /// </summary>
    public override bool attack1Trigger
    {
      get
      {
        return _attack1Trigger;
      }
      set
      {
        _attack1Trigger = value;
      }
    }

    public override float distanceToPlatform
    {
      get
      {
        return _distanceToPlatform;
      }
      set
      {
        _distanceToPlatform = value;
      }
    }

    public override bool farAttack1Trigger
    {
      get
      {
        // Consumed on read. If the player enters the trigger, the first read returns true and the
        // next returns false, even while the player is still inside, until a new enter sets it
        // again.
        if (_farAttack1Trigger)
        {
          _farAttack1Trigger = false;
          return true;
        }
        return false;
      }
      set
      {
        _farAttack1Trigger = value;
      }
    }

    public override bool nearAttack1Trigger
    {
      get
      {
        if (_nearAttack1Trigger)
        {
          _nearAttack1Trigger = false;
          return true;
        }
        return false;
      }
      set
      {
        _nearAttack1Trigger = value;
      }
    }

    public override bool attack2Trigger
    {
      get
      {
        return _attack2Trigger;
      }
      set
      {
        _attack2Trigger = value;
      }
    }
    #endregion

    /// <summary>
    /// The base reset runs first and clears the contact, life, damage and trigger values. Then the
    /// ground-only flags are cleared; distanceToPlatform is left as is.
    /// </summary>
    public override void restartFlags()
    {
      base.restartFlags();
      isLanded = false;
      landBelow = false;
      canMoveFront = false;
    }
  }
}

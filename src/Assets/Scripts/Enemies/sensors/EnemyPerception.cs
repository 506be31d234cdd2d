/*
 * Holds what an enemy currently senses: its offset from the player, contact with a player attack,
 * whether the player is alive, and the last damage received. EnemySensor writes these public
 * fields. The virtual properties are meant for ground enemies; in this base class each getter only
 * logs and returns false or 0, and each setter drops the value. Subclasses override them over the
 * protected backing fields. restartFlags clears the per-encounter flags when a sensor is
 * finalized.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	/// <summary>
	/// EnemyPerception contiene la informacion que "percibe" el enemigo y
	/// que causa cambios en la condicion.
	/// </summary>
	public abstract class EnemyPerception
	{
		/// <summary>
		/// Player position minus enemy position. A player at x 5 and an enemy at x 2 give x = 3, so
		/// positive x means the player is to the right.
		/// </summary>
		public Vector2 distanceToPlayer;
		public bool contactWithPlayer;
		public bool playerIsLive;
		/// <summary>
		/// Overwritten by each hit, not summed. restartFlags resets it to 0.
		/// </summary>
		public float damageReceived;

		#region GroundEnemy perceptions

		/// <summary>
		/// The base getters never read these fields. Only overriding properties in subclasses use
		/// them.
		/// </summary>
		protected bool _isLanded;
		protected bool _landBelow;
		protected bool _canMoveFront;
		protected float _distanceToPlatform;

		protected bool _attack1Trigger;
		protected bool _farAttack1Trigger;
		protected bool _nearAttack1Trigger;
		protected bool _attack2Trigger;

		#endregion
		#region Properties Enemy Perceptions

		/// <summary>
		/// Without an override, reading gives false and writing is lost. A perception type that
		/// does not override this property therefore always reports not landed.
		/// </summary>
		public virtual bool isLanded
		{
			get
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: isLanded</color>");
				return false;
			}
			set
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: isLanded</color>");
			}
		}

		public virtual bool landBelow
		{
			get
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: landBelow</color>");
				return false;
			}
			set
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: landBelow</color>");
			}
		}

		public virtual bool canMoveFront
		{
			get
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: canMoveFront</color>");
				return false;
			}
			set
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: canMoveFront</color>");
			}
		}

		public virtual bool attack1Trigger
		{
			get
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: shortAttackTrigger</color>");
				return false;
			}
			set
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: shortAttackTrigger</color>");
			}
		}

		public virtual float distanceToPlatform
		{
			get
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: distanceToPlatform</color>");
				return 0f;
			}
			set
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: distanceToPlatform</color>");
			}
		}

		public virtual bool farAttack1Trigger
		{
			get
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: longAttackTrigger</color>");
				return false;
			}
			set
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: longAttackTrigger</color>");
			}
		}

		public virtual bool nearAttack1Trigger
		{
			get
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: nearAttackTrigger</color>");
				return false;
			}
			set
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: nearAttackTrigger</color>");
			}
		}

		public virtual bool attack2Trigger
		{
			get
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: aboveAttackTrigger</color>");
				return false;
			}
			set
			{
				Log.Dorrovex("<color=red>Error: Not implemented property: aboveAttackTrigger</color>");
			}
		}

		#endregion
		#region Methods
		/// <summary>
		/// The trigger flags are set through the virtual properties, so in this base class those
		/// four assignments only log. distanceToPlayer and distanceToPlatform keep their values.
		/// </summary>
		public virtual void restartFlags()
		{
			contactWithPlayer = false;
			playerIsLive = false;
			damageReceived = 0f;

			attack1Trigger = false;
			farAttack1Trigger = false;
			nearAttack1Trigger = false;
			attack2Trigger = false;
		}
		#endregion
	}
}

/*
 * Mutable state shared by the sensor, AI, animation controller and states machine. The sensor
 * writes distance, contact, player life and damage. Attack flags are read by the AI to pick
 * attacks and by delegates to decide hits, and are cleared by the animation controller and states
 * machine. restartFlags resets contact, player life and damage but leaves every attack flag as it
 * is.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	/**
	 * Contenedor de la información de percepción del jugador.
	 */
	public class BossEnemyPerception 
	{
		public Vector2 distanceToPlayer; 
		public bool contactWithPlayer;
		public bool playerIsLive;

		/// <summary>
		/// Holds the last hit's amount until BossEnemyEntity.reduceLive subtracts it and sets it
		/// back to 0.
		/// </summary>
		public float damageReceived;




		/// <summary>
		/// The flags are exposed through virtual properties so subclasses can change how they are
		/// read or written; NianAI also reads the sixth flag.
		/// </summary>
		protected bool _attack1Trigger;
		protected bool _attack2Trigger;
		protected bool _attack3Trigger;
		protected bool _attack4Trigger;
		protected bool _attack5Trigger;
		protected bool _attack6Trigger;






		//----------------------------------------------------------------------
		public virtual bool attack1Trigger
		{
			get { return _attack1Trigger; }
			set { _attack1Trigger = value; }
		}

		//----------------------------------------------------------------------
		public virtual bool attack2Trigger
		{
			get { return _attack2Trigger; }
			set { _attack2Trigger = value; }
		}


		//----------------------------------------------------------------------
		public virtual bool attack3Trigger
		{
			get { return _attack3Trigger; }
			set { _attack3Trigger = value; }
		}


		//----------------------------------------------------------------------
		public virtual bool attack4Trigger
		{
			get { return _attack4Trigger; }
			set { _attack4Trigger = value; }
		}



		//----------------------------------------------------------------------
		public virtual bool attack5Trigger
		{
			get { return _attack5Trigger; }
			set { _attack5Trigger = value; }
		}


		//----------------------------------------------------------------------
		public virtual bool attack6Trigger
		{
			get { return _attack6Trigger; }
			set { _attack6Trigger = value; }
		}




		//----------------------------------------------------------------------
		public virtual void restartFlags()
		{
			contactWithPlayer = false;
			// The reset assumes the player is alive, whatever the manager reports.
			playerIsLive = true;
			damageReceived = 0.0f;
		}

	}
}

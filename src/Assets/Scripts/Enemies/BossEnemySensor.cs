/*
 * Keeps a boss's perception in step with the player and the game. initialize hooks the manager's
 * player-killed and rebirth events and reads the player's life from the manager. Update writes the
 * enemy-to-player distance each frame once _initialized is set. receiveDamage stores the hit, lets
 * the entity subtract it and then tells the AI. The isAttackNTriggerActive queries back the damage
 * delegates built in NianEntity. finalize unsubscribes, resets the perception flags and
 * deactivates every defense collider and attack trigger.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	/**
	 * Clase base de los sensores de los enemigos jefe.
	 * Esta clase  proporciona una implementación para todos los enemigos del juego,
	 * que se ocupa de mantener actualizadas todas las variables correspondientes
	 * al entorno actual del enemigo, como por ejemplo la posición del Player.
	 */
	public abstract class BossEnemySensor : MonoBehaviour 
	{
		protected EnemiesManager _enemiesManager;
		protected Player _player;
		private BossEnemyEntity _enemyEntity;
		protected BossEnemyAI _enemyAI;
		/// <summary>
		/// Not created in this class; initialize writes to it at once, so a subclass must assign it
		/// before initialize runs.
		/// </summary>
		protected BossEnemyPerception _enemyPerception;
		/// <summary>
		/// Set in the inspector; finalize deactivates every object in both arrays.
		/// </summary>
		public GameObject[] defenseColliders;
		public GameObject[] attackTriggers;
		protected bool _initialized = false;


		private LayerMask _floorLayerMask = 1 << 14;
		private LayerMask _platformLayerMask = 1 << 15;


		//------------------------------------------------------------------------------
		#region Initialization

		protected virtual void Awake()
		{
			Log.Dorrovex("<color=green>BossEnemySensor Awake()</color>");
			_enemiesManager = EnemiesManager.getInstance();
		}

		
		//----------------------------------------------------------------------
		public virtual void initialize(GameObject player, BossEnemyEntity entity, BossEnemyAI enemyAI)
		{
			Log.Dorrovex("<color=green>BossEnemySensor initialize()</color>");
			// The player object must have a Player component; otherwise _player is null and every
			// player query later fails.
			_player = player.GetComponent<Player>();
			_enemyEntity = entity;
			_enemyAI = enemyAI;
			_enemyPerception.playerIsLive = playerIsLive;
			// These subscriptions are removed in finalize, so each initialize should be paired
			// with one finalize to avoid handlers running twice.
			_enemiesManager.playerKilledEvent += playerKilledHandler;
			_enemiesManager.playerRebirthEvent += playerRebirthHandler;
		}



		//----------------------------------------------------------------------
		public virtual void finalize()
		{
			_enemiesManager.playerKilledEvent -= playerKilledHandler;
			_enemiesManager.playerRebirthEvent -= playerRebirthHandler;
			_enemyPerception.restartFlags();

			foreach(GameObject currCollider in defenseColliders)
			{
				currCollider.SetActive(false);
			}

			foreach(GameObject currTrigger in attackTriggers)
			{
				currTrigger.SetActive(false);
			}
		}








		#endregion



		//----------------------------------------------------------------------
		private void Update()
		{
			// This class's initialize does not set _initialized, so distance updates start only
			// after a subclass sets it.
			if(!_initialized)
			{
				return;
			}

			// The vector points from enemy to player: with the player at x=10 and the enemy at
			// x=4, distanceToPlayer.x is 6, a player on the right.
			_enemyPerception.distanceToPlayer = _player.transform.position - transform.position;
		}


		//----------------------------------------------------------------------
		private void defenseColliderHandler(string objectTag, bool onEnter)
		{
			// Only objects tagged "PlayerAttack" change the contact flag: true on enter and false
			// on exit.
			if(objectTag == "PlayerAttack")
			{
				_enemyPerception.contactWithPlayer = onEnter;
				Log.Dorrovex("<color=red>contact with player</color>");
			}
			else
			{
				Log.Dorrovex("<color=red>Error en el if, opcion no contemplada.</color>");
			}
		}


		//----------------------------------------------------------------------
		public void receiveDamage(float damage)
		{
			// The order matters: reduceLive reads this value and then clears it before the AI
			// reacts.
			_enemyPerception.damageReceived = damage;
			_enemyEntity.reduceLive(damage);
			_enemyAI.damageStateActivation();
		}






		//----------------------------------------------------------------------
		public bool isPlayerJumping()
		{
			return _player.isJump;
		}


		//----------------------------------------------------------------------
		public bool isPlayerApproaching()
		{
			// True when the player runs and isLeft equals the player being to the right (x > 0).
			// At x exactly 0 with isLeft false, this and isPlayerDistancing both return true.
			return (_player.isRun && (_player.isLeft == (_enemyPerception.distanceToPlayer.x > 0.0f)));
		}


		//----------------------------------------------------------------------
		public bool isPlayerDistancing()
		{
			return (_player.isRun && (_player.isLeft == (_enemyPerception.distanceToPlayer.x < 0.0f)));
		}


		//----------------------------------------------------------------------
		public bool isPlayerRunning()
		{
			return (_player.isRun);
		}



		//----------------------------------------------------------------------
		private void playerKilledHandler()
		{
			Log.Dorrovex("<color=red>SE LANZA playerKilledHandler</color>");
			_enemyPerception.playerIsLive = false;
		}






		//----------------------------------------------------------------------
		private void playerRebirthHandler()
		{
			Log.Dorrovex("<color=red>SE LANZA playerRebirthHandler</color>");
			_enemyPerception.playerIsLive = true;
		}




		//----------------------------------------------------------------------
		#region Getters

		public BossEnemyPerception enemyPerception
		{
			get	{ return _enemyPerception; }
		}


		public bool isLive
		{
			get { return _enemyEntity.isLive; }
		}


		public EnemyType enemyType
		{
			get {return _enemyEntity.enemyData.type; }
		}


		public int enemyId
		{
			get	{ return _enemyEntity.enemyData.id; }
		}


		public bool playerIsLive
		{
			// Read from the manager, not from the perception flag that the event handlers
			// maintain.
			get	{ return _enemiesManager.playerIsLive; }
		}
		#endregion



		//--------------------------------------------------------------------
		#region Trigger Patrones de Ataque

		public bool isAttack1TriggerActive()
		{
			// These queries back the damageTriggerDelegate of each AttackInfo built in NianEntity.
			return _enemyPerception.attack1Trigger;
		}


		//----------------------------------------------------------------------
		public bool isAttack2TriggerActive()
		{
			return _enemyPerception.attack2Trigger;
		}


		//----------------------------------------------------------------------
		public bool isAttack3TriggerActive()
		{
			return _enemyPerception.attack3Trigger;
		}


		//----------------------------------------------------------------------
		public bool isAttack4TriggerActive()
		{
			return _enemyPerception.attack4Trigger;
		}


		//----------------------------------------------------------------------
		public bool isAttack5TriggerActive()
		{
			return _enemyPerception.attack5Trigger;
		}

		#endregion


		//----------------------------------------------------------------------
		public virtual void activeJumpUpDownMode()
		{
			// The base version only logs; subclasses that support jumps override it.
			Log.Dorrovex("<color=red>Error en EnemySensor, la funcion virtual activeJumpUpDownMode() no implementada</color>");
		}


		//----------------------------------------------------------------------
		public virtual void activeJumpFrontMode()
		{
			Log.Dorrovex("<color=red>Error en EnemySensor, la funcion virtual activeJumpFrontMode() no implementada</color>");
		}
	}
}

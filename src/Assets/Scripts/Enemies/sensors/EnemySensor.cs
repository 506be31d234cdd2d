/*
 * Base MonoBehaviour that feeds an enemy's EnemyPerception from the scene and the player. Awake
 * fetches the EnemiesManager instance. initialize then caches the Player component, entity and AI,
 * seeds playerIsLive and subscribes to the manager's player killed and rebirth events; finalize
 * removes those subscriptions and clears the flags. A subclass must create _enemyPerception before
 * initialize runs and set _initialized for Update to track the player. Hits are stored in the
 * perception and then passed to the AI, and the raycast helpers answer platform and floor queries
 * while recording distanceToPlatform.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	public abstract class EnemySensor : MonoBehaviour
	{
		protected EnemiesManager _enemiesManager;
		protected Player _player;
		/// <summary>
		/// Private, so subclasses reach entity data only through the properties below. These work
		/// only after initialize has set it.
		/// </summary>
		private EnemyEntity _enemyEntity;
		protected EnemyAI _enemyAI;
		protected EnemyPerception _enemyPerception;

		[Header("Defense Sensors")]
		public GameObject defenseCollider;

		protected bool _initialized = false;

		/// <summary>
		/// Each mask has a single bit set, selecting one physics layer by index. The raycasts below
		/// also require the hit collider's tag.
		/// </summary>
		private LayerMask _floorLayerMask = 1 << 14;
		private LayerMask _platformLayerMask = 1 << 15;

		public EnemyPerception enemyPerception
		{
			get{ return _enemyPerception; }
		}

		public bool isLive
		{
			get{ return _enemyEntity.isLive; }
		}

		public EnemyType enemyType
		{
			get{ return _enemyEntity.enemyData.type; }
		}

		public int enemyId
		{
			get{ return _enemyEntity.enemyData.id; }
		}

		public bool playerIsLive
		{
			get{ return _enemiesManager.playerIsLive; }
		}

		public enum DamageType
		{
			NORMAL,
			WEAK
		}

		protected virtual void Awake()
		{
			Log.Dorrovex("<color=green>GroundEnemySensor Awake()</color>");
			_enemiesManager = EnemiesManager.getInstance();
		}

		public virtual void initialize(GameObject player, EnemyEntity entity, EnemyAI enemyAI)
		{
			Log.Dorrovex("<color=green>GroundEnemySensor initialize()</color>");
			_player = player.GetComponent<Player>();
			_enemyEntity = entity;
			_enemyAI = enemyAI;

			// Dereferences _enemyPerception, which this class's Awake never creates, so a subclass
			// must create it beforehand.
			_enemyPerception.playerIsLive = playerIsLive;
			_enemiesManager.playerKilledEvent += playerKilledHandler;
			_enemiesManager.playerRebirthEvent += playerRebirthHandler;
		}

		/// <summary>
		/// Undoes initialize's subscriptions so the manager no longer calls into a finalized enemy.
		/// </summary>
		public virtual void finalize()
		{
			_enemiesManager.playerKilledEvent -= playerKilledHandler;
			_enemiesManager.playerRebirthEvent -= playerRebirthHandler;
			_enemyPerception.restartFlags();
		}

		void Update()
		{
			if (!_initialized)
			{
				return;
			}
			// The Vector3 difference converts implicitly to Vector2, dropping z.
			_enemyPerception.distanceToPlayer = _player.transform.position - transform.position;
		}

		/// <summary>
		/// Updates the defense results.
		/// manejador de la variable contactWithPlayer de la clase EnemyPerception
		/// </summary>
		/// <param name="objectTag">el objeto que interactua con el coordinador</param>
		/// <param name="onEnter">informa si entro o salio del coordinador defensivo</param>
		private void defenseColliderHandler(string objectTag, bool onEnter)
		{
			// Set to true when a player attack enters the defense collider and false when it
			// leaves. Any other tag leaves the flag unchanged.
			if (objectTag == "PlayerAttack")
			{
				_enemyPerception.contactWithPlayer = onEnter;
				Log.Dorrovex("<color=red>contact with player</color>");
			}
			else
			{
				Log.Dorrovex("<color=red>Error en el if, opcion no contemplada: </color>" + objectTag);
			}
		}

		#region Defense colliders

		public void activeDefenseCollider()
		{
			defenseCollider.SetActive(true);
		}

		//Trigger Method
		public void receiveDamage(float damage)
		{
			// The damage is stored before the AI is notified, so damageStateActivation can read
			// it. The two trigger methods differ only in the DamageType passed.
			_enemyPerception.damageReceived = damage;
			_enemyAI.damageStateActivation(DamageType.NORMAL);
		}

		//Trigger Method
		public void receiveWeakDamage(float damage)
		{
			_enemyPerception.damageReceived = damage;
			_enemyAI.damageStateActivation(DamageType.WEAK);
		}

		#endregion

		#region Player perceptions

		public bool isPlayerJumping()
		{
			return _player.isJump;
		}

		public bool isPlayerApproaching()
		{
			// True when the player runs and isLeft equals (distanceToPlayer.x > 0). With x = 3 and
			// isLeft true, the result is true. At x = 0 both this and isPlayerDistancing return
			// true whenever isLeft is false.
			return (_player.isRun && (_player.isLeft == _enemyPerception.distanceToPlayer.x > 0));
		}

		public bool isPlayerDistancing()
		{
			return (_player.isRun && (_player.isLeft == _enemyPerception.distanceToPlayer.x < 0));
		}

		public bool isPlayerRunning()
		{
			return _player.isRun;
		}

		public bool isPlayerCrouching()
		{
			return _player.isDown;
		}

		private void playerKilledHandler()
		{
			Log.Dorrovex("<color=red>SE LANZA playerKilledHandler</color>");
			// Kept in the perception so readers see the player's state without querying the
			// manager.
			_enemyPerception.playerIsLive = false;
		}

		private void playerRebirthHandler()
		{
			Log.Dorrovex("<color=red>SE LANZA playerRebirthHandler</color>");
			_enemyPerception.playerIsLive = true;
		}

		#endregion

		#region Enviroment perceptions

		public bool isTherePlatformAbove()
		{
			// The ray starts one unit above the enemy's pivot and goes up checkPlatformDistance.
			// The recorded distance is measured from that start point, not from the pivot. It is 0
			// when nothing tagged "Platform" is hit.
			RaycastHit2D raycastCollidedObject = Physics2D.Raycast(transform.position + Vector3.up, Vector2.up, _enemyEntity.enemyData.checkPlatformDistance, _platformLayerMask);
			// Editor visual aid only; it does not affect the check.
			Debug.DrawLine(transform.position + Vector3.up, transform.position + (Vector3.up * _enemyEntity.enemyData.checkPlatformDistance), Color.green);
			if (raycastCollidedObject.collider != null && raycastCollidedObject.collider.tag == "Platform")
			{
				_enemyPerception.distanceToPlatform = raycastCollidedObject.distance;
				return true;
			}
			_enemyPerception.distanceToPlatform = 0;
			return false;
		}

		public bool isTherePlatformBelow()
		{
			// Shares distanceToPlatform with isTherePlatformAbove, so the value holds the result
			// of whichever check ran last.
			RaycastHit2D raycastCollidedObject = Physics2D.Raycast(transform.position, -Vector2.up, _enemyEntity.enemyData.checkPlatformDistance, _platformLayerMask);
			Debug.DrawLine(transform.position, transform.position - (Vector3.up * _enemyEntity.enemyData.checkPlatformDistance), Color.green);
			if (raycastCollidedObject.collider != null && raycastCollidedObject.collider.tag == "Platform")
			{
				_enemyPerception.distanceToPlatform = raycastCollidedObject.distance;
				return true;
			}
			_enemyPerception.distanceToPlatform = 0;
			return false;
		}

		public bool isThereFloorBelow()
		{
			// No length limit and no distance recorded; only a floor-layer collider tagged "Floor"
			// counts.
			RaycastHit2D raycastCollidedObject = Physics2D.Raycast(transform.position, -Vector2.up, Mathf.Infinity, _floorLayerMask);
			if (raycastCollidedObject.collider != null && raycastCollidedObject.collider.tag == "Floor")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		#endregion

		#region Attack Triggers

		public bool isAttack1TriggerActive()
		{
			// Reads through the perception's virtual property, so the result depends on the
			// subclass.
			return _enemyPerception.attack1Trigger;
		}

		public bool isAttack2TriggerActive()
		{
			return _enemyPerception.attack2Trigger;
		}

		#endregion

		#region Emmited Events

		/// <summary>
		/// Activates the jump up down mode.
		/// Metodo para activar jump up down y jump up
		/// </summary>
		public virtual void activeJumpUpMode()
		{
			// The base jump-mode methods do nothing beyond the log call. Subclasses override them
			// to change collision behaviour.
			Log.Dorrovex("<color=red>Error en EnemySensor, la funcion virtual activeJumpUpDownMode() no implementada</color>");
		}

		/// <summary>
		/// Activates the jump down mode.
		/// Metodo para activar jump down
		/// </summary>
		public virtual void activeJumpDownMode()
		{
			Log.Dorrovex("<color=red>Error en EnemySensor, la funcion virtual activeJumpDownMode() no implementada</color>");
		}

		/// <summary>
		/// Activates the jump front mode.
		/// Metodo para activar jump front
		/// </summary>
		public virtual void activeJumpFrontMode()
		{
			Log.Dorrovex("<color=red>Error en EnemySensor, la funcion virtual activeJumpFrontMode() no implementada</color>");
		}
		#endregion
	}
}

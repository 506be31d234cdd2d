using UnityEngine;

namespace LorriFen.MeldaTor {
	/// <summary>
	/// Class that defines AI for Ox enemy. This class inherits from GroundEnemyAI, all enemies witch behaviour is equal to Ox (i.e. Meldator)
	// must inherit from OxAI.
	/// </summary>
	public class OxAI : GroundEnemyAI
	{
		public OxAI() {}

		// This method is called when the script is awake.
		protected override void Awake() {
			base.Awake();
			Log.Dorrovex("<color=green>MeldaTorAI Awake()</color>");
			// The base Awake runs first, then the OxEntity on the same GameObject is fetched.
			_enemyEntity = gameObject.GetComponent<OxEntity>();
			hideFlags = HideFlags.NotEditable; // not editable in Unity Inspector.
		}

		/// <summary>
		/// Initializes the specified current new instance.
		/// </summary>
		/// <param name="enemyStatesController">associated enemy state machine</param>
		/// <param name="enemyEntity">enemy entity</param>
		public override void initialize(EnemyStatesMachine enemyStatesController, EnemyEntity enemyEntity) {
			base.initialize(enemyStatesController, enemyEntity);
			Log.Dorrovex("<color=green>MeldaTorAI initialize()</color>");
			
			_initialized = true;
		}

		/// <summary>
		/// Releases all resources used by this <see cref="OxAI"/> object.
		/// </summary>
		public override void finalize() {
			base.finalize();
			// This is cleared after the base finalize, so the AI reads as uninitialized once
			// released.
			_initialized = false;
		}

		/// <summary>
		/// Checks the attack conditions.
		/// </summary>
		/// <returns><c>true</c> if there are attack conditions, <c>false</c> otherwise.</returns>
		protected override bool checkAttackConditions() {
			// The first match wins. A dummy always waits, and when both triggers are active attack
			// 1 is chosen over attack 2.
			if (_enemyData.isDummy) {
				proposeNewAggresiveState(EnemyAggresiveStates.DUMMY_WAIT);
				return true;
			}

			if (_enemySensor.isPlayerApproaching() && _enemyPerception.farAttack1Trigger) {
				proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_1);
				return true;
			}
			if (_enemyPerception.attack1Trigger) {
				proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_1);
				return true;
			}
			if (_enemyPerception.attack2Trigger) {
				proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_2);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Checks the jump conditions.
		/// </summary>
		/// <returns><c>true</c> if enemy is at jumping conditions, <c>false</c> otherwise.</returns>
		protected override bool checkJumpConditions() {
			if (!_enemyPerception.isLanded) { // si no está en el piso, no pueden brincar.
				return false;
			}

			VerticalDistanceToPlayerState toPlayerState = verticalDistanceToPlayerState();

			if (!_enemySensor.isPlayerJumping()) {
				// A jump up needs the vertical gap to exceed attack 2's range, 11 for this enemy.
				// A player 8 above is not a reason to jump, while one 12 above is. Only a player
				// straight ABOVE counts, not FORWARD_ABOVE.
				if (_enemyPerception.distanceToPlayer.y > _enemyData.attack2Info.attackRange
					&& toPlayerState == VerticalDistanceToPlayerState.ABOVE 
					    && _enemySensor.isTherePlatformAbove()) {
					
					proposeNewAggresiveState(EnemyAggresiveStates.JUMP_UP);
					return true;
				}
			}
			
			if (!_enemySensor.isPlayerJumping()) {
				if ((toPlayerState == VerticalDistanceToPlayerState.BELOW || toPlayerState == VerticalDistanceToPlayerState.FORWARD_BELOW) 
				    && _enemySensor.isTherePlatformBelow()) {
					
					proposeNewAggresiveState(EnemyAggresiveStates.JUMP_DOWN);
					return true;
				}
			}

			// A front jump is used when blocked ahead with the player in front, whether or not the
			// player is jumping.
			if (!_enemyPerception.canMoveFront && isPlayerForward()) {
				proposeNewAggresiveState(EnemyAggresiveStates.JUMP_FRONT);
				return true;
			}
			
			return false;
		}
	}
}

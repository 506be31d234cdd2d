using UnityEngine;
using System; // permite usar Func<T1,T2,T3,T4>, T4 es el resultado.

namespace LorriFen.MeldaTor {
	/// <summary>
	/// Class that defines AI for Horse enemy. This class inherits from GroundEnemyAI, all enemies witch behaviour is equal to Horse (i.e. Meldator)
	// must inherit from HorseAI.
	/// </summary>
	public class HorseAI : GroundEnemyAI
	{
		public HorseAI() {}

		// This method is called when the script is awake.
		protected override void Awake() {
			// The base Awake runs first, then the HorseEntity on the same GameObject is fetched.
			base.Awake();
			Log.Dorrovex("<color=green>HorseAI Awake()</color>");
			_enemyEntity = gameObject.GetComponent<HorseEntity>();
			hideFlags = HideFlags.NotEditable; // not editable in Unity Inspector.
		}

		/// <summary>
		/// Initializes the specified current new instance.
		/// </summary>
		/// <param name="enemyStatesController">associated enemy state machine</param>
		/// <param name="enemyEntity">enemy entity</param>
		public override void initialize(EnemyStatesMachine enemyStatesController, EnemyEntity enemyEntity) {
			base.initialize(enemyStatesController, enemyEntity);
			Log.Dorrovex("<color=green>HorseAI initialize()</color>");

			// This is set only after the base initialize has returned.
			_initialized = true;
		}

		/// <summary>
		/// Releases all resources used by this <see cref="HorseAI"/> object.
		/// </summary>
		public override void finalize() {
			base.finalize();
		}
		
		/// <summary>
		/// Checks the attack conditions.
		/// </summary>
		/// <returns><c>true</c> if there are attack conditions, <c>false</c> otherwise.</returns>
		protected override bool checkAttackConditions() {
			// The first matching rule proposes a state and stops the search, so the order sets
			// priority. A dummy always proposes DUMMY_WAIT and never attacks.
			if (_enemyData.isDummy) {
				proposeNewAggresiveState(EnemyAggresiveStates.DUMMY_WAIT);
				return true;
			}
			if (_enemySensor.isPlayerApproaching() && _enemyPerception.farAttack1Trigger) {
				proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_1);
				return true;
			}
			// Attack 2 is used only against a crouching player, and the final range-attack rule
			// excludes crouching. The two attacks cover opposite postures.
			if (_enemyPerception.attack2Trigger && _enemySensor.isPlayerCrouching()) {
				proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_2);
				return true;
			}

			if (distanceToRangeAttack() && isPlayerForward() && verticalDistanceToPlayerState() == VerticalDistanceToPlayerState.FORWARD && !_enemySensor.isPlayerCrouching()) {
				proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_1);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Checks distance to range attack is achieved.
		/// </summary>
		/// <returns><c>true</c> if player is into the range of attack 1, <c>false</c> otherwise.</returns>
		protected override bool distanceToRangeAttack() {
			// The distance is the full vector length compared with attack 1's range, 15 for this
			// enemy. An offset of (12, 9) has a length of 15 and is therefore in range.
			return (_enemyPerception.distanceToPlayer.magnitude <= _enemyData.attack1Info.attackRange);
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

			// Vertical jumps are skipped while the player is jumping, so the enemy does not react
			// to a passing airborne height.
			if (!_enemySensor.isPlayerJumping()) {
				if ((toPlayerState == VerticalDistanceToPlayerState.ABOVE || toPlayerState == VerticalDistanceToPlayerState.FORWARD_ABOVE) 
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

			// A front jump does not depend on the player jumping; it only needs the way ahead to
			// be blocked with the player in front.
			if (!_enemyPerception.canMoveFront && isPlayerForward()) {
				proposeNewAggresiveState(EnemyAggresiveStates.JUMP_FRONT);
				return true;
			}

			return false;
		}

		void OnDrawGizmos() {
			// This is only drawn while attack 1 is active, as a sphere of the attack range around
			// the enemy.
			if (_currentAggresiveState == EnemyAggresiveStates.ATTACK_1) {
				Gizmos.DrawWireSphere(transform.position, _enemyData.attack1Info.attackRange);
			}
		}
	}
}

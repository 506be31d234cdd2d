using UnityEngine;
using System; // permite usar Func<T1,T2,T3,T4>, T4 es el resultado.

namespace LorriFen.MeldaTor {
	/// <summary>
	/// Class that defines AI for PiChoEstoEntonces enemy. This class inherits from GroundEnemyAI, all enemies witch behaviour is equal to PiChoEstoEntonces (i.e. Meldator)
	// must inherit from PiChoAI.
	/// </summary>
	public class PiChoAI : GroundEnemyAI
	{
		public PiChoAI() {}
					
		// This method is called when the script is awake.
		protected override void Awake() {
			base.Awake();
			Log.Dorrovex("<color=green>PiChoAI Awake()</color>");
			_enemyEntity = gameObject.GetComponent<PiChoEntity>();
			hideFlags = HideFlags.NotEditable; // not editable in Unity Inspector.
		}

		/// <summary>
		/// Initializes the specified current new instance.
		/// </summary>
		/// <param name="enemyStatesController">associated enemy state machine</param>
		/// <param name="enemyEntity">enemy entity</param>
		public override void initialize(EnemyStatesMachine enemyStatesController, EnemyEntity enemyEntity) {
			base.initialize(enemyStatesController, enemyEntity);
			Log.Dorrovex("<color=green>PiChoAI initialize()</color>");

			_initialized = true;
		}

		/// <summary>
		/// Releases all resources used by this <see cref="PiChoAI"/> object.
		/// </summary>
		public override void finalize() {
			base.finalize();
		}

		/// <summary>
		/// Checks run in priority order: victory or attack, then turning to face the player, then
		/// jumping, then holding position when too close, and otherwise chasing.
		/// </summary>
		protected override void resting()
		{
			if (checkVictoryConditions() || checkAttackConditions()) {
				return;
			}

			if (! isPlayerForward()) {
				proposeNewAggresiveState(EnemyAggresiveStates.TURN);
				return;
			}

			if (checkJumpConditions()) {
				return;
			}

			// Within the minimum approach distance nothing is proposed, so the enemy stays in
			// REST.
			if (checkMinimumHorizontalApproachDistance()) {
				return;
			}
			
			proposeNewAggresiveState(EnemyAggresiveStates.CHASE);
		}
		
		/// <summary>
		/// When no rule matches, nothing is proposed and the current chase continues.
		/// </summary>
		protected override void chasing()
		{
			// si llego la actualizacion a este punto es porque un estado anterior
			// no se pudo ejecutar, por lo tanto, hay q revisar los estados siguientes posibles
			if ( checkVictoryConditions() || checkAttackConditions() )
				return;

			// para no estar regresando cuando esta muy cerca
			if (checkMinimumHorizontalApproachDistance()) {
				proposeNewAggresiveState(EnemyAggresiveStates.REST);
				return;
			}
			// tiene q estar ajustado para el rango q se define para atacar. por lo tanto puede regresar hacia el jugador
			if (! isPlayerForward()) { 
				proposeNewAggresiveState(EnemyAggresiveStates.TURN);
				return;
			}
			if (checkJumpConditions()) {
				return;
			}
		}
		
		/// <summary>
		/// Checks the attack conditions.
		/// </summary>
		/// <returns><c>true</c> if there are attack conditions, <c>false</c> otherwise.</returns>
		protected override bool checkAttackConditions() {
			if (_enemyData.isDummy) {
				proposeNewAggresiveState(EnemyAggresiveStates.DUMMY_WAIT);
				return true;
			}
			if (_enemySensor.isPlayerApproaching() && _enemyPerception.farAttack1Trigger) {
				proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_1);
				return true;
			}

			// Level with the player, a crouching player inside the attack 2 trigger gets the melee
			// attack first. Otherwise, and at any other height, attack 1 needs range and the
			// player in front.
			if (verticalDistanceToPlayerState() == VerticalDistanceToPlayerState.FORWARD) {
				if (_enemyPerception.attack2Trigger && _enemySensor.isPlayerCrouching()) {
					proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_2);
					return true;
				}
				if (distanceToRangeAttack() && isPlayerForward()) {
					proposeNewAggresiveState(EnemyAggresiveStates.ATTACK_1);
					return true;
				}
			}
			else if (distanceToRangeAttack() && isPlayerForward()) {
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
			// The distance is the full vector length, so both vertical and horizontal offset count
			// toward attack 1's range.
			return (_enemyPerception.distanceToPlayer.magnitude <= _enemyData.attack1Info.attackRange);
		}

		/// <summary>
		/// Checks the jump conditions.
		/// </summary>
		/// <returns><c>true</c> if enemy is at jumping conditions, <c>false</c> otherwise.</returns>
		protected override bool checkJumpConditions() {
			if (!_enemyPerception.isLanded) { // si no está en el piso, no pueden saltar.
				return false;
			}

			// This enemy never jumps up or down; it only jumps forward when blocked with the
			// player ahead.
			if (!_enemyPerception.canMoveFront
			    && isPlayerForward()) {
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

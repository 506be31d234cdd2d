/*
 * Drives Nian's animations by name through the inherited _animationManager and turns certain
 * animation frames into damage on the player. showAttack stores the AttackInfo, plays "attack_N"
 * and, depending on attackType, registers a frame trigger. A melee trigger checks the attack's
 * damage delegate once. A persistent trigger starts a coroutine that polls the delegate every
 * frame until the attack's end frame. The boss presentation moves the camera for known scenes and
 * blocks player input and movement until the camera callback gives them back.
 */
using UnityEngine;
using System.Collections;
using GAFInternal.Core;

namespace LorriFen.MeldaTor
{
	/**
	 * Controlador de las animaciones de Nian.
	 */


	public class NianAnimationController : BossEnemyAnimationController 
	{
		/// <summary>
		/// Attack whose animation is playing, read later by the frame triggers and by the
		/// persistent-attack coroutine; each showAttack call replaces it.
		/// </summary>
		private EnemyData.AttackInfo _currentAttackInfo;


		#region Initialize & Setup

		/**
		 * Inicialización de los controladores y listeners de animación.
		 */
		protected override void Awake()
		{
			base.Awake();

			// Berserk tint for this boss, as RGBA components in the 0–1 range, stored in the
			// inherited field.
			_berserkColor = new Color(0.784f, 1.0f, 0.624f, 1.0f);
			Log.Dorrovex("<color=green>GroundEnemyAnimationController Awake()</color>");
		}




		//----------------------------------------------------------------------
		public override void initialize(BossEnemyData enemyData, BossEnemyPerception perception, BossEnemyStatesMachine statesMachine)
		{
			base.initialize(enemyData, perception, statesMachine);
			Log.Dorrovex("<color=green>GroundEnemyAnimationController initialize()</color>");
		}

		#endregion


		//----------------------------------------------------------------------
		#region Public API

		public override void showAppear()
		{
			_animationManager.play("appear", true);
		}


		//----------------------------------------------------------------------
		public override void showIdle()
		{
			_animationManager.play("idle", true);
		}


		//----------------------------------------------------------------------
		public override void showChase()
		{
			_animationManager.play("run", true);
		}


		//----------------------------------------------------------------------
		public override void showHurt()
		{
		}


		//----------------------------------------------------------------------
		public override void showAttack(EnemyData.AttackInfo attackInfo)
		{
			_currentAttackInfo = attackInfo;
			// The clip name is one-based while attackIndex is zero-based, so index 4 plays
			// "attack_5", the name the states machine's completion handler matches to set the rest
			// time.
			_animationManager.play("attack_" + (attackInfo.attackIndex + 1), true);

			switch(_currentAttackInfo.attackType)
			{
				case EnemyData.AttackType.MELEE:
					// The hit is checked only when playback reaches attackStartFrame; for Nian's
					// first attack that is frame 40.
					_animationManager.addTrigger(meleeAttackHitTrigger, _currentAttackInfo.attackStartFrame);
				break;

				case EnemyData.AttackType.RANGE:
				// Range attacks register no trigger, so this controller deals no damage for them.
				break;

				case EnemyData.AttackType.PERSISTENT:
					// Persistent attacks register only their start here; the damage window is
					// handled frame by frame in checkPersistentAttackTrigger.
					_animationManager.addTrigger(persistentAttackTrigger, _currentAttackInfo.attackStartFrame);
				break;

				default:
					Log.Dorrovex("<color=red>Error en el switch, opcion no contemplada: </color>" + _currentAttackInfo.attackType.ToString());
				break;
			}

		}



		//----------------------------------------------------------------------
		public override void showTransformation(int transformationIndex = 0)
		{
			_animationManager.play("transformation", true);
			tintAnimationsInBerserkMode();
		}



		//----------------------------------------------------------------------
		public override void showDeath()
		{
			_animationManager.play("dying", true);
			// Stopping every coroutine ends any running persistent-attack check, so no hit can
			// land after the dying animation starts; CancelInvoke drops pending Invoke calls on
			// this component.
			StopAllCoroutines();
			CancelInvoke();
		}
		#endregion



		//----------------------------------------------------------------------
		#region Attacks (Melee, Range, Persistent)

		private void meleeAttackHitTrigger(IGAFMovieClip movieClip)
		{
			if(movieClip != null)
			{
				// Clears the clip's triggers before damage is resolved, so the trigger registered
				// in showAttack is consumed by this call.
				movieClip.removeAllTriggers();
			}

			if(_currentAttackInfo.damageTriggerDelegate())
			{
				// The direction sent to the player is the negated integer value of the boss's
				// facing.
				int collisionDirection = -1 * (int)_enemyData.directionX;
				_enemiesManager.player.hitByEnemy(_enemyData.name, _currentAttackInfo.attackIndex, (int)_currentAttackInfo.attackPower, collisionDirection);
			}
		}


		//----------------------------------------------------------------------
		private void persistentAttackTrigger(IGAFMovieClip movieClip)
		{
			if(movieClip != null)
			{
				movieClip.removeAllTriggers();
			}

			// Started by name; showDeath's StopAllCoroutines also ends it.
			StartCoroutine("checkPersistentAttackTrigger");
		}


		//----------------------------------------------------------------------
		private IEnumerator checkPersistentAttackTrigger()
		{
			WaitForEndOfFrame waitFrame = new WaitForEndOfFrame();
			// Polls every frame while the current frame is within the window. For Nian's fifth
			// attack, started at frame 141 with end frame 175, the delegate is checked through
			// frame 175 inclusive, and at most one hit lands because of the yield break.
			while(_animationManager.currentAnimationFrame <= _currentAttackInfo.attackEndFrame)
			{
				if(_currentAttackInfo.damageTriggerDelegate())
				{
					// Clears the fifth-attack flag as soon as the hit lands, so the perception
					// stops reporting it before the animation ends.
					_perception.attack5Trigger = false;
					int collisionDirection = -1 * (int)_enemyData.directionX;
					_enemiesManager.player.hitByEnemy(_enemyData.name, _currentAttackInfo.attackIndex, (int)_currentAttackInfo.attackPower, collisionDirection);
					yield break;
				}
				yield return waitFrame;
			}
		}
		#endregion







		//--------------------------------------------------------------------
		public override void showBossPresentation()
		{
			// The camera target x depends on the loaded scene name: 1336 for "Level_0" and 141 for
			// "BossBattle_test", both with the value 2 as the second argument.
			if(Application.loadedLevelName == "Level_0")
			{
				_cameraMovement.moveCameraToPosition(1336.0f, 2.0f, bossPresentationFinalized);
			}
			else if(Application.loadedLevelName == "BossBattle_test")
			{
				_cameraMovement.moveCameraToPosition(141.0f, 2.0f, bossPresentationFinalized);
			}
			// The player stays frozen until moveCameraToPosition invokes
			// bossPresentationFinalized.
			_enemiesManager.player.activeInput(false);
			_enemiesManager.player.activeMovement(false);
		}


		//--------------------------------------------------------------------
		private void bossPresentationFinalized()
		{
			_enemiesManager.player.activeInput(true);
			_enemiesManager.player.activeMovement(true);
		}




	}
}

/*
 * Plays a ground enemy's animations by name and schedules attack effects on animation frames.
 * showAttack picks the clip from the attack index, clears old triggers and adds one at
 * attackStartFrame: melee attacks check the damage delegate and hit the player, range attacks ask
 * the range controller to shoot.
 */
using UnityEngine;


namespace LorriFen.MeldaTor
{
	public class GroundEnemyAnimationController : EnemyAnimationController
	{
		private EnemyData.AttackInfo _currentAttackInfo;

		
		protected override void Awake()
		{
			base.Awake();

			Log.Armando( "<color=green>GroundEnemyAnimationController Awake()</color>" );
		}

		public override void initialize( NormalEnemyData enemyData, EnemyPerception perception, EnemyStatesMachine statesMachine )
		{
			base.initialize( enemyData, perception, statesMachine );

			Log.Armando( "<color=green>GroundEnemyAnimationController initialize()</color>" );

			// Looked up after the base setup, on this same GameObject.
			_movementController = gameObject.GetComponent<GroundEnemyMovementController>();
		}


		//---SHOW ANIMATION----------------------------------
		//----------------------------------------------------

		public override void showAppear()
		{
			_animationManager.play( "appear", true );
		}

		public override void showIdle()
		{
			_animationManager.play( "idle", true );
		}
		//---------------------------------------------------

		public override void showPatrol()
		{
			// Patrol and chase share the run clip.
			_animationManager.play( "run", true );
		}

		public override void showChase()
		{
			_animationManager.play( "run", true );
		}

		//---------------------------------------------------
		public override void showHurt()
		{
		}

		public override void showAttack(EnemyData.AttackInfo attackInfo)
		{
			_currentAttackInfo = attackInfo;

			// Clip names are one-based: attackIndex 0 plays attack_1.
			_animationManager.play("attack_" + (_currentAttackInfo.attackIndex + 1), true);

			switch(_currentAttackInfo.attackType)
			{
				case EnemyData.AttackType.MELEE:
					// Clearing first leaves a single trigger on the clip.
					_animationManager.currentAnimation.removeAllTriggers();
					_animationManager.addTrigger(meleeAttackHitTrigger, _currentAttackInfo.attackStartFrame);
					break;

				case EnemyData.AttackType.RANGE:
					_animationManager.currentAnimation.removeAllTriggers();
					_animationManager.addTrigger(rangeAttackTrigger, _currentAttackInfo.attackStartFrame);
					break;

				// PERSISTENT attacks land here and get no trigger.
				default:
					Log.Armando( "<color=red>Error en el switch, opcion no contemplada: </color>" + _currentAttackInfo.attackType.ToString() );
					break;
			}
		}


		//---INAIR-------------------------------------------
		//----------------------------------------------------

		//---------------------------------------------------
		public override void showInAir()
		{
			_animationManager.play( "jump", true );
		}


		//---TRIGGERS------------------------------------------

		private void meleeAttackHitTrigger(GAFInternal.Core.IGAFMovieClip aux)
		{
			//Hack para quitar o resetear correctamente.
			if(aux != null)
				aux.removeAllTriggers();


			//Chequear si el player se tiene que recibir el ataque y a que distancia está (lo hacemos en el trigger y no en la escena)
			//1 - chequear el delegado
			//2 - "lanzar un evento"

			if (_currentAttackInfo.damageTriggerDelegate())
			{
				// The hit lands only if the delegate returned true at that frame; the push axis is
				// opposite the facing, so facing RIGHT (1) gives -1.
				int axis = -1 * (int)_enemyData.directionX;
				_enemiesManager.player.hitByEnemy(_enemyData.name, _currentAttackInfo.attackIndex, (int)_currentAttackInfo.attackPower, axis);
			}
		}

		private void rangeAttackTrigger(GAFInternal.Core.IGAFMovieClip aux)
		{
			//Hack para quitar o resetear correctamente.
			if(aux != null)
				aux.removeAllTriggers();


			// Uses the base class's range controller; the projectile spawns at that controller's
			// spot.
			_rangeAttackController.shootProyectile();
		}
	}
}

/*
 * Turns an air enemy's physics contacts and child trigger events into flags on its own perception
 * object. Awake builds that perception and hooks the handlers into the trigger components on the
 * below, first-attack and defense children, so those references must be set before Awake runs.
 * Floor or platform collisions and the below trigger both write isLanded, so whichever event
 * arrives last decides it. finalize sets the body collider back to a solid collider and clears the
 * flags, so the next start begins clean.
 */
using UnityEngine;


namespace LorriFen.MeldaTor
{
	public class AirEnemySensor : EnemySensor
	{
		private CircleCollider2D _physicCollider;

		public GameObject belowPhysicTrigger;
		public GameObject attack1Trigger;
		

		protected override void Awake()
		{
			base.Awake();

			Log.Armando( "<color=green>AirEnemySensor Awake()</color>" );
			_physicCollider = GetComponent<CircleCollider2D>();
			_enemiesManager = EnemiesManager.getInstance();
			_enemyPerception = new AirEnemyPerception(); // Crear por cada nuevo enemigo que se instancia ya que se guardan datos particulares de cada uno

			registerTriggers();
		}

		private void registerTriggers()
		{
			// Handlers are assigned, not added, so each child trigger reports only to this sensor.
			belowPhysicTrigger.GetComponent<EnemyPhysicTrigger>().triggerHandler = physicsTriggerHandler;
			attack1Trigger.GetComponent<EnemyAttackTrigger>().triggerHandler = attackTriggerHandler;
			defenseCollider.GetComponent<EnemyDefenseCollider>().triggerHandler = defenseColliderHandler;
		}

		public override void initialize( GameObject player, EnemyEntity entity, EnemyAI enemyAI )
		{
			base.initialize( player, entity, enemyAI );
			
			Log.Armando( "<color=green>AirEnemySensor initialize()</color>" );

			_initialized = true;
		}

		public override void finalize()
		{
			base.finalize();
			// After finalize the body collider is solid, whatever it was while active.
			_physicCollider.isTrigger = false;
			_enemyPerception.restartFlags();
		}


		//---COLISIONES--------------------------------------

		private void OnCollisionEnter2D( Collision2D collidedObject )
		{
			if ( collidedObject.gameObject.tag == "Floor" || collidedObject.gameObject.tag == "Platform" )
				_enemyPerception.isLanded = true;
		}

		private void OnCollisionExit2D( Collision2D collidedObject )
		{
			if ( collidedObject.gameObject.tag == "Floor" || collidedObject.gameObject.tag == "Platform" )
				_enemyPerception.isLanded = false;
		}


		//---TRIGGERS----------------------------------------

		private void physicsTriggerHandler( string objectTag, EnemyPhysicTrigger.PhysicsTriggerPosition triggerPosition, bool onEnter )
		{
			switch( triggerPosition )
			{
				case EnemyPhysicTrigger.PhysicsTriggerPosition.BELOW:
				{
					// onEnter true means ground below, so entering and leaving map straight to
					// true and false.
					_enemyPerception.isLanded = onEnter;
					break;
				}
				default:
				{
					Log.Armando( "<color=red>Error en el switch, opcion no contemplada: </color>" + triggerPosition.ToString() );
					break;
				}
			}
		}

		private void attackTriggerHandler( string objectTag, EnemyAttackTrigger.AttackTriggerPosition position, bool onEnter )
		{
			// Attack triggers from anything not tagged Player are ignored, so attack1Trigger only
			// tracks the player.
			if ( objectTag == "Player" )
			{
				switch( position )
				{
					case EnemyAttackTrigger.AttackTriggerPosition.ATTACK_1:
					{
						_enemyPerception.attack1Trigger = onEnter;
						break;
					}

					default:
					{
						Log.Armando( "<color=red>Error en el switch, opcion no contemplada.</color>" );
						break;
					}
				}
			}
		}

		private void defenseColliderHandler( string objectTag, bool onEnter )
		{
			if ( objectTag == "PlayerAttack" )
			{
				_enemyPerception.contactWithPlayer = onEnter;
				Log.Armando( "<color=red>contact with player</color>" );
			}
			else
			{
				Log.Armando( "<color=red>Error en el if, opcion no contemplada.</color>" );
			}
		}
	}
}

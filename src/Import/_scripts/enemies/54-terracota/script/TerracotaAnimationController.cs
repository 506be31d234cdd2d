/*
 * Plays the lunge attack and applies its damage. showAttack starts the attack clip and schedules a
 * trigger at the start frame. That trigger launches the jump, schedules the finalizer at the end
 * frame, and starts a per-frame coroutine that hits the player at most once while the damage
 * delegate reports contact. The finalizer stops the coroutine, so damage lands only within that
 * frame window. initialize must run before any attack, since it fetches the movement controller.
 */
using UnityEngine;
using System.Collections;
using GAFInternal.Core;

namespace LorriFen.MeldaTor
{
    public class TerracotaAnimationController : GroundEnemyAnimationController
    {	
    	//--------------------------------
        //  Private Properties
        //--------------------------------

        private EnemyData.AttackInfo _currentAttackInfo;
        /// <summary>
        /// Fetched in initialize; used to launch the jump.
        /// </summary>
        private TerracotaMovementController _terracotaMovementController;
        /// <summary>
        /// Loop flag for the damage coroutine, cleared on a hit or by the finalizer.
        /// </summary>
        private bool _persistentDamageActive;

        public TerracotaAnimationController()
    	{
    		
    	}

        //--------------------------------
        //  Overriden Life cycle methods
        //--------------------------------
        
        protected override void Awake()
        {
            base.Awake();
            Log.Dorrovex("<color=green>TerracotaAnimationController Awake()</color>");
        }
        
        public override void initialize(NormalEnemyData enemyData, EnemyPerception perception, EnemyStatesMachine statesMachine)
        {
            base.initialize(enemyData, perception, statesMachine);
            Log.Dorrovex("<color=green>GroundEnemyAnimationController initialize()</color>");
            _terracotaMovementController = gameObject.GetComponent<TerracotaMovementController>();
        }
        
        //--------------------------------
        //  Overriden behaviour methods
        //--------------------------------

        public override void showAttack(EnemyData.AttackInfo attackInfo)
        {   
            
            _currentAttackInfo = attackInfo;
            // Clip names are 1-based: attack index 0 plays "attack_1".
            _animationManager.play("attack_" + (attackInfo.attackIndex + 1), true);
            
            // Old triggers are cleared first so only this attack's start trigger is pending.
            _animationManager.currentAnimation.removeAllTriggers();
            _animationManager.addTrigger(persistentAttackJumpTrigger, _currentAttackInfo.attackStartFrame);
            
        }
        
        private void persistentAttackJumpTrigger(IGAFMovieClip aux)
        {
            if (aux != null) { aux.removeAllTriggers(); }
            
            
            _animationManager.addTrigger(finalizePersistentAttackDamage, _currentAttackInfo.attackEndFrame);
            _terracotaMovementController.attackJumpMovement();
            // Started by name so the finalizer can stop it with StopCoroutine on the same string.
            StartCoroutine("persistentAttackDamageTrigger");
        }
        
        private IEnumerator persistentAttackDamageTrigger()
        {
            WaitForEndOfFrame endFrame = new WaitForEndOfFrame();
            _persistentDamageActive = true;
            while (_persistentDamageActive)
            {   
                Debug.Log("verifica si entra al trigger");
                if (_currentAttackInfo.damageTriggerDelegate())
                {
                    // collisionDirection is the opposite of the facing: a directionX whose integer
                    // value is 1 gives -1.
                    int collisionDirection = -1 * (int)_enemyData.directionX;
                    // attackPower is truncated to int (101f becomes 101). The flag is then cleared
                    // and the coroutine ends, so one attack hits once.
                    _enemiesManager.player.hitByEnemy(_enemyData.name, _currentAttackInfo.attackIndex, (int) _currentAttackInfo.attackPower, collisionDirection);
                    _persistentDamageActive = false;
                    yield break;
                }
                yield return endFrame;
            }
        }    
        private void finalizePersistentAttackDamage(IGAFMovieClip aux)
        {
            if (aux != null) { aux.removeAllTriggers(); }
            _persistentDamageActive = false;
            StopCoroutine("persistentAttackDamageTrigger");
        }
        
    }
}

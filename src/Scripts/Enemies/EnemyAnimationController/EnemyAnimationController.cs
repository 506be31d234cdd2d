/*
 * Base class for enemy animation controllers. Awake connects the child AnimationManager's
 * completion event to one settable callback, and initialize stores the enemy data, perception and
 * state machine. Subclasses implement the show methods by playing named clips; showInAir and
 * showLanding only log unless overridden. setAnimationCompletedHandler must be called before any
 * animation completes, otherwise completions are only logged.
 */
using GAF.Animation;
using GAF.Core;
using GAFInternal.Utils;
using GAFInternal.Core;

using UnityEngine;
using System;

namespace LorriFen.MeldaTor {
    public abstract class EnemyAnimationController : MonoBehaviour {

        protected NormalEnemyData _enemyData;
        protected EnemyPerception _perception;

        protected AnimationManager _animationManager;
        
        protected Action<string> _animationCompletedCallback;

        protected EnemyMovementController _movementController;
        protected EnemyRangeAttackController _rangeAttackController;
        protected EnemyStatesMachine _statesMachine;


        protected System.Random _randomGenerator;
        protected EnemiesManager _enemiesManager;

        public abstract void showAppear();
        public abstract void showIdle();
        public abstract void showPatrol();
        public abstract void showChase();
        public abstract void showHurt();
        public abstract void showAttack(EnemyData.AttackInfo attackInfo);


        /*========================================
        *                Events
        =================================*/
        #region EVENTS
        protected virtual void Awake()
        {
            Log.Dorrovex("<color=green>EnemyAnimationController Awake()</color>");

            _enemiesManager     = EnemiesManager.getInstance();
            // The AnimationManager is looked up on this object or its children; every completion
            // it reports goes through onCompletedAnimation.
            _animationManager   = GetComponentInChildren<AnimationManager>();
            _animationManager.eventCompleted = onCompletedAnimation;


            // GetComponent returns null when the object has no EnemyRangeAttackController.
            _rangeAttackController = GetComponent<EnemyRangeAttackController>();

            _randomGenerator = new System.Random();
        }

        /// <summary>
        /// Sets the sprite layer value on every direct child of the AnimationManager. Each child
        /// must carry a GAFMovieClip, since c is used without a null check.
        /// </summary>
        public void setAnimationOrderInLayer(int order)
        {
            for( int i = 0; i < _animationManager.transform.childCount; i++)
            {
                Transform clip = _animationManager.transform.GetChild(i);
                GAFMovieClip c = clip.GetComponent<GAFMovieClip>();
                c.settings.spriteLayerValue = order;
            }
        }

     

        public virtual void initialize( 
            NormalEnemyData enemyData, 
            EnemyPerception perception,
            EnemyStatesMachine  statesMachine )
        {
            Log.Dorrovex("<color=green>EnemyAnimationController initialize()</color>");
            
            _enemyData = enemyData;
            
            _perception = perception;
            
            _statesMachine = statesMachine;

            // Default lookup for ground enemies; AirEnemyAnimationController replaces it after
            // calling this.
            _movementController = gameObject.GetComponent<GroundEnemyMovementController>();
        }


        /// <summary>
        /// Holds a single handler; a second call replaces the first instead of adding to it.
        /// </summary>
        public void setAnimationCompletedHandler(Action<string> handler)
        {
            _animationCompletedCallback = handler;
        }

        /// <summary>
        /// Passes the name of the completed clip to the handler.
        /// </summary>
        protected void onCompletedAnimation(string animationName)
        {
            if(_animationCompletedCallback != null)
            {
                _animationCompletedCallback.Invoke(animationName);
            }
            else
            {
                Debug.Log("<color=red>Error: el _animationCompletedCallback es nulo.</color>");
            }
        }
        #endregion

        public void hideAnimations()
        {
            // Stops every clip of the AnimationManager.
            _animationManager.stopAll();
        }


        public virtual void showInAir()
        {
            Log.Dorrovex("<color=red>Error en EnemyAnimationController, funcion virtual showInAir() no implementada</color>");
        }

        public virtual void showLanding()
        {
            Log.Dorrovex("<color=red>Error en EnemyAnimationController, funcion virtual showLanding() no implementada</color>");
        }
    }
}

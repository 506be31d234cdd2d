/*
 * Runs an enemy's death sequence. initialize mirrors the object to the enemy's facing, plays the
 * dying animation and the death sound, and gives some enemy types a knockback. When the animation
 * manager reports a completed animation, onAnimationCompleted resets motion and scale and passes
 * the object to the callback given to initialize. Awake must run before initialize, because it
 * wires up that completion handler.
 */
using UnityEngine;
using System;

namespace LorriFen.MeldaTor
{
    public class EnemyDeathController : MonoBehaviour
    {
        private AnimationManager _animationManager;
        private EnemyDeathSoundController _soundController;
        private Level _level;
        private Vector3 _initialLocalScale;
        private int _directionX;
        private Action<GameObject> _completedAnimationCallback;

        public EnemyType enemyType;

        private void Awake()
        {
            _animationManager = GetComponent<AnimationManager>();
            _soundController = GetComponent<EnemyDeathSoundController>();
            // Any completed animation on this manager ends the death sequence, whatever name it
            // reports.
            _animationManager.eventCompleted = onAnimationCompleted;
            _initialLocalScale = gameObject.transform.localScale;
            _level = EnemiesManager.getInstance().level;
        }

        public void initialize(EnemyEntity entity, Action<GameObject> completedAnimationCallback)
        {
            // Captured again here so that finalize restores the scale from before this flip, not
            // the flipped one.
            _initialLocalScale = gameObject.transform.localScale;
            Vector3 newLocalScale = _initialLocalScale;
            _directionX = (int)entity.enemyData.directionX;
            // Multiplying by -directionX mirrors x when directionX is 1 and leaves it unchanged
            // when it is -1.
            newLocalScale.x *= -1 * _directionX;
            gameObject.transform.localScale = newLocalScale;
            _completedAnimationCallback = completedAnimationCallback;

            _animationManager.play("dying1", true);
            _soundController.playSound(EnemySound.DEATH_1);

            setSpecialConditions();
        }

        private void setSpecialConditions()
        {
            switch (enemyType)
            {
                case EnemyType.MELDATOR:
                case EnemyType.PI_CHO:
                    // Launches the body away from directionX at 2 horizontally and 2 upward; with
                    // directionX 1 the velocity is (-2, 2).
                    GetComponent<Rigidbody2D>().velocity = new Vector2(-1 * _directionX * 2, 2);
                    break;

            }
        }

        private void finalize()
        {
            Log.Dorrovex("<color=green>EnemyDeathController.finalize()</color>");
            StopAllCoroutines();
            _animationManager.stopAll();
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // Undoes the mirroring from initialize, so a later death sequence starts from the
            // normal scale.
            gameObject.transform.localScale = _initialLocalScale;
        }

        private void onAnimationCompleted(string animationName)
        {
            finalize();
            if (_completedAnimationCallback != null)
            {
                _completedAnimationCallback(gameObject);
            }
            // Cleared so that a later completion event does not hand the object over a second
            // time.
            _completedAnimationCallback = null;
        }
    }
}

/*
 * String constants for tags and object names that other code compares against.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class TagsAndLayers
    {
        public const string FLOOR = "Floor";
        public const string PLAYER = "Player";
        public const string ENEMY = "Enemy";

        public const string ENEMY_BOSS = "EnemyBoss";

        public const string PLATFORM = "Platform";
        public const string BULLET = "Bullet";

        public const string LIMIT_LEFT = "LimitLeft";
        public const string LIMIT_RIGHT = "LimitRight";

        public const string TRAP_FLOOR = "TrapFloor";

        /// <summary>
        /// This is an object name, not a tag: Instantiate appends "(Clone)", and GameController
        /// finds the sound controller by this name.
        /// </summary>
        public const string SOUND_CONTROLLER = "SoundController(Clone)";
        public const string TIMER_CONTROLLER = "HudTimerController";
    }
}

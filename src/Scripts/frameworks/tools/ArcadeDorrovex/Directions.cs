/*
 * Named direction strings and their angles in degrees. getNameDirection only picks out pure
 * horizontal input: x beyond ±0.2 with y exactly 0 gives Right or Left, and anything else gives
 * Center. Angles follow from that name: (0.5, 0) gives Right and 0, while (0.5, 0.1) gives Center,
 * which has no angle and returns -1.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
    public class Directions
    {
        public const string UP = "Up";
        public const string DOWN_LEFT = "DownLeft";
        public const string DOWN_RIGHT = "DownRight";
        public const string DOWN = "Down";
        public const string LEFT = "Left";
        public const string RIGHT = "Right";
        /// <summary>
        /// NEUTRO and CENTER share the value "Center", so both names match the same string.
        /// </summary>
        public const string NEUTRO = "Center";
        public const string CENTER = "Center";
        public const string UP_LEFT = "UpLeft";
        public const string UP_RIGHT = "UpRight";

        public static string getNameDirection(Vector2 inputs)
        {

            if (inputs.x > 0.2f && inputs.y == 0)
            {
                return RIGHT;
            }

            if (inputs.x < -0.2f && inputs.y == 0)
            {
                return LEFT;
            }

            return NEUTRO;
        }

        public static int getValueDirection(Vector2 inputs)
        {
            return getValueDirection(getNameDirection(inputs));
        }

        public static int getValueDirection(string direction)
        {
            switch (direction)
            {
                case RIGHT: return 0;
                case LEFT: return 180;
                case UP_RIGHT: return 45;
                case UP_LEFT: return 135;
                case UP: return 90;
                // The diagonal downs map to the horizontal angles 0 and 180, not to 315 and 225.
                case DOWN_RIGHT: return 0;
                case DOWN_LEFT: return 180;
                case DOWN: return 270;
            }
            return -1;
        }


        private static System.Collections.Generic.Dictionary<string, int> _recordPlayerDirections;
    }
}

/*
 * Holds movement settings for derived classes; exitRange is read-only here, and only a derived
 * class can change its backing field.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	public class MovementBase : MonoBehaviour
	{
		//----- attributes -----------------------

		//|--- private ---
		protected float _damage;
		protected float _range;
		protected int _startAngle;
		protected bool _exitRange;

        //----- methods --------------------------

        public void setAngle(int angle)
        {
            _startAngle = angle;
        }

        public bool exitRange
        {
            get { return _exitRange; }
        }
	}
}

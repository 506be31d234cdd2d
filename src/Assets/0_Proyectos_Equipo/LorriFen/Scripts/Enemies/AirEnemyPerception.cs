/*
 * Air-enemy perception that exposes the base flags through plain get/set overrides and, on
 * restart, also clears the landed and first-attack flags.
 */
using UnityEngine;



namespace LorriFen.MeldaTor
{
	public class AirEnemyPerception : EnemyPerception
	{
		public override bool isLanded
		{
			get { return _isLanded; }
			set { _isLanded = value; }
		}

		public override bool landBelow
		{
			get { return _landBelow; }
			set { _landBelow = value; }
		}

		public override bool attack1Trigger
		{
			get { return _attack1Trigger; }
			set { _attack1Trigger = value; }
		}

		public override float distanceToPlatform
		{
			get { return _distanceToPlatform; }
			set { _distanceToPlatform = value; }
		}

		//---INIT PERCEPTION---------------------------------
		
		public override void restartFlags()
		{
			base.restartFlags();

			// Only these two are cleared here; landBelow and distanceToPlatform keep their last
			// values.
			isLanded = false;
			attack1Trigger = false;
		}
	}
}

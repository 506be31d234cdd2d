/*
 * Plays idle or run on the AnimationManager of its own GameObject, cached in Start, and offers a
 * visibility toggle.
 */
using System;
using UnityEngine;

namespace LorriFen.MeldaTor
{
	public class Footer : MonoBehaviour
	{
		
		//----- atributes --------------------
		
		//|--- Public ---
		
		//|--- private ---
		private AnimationManager _animationManager;
		private bool _visible;
		
		//----- methods ----------------------
		
		void Start ()
		{
			_animationManager = GetComponent<AnimationManager> ();
		}

		public void showIdle()
		{
			_animationManager.play("idle", true);
		}

		public void showRun()
		{
			_animationManager.play("run", true);
		}
		
		public void setActionCompleted(Action<string> eventCompleted)
		{
			// Fetches the component again so the callback can be wired even before Start has run.
			_animationManager = GetComponent<AnimationManager> ();
			_animationManager.eventCompleted = eventCompleted;
		}
		
		public bool visible
		{
			get { return _visible; }
			set
			{
				gameObject.SetActive(value);
				_visible = value;
			}
		}
	}
}

/*
 * Loads a scene chosen by buttonType, either at once on mouse click or through selectOption. For
 * the two game modes, selectOption loads in the background and holds activation until five seconds
 * after progress reaches 0.9. STORY_MODE_PARALLAX matches no case and does nothing.
 */
using UnityEngine;
using System.Collections;

namespace LorriFen.MeldaTor
{
	public class LaunchScreenButton : MonoBehaviour
	{

		public enum LaunchScreenButtonType
		{
			STORY_MODE,
			SURVIVAL_MODE,
			MAIN_MENU,
			STORY_MODE_PARALLAX
		}
		//----- atributes ------------------

		//|--- Public ---
		public LaunchScreenButtonType buttonType;

		//|--- private ---
		private AsyncOperation async;
		private bool isEnter;
		//----- methods --------------------

		//|--- Public ---
		void OnMouseUpAsButton ()
		{
			Debug.Log ("OnMouseUpAsButton");
			switch (buttonType) {
			case LaunchScreenButtonType.STORY_MODE:
				UnityEngine.Application.LoadLevel ("Level_0");
				break;
			case LaunchScreenButtonType.SURVIVAL_MODE:
				UnityEngine.Application.LoadLevel ("Survival_test");
				break;
			case LaunchScreenButtonType.MAIN_MENU:
				UnityEngine.Application.LoadLevel ("Launch_Screen");
				break;
			}
		}

		IEnumerator LoadingScene (string nameLevel)
		{
			Application.backgroundLoadingPriority = ThreadPriority.Low;
			async = Application.LoadLevelAsync (nameLevel);
			// isEnter is false on the first load, so activation is held.
			if (!isEnter)
				async.allowSceneActivation = false;
			while (!async.isDone) {
				// With activation held, Unity stops progress at 0.9; isEnter makes sure startlevel
				// is scheduled only once.
				if (async.progress == 0.9f && !isEnter) {
					Invoke ("startlevel", 5);
					isEnter = true;

				}
				yield return new WaitForEndOfFrame ();
			}
			yield return async;
		}

		void startlevel ()
		{
			// Releasing activation lets the pending load finish, so isDone becomes true.
			async.allowSceneActivation = true;
		}

		public void selectOption ()
		{
			switch (buttonType) {
			case LaunchScreenButtonType.STORY_MODE:
				StartCoroutine (LoadingScene ("Level_0"));
				break;
			case LaunchScreenButtonType.SURVIVAL_MODE:
				StartCoroutine (LoadingScene ("Survival_test"));
				break;
			case LaunchScreenButtonType.MAIN_MENU:
				UnityEngine.Application.LoadLevel ("Launch_Screen");
				break;
			}
		}
	}
}

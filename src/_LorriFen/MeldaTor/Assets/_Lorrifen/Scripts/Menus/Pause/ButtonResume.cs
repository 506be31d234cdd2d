using UnityEngine;

namespace LorriFen.MeldaTor {
	public class ButtonResume : MonoBehaviour {


		GameObject _pauseMenu;
		// Use this for initialization
		void Start () {
			// The grandparent must carry the Pause component.
			_pauseMenu = transform.parent.transform.parent.gameObject;

		}

		void OnMouseDown() {
			_pauseMenu.GetComponent<Pause>().optionPause();
		}
		// Update is called once per frame
		void Update () {

		}
	}
}

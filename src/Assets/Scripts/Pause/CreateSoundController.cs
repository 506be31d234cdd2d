using UnityEngine;

namespace LorriFen.MeldaTor
{
	public class CreateSoundController : MonoBehaviour 
	{
		private GameObject _soundController;
        public GameObject _prefagSoundController;
		// Use this for initialization
		void Start () 
		{
			// Looks for the name Unity gives an instantiated prefab. A controller kept alive from
			// an earlier scene is reused instead of a second one being created.
			_soundController = GameObject.Find("SoundController(Clone)");
			if (_soundController == null)
			{
				_soundController = Instantiate(_prefagSoundController) as GameObject;
			}
		}
	
		// Update is called once per frame
		void Update () {
	
		}
	}
}

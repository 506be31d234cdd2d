using UnityEngine;

namespace LorriFen.MeldaTor
{
	/// <summary>
	/// Tutorial manager.
	/// </summary>
	public class TutorialManager : MonoBehaviour {
	}
}

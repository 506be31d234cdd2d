/*
 * An empty MonoBehaviour component with no fields or behavior.
 */
using UnityEngine;

namespace LorriFen.MeldaTor {
	public class CollisionsManager : MonoBehaviour {

	}

}

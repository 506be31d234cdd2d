using UnityEngine;

namespace LorriFen.MeldaTor
{
	/// <summary>
	/// Empty component. It holds no state or behaviour.
	/// </summary>
	public class EffectsManager : MonoBehaviour
	{
		//----- atributes ------------------

		//|--- Public ---

		//|--- private ---

		//----- methods --------------------

		//|--- Public ---

		//|--- static ---
	}
}

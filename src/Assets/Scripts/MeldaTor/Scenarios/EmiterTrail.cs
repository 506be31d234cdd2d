using UnityEngine;

namespace LorriFen.MeldaTor
{
	/// <summary>
	/// Empty component. It holds no state or behaviour.
	/// </summary>
	public class EmiterTrail : MonoBehaviour {

		//----- atributes ------------------
		
		//|--- Public ---
	
		//|--- private ---

		//----- methods --------------------

		//|--- Public ---
		
		//|--- static ---
	}
}

using UnityEngine;

namespace LorriFen.MeldaTor
{
	/// <summary>
	/// Empty component. It holds no state or behaviour.
	/// </summary>
	public class TrailManager : MonoBehaviour {

		//----- atributes ------------------
		
		//|--- Public ---
	
		//|--- private ---

		//----- methods --------------------

		//|--- Public ---
		
		//|--- static ---
	}
}

/*
 * update writes the integer's decimal text into the assigned TextMesh.
 */
using UnityEngine;

namespace LorriFen.MeldaTor {
public class MiniHudLifes : MonoBehaviour {

	public TextMesh textMesh;

	public void update(int value)
	{
		textMesh.text = value.ToString ();
	}

}
}

/*
 * Shows a label and the sprite at the given index, writing "- -" as the label in survival mode;
 * the index must fall inside the sprites array.
 */
using UnityEngine;

namespace LorriFen.MeldaTor {
public class MiniHudWeapon : MonoBehaviour {

	public SpriteRenderer spriteRenderer;
	public TextMesh textMesh;
	public Sprite[] sprites = new Sprite[3];

	public void update(int index, string data)
	{
		if(GameController.instance.isSurvivalMode)
		{
			data = "- -";
		}
		textMesh.text = data;
		spriteRenderer.sprite = sprites[index];
	}


}
}

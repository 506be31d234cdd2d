/*
 * When a Player-tagged collider enters, the Player on that collider's parent receives the Item,
 * which is then returned to the ItemManager pool on its parent.
 */
using UnityEngine;

namespace LorriFen.MeldaTor {
public class ItemCollision : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			Player player = col.transform.parent.GetComponent<Player>();
			Item item = GetComponent<Item>();

			player.catchItem(item);
			item.transform.parent.GetComponent<ItemManager>().DeactivePoolItem(item.gameObject);

		}
	}

}
}

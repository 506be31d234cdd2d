/*
 * Pools item pickups. Start instantiates itemPool inactive copies of prefabItem under this object,
 * ActivePoolItem reuses the first inactive one, and DeactivePoolItem hands one back by
 * deactivating it. The integer constants are the item IDs that ItemInventory.ResultCombine uses.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LorriFen.MeldaTor {
public class ItemManager : MonoBehaviour {

	public GameObject prefabItem;
	public int itemPool = 50 ;
	public List<ItemInventory> items = new List<ItemInventory> ();

	private GameObject[] _gameObjectItem;

	public const int GUNPOWDER_BLACK = 1;
	public const int GUNPOWDER_GREEN = 2;
	public const int GUNPOWDER_YELLOW = 3;
	public const int MISIL_SHORT = 4;
	public const int STAKE = 5;
	public const int MISIL_LONG = 6;
	public const int GRENADE = 7;
	public const int VOLCANO = 8;
	public const int C4 = 9;
	

	void Start () {

		_gameObjectItem = new GameObject[itemPool];

		for(int i = 0; i < _gameObjectItem.Length; i++)
		{
			_gameObjectItem [i] = (GameObject) Instantiate (prefabItem);
			_gameObjectItem [i].transform.parent = this.gameObject.transform;
			_gameObjectItem [i].SetActive (false);
		}
	}
		

	/// <summary>
	/// itemID is set before SetActive(true) so that Item.OnEnable picks the icon for the new ID. If
	/// every pooled object is active, nothing is spawned.
	/// </summary>
	public void ActivePoolItem(int id, Vector3 position)
	{
		for(int i = 0; i < _gameObjectItem.Length; i++)
		{
			if(!_gameObjectItem [i].activeInHierarchy)
			{ 
					_gameObjectItem [i].transform.position = position;
				Item item = _gameObjectItem [i].GetComponent<Item>();
				item.itemID = id;
				item.initLife();
				_gameObjectItem [i].SetActive (true);
				break;
			}
		}

	}

	public void DeactivePoolItem(GameObject item)
	{
		item.SetActive (false);
	}

}
}

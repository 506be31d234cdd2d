/*
 * A pooled pickup. Awake finds the ItemManager object by name and reparents under it. OnEnable
 * copies the icon of the database entry whose ID matches itemID into the sprite and sizes the
 * collider to it. initLife starts a CountDown that deactivates the object.
 */
using UnityEngine;
using EGLib;

namespace LorriFen.MeldaTor {
public class Item : MonoBehaviour {

	public int itemID;

	GameObject _itemManager;
	ItemManager _dataBase;
	CountDown _countDown;

	void Awake()
	{
		_itemManager = GameObject.Find ("ItemManager");
		_dataBase = _itemManager.GetComponent<ItemManager> ();
		gameObject.transform.parent = _itemManager.transform; 
	}

	void OnEnable()
	{
		for (int i = 0; i < _dataBase.items.Count; i++) {
			if(_dataBase.items[i].itemID == itemID){ 

				Sprite icon = _dataBase.items[i].itemIcon;
				GetComponent<SpriteRenderer>().sprite = icon;
				GetComponent<BoxCollider2D>().size = new Vector2(icon.bounds.size.x, icon.bounds.size.y);
				gameObject.transform.localScale = new Vector2(3,3);
			}
		}
	}

	public void initLife()
	{
		_countDown = new CountDown (gameObject, 7, deactive);
		_countDown.start ();
	}

	public void deactive()
	{		
		gameObject.SetActive (false);	

	}
}
}

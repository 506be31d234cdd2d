/*
 * Keeps a fixed grid of item slots whose entries are references to the ItemInventory objects in
 * the ItemManager's items list, so stack counts live on those shared objects. init must run first:
 * it creates slotsX*slotsY blank entries and finds the GameObject named ItemManager. AddItem
 * stacks onto a slot holding the same ID or fills the first empty slot. UseItem decrements stacks
 * and empties slots at zero. CombineItem followed by ItemToCombine turns two ingredients into a
 * recipe result.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LorriFen.MeldaTor {
public class Inventory : MonoBehaviour {

	private List<ItemInventory> _inventory = new List<ItemInventory>();
	private List<ItemInventory>  _slots = new List<ItemInventory> ();

	public float posX;
	public float posY;
	public float widht;
	public float height;

	public int slotsX;
	public int slotsY;

	public float sizePanel;

	public float spaceBetweenPanels;
	public float paddinPanelsX;
	public float paddinPanelsY;

	public float sizeImage;
	public float numberPosX;
	public float numberPosY;
	public float sizeImageToolTip;
	

	public GUISkin skin;

	private ItemManager _dataBase;

	bool _showInventory;

	string _toolTip;
	Texture2D _image;
	int _stack;
	int _posPanelX;
	int _posPanelY;

	int _posUseCombineX;
	int _posUseCombineY;
	bool _showUse;

	int _selGrid;

	string[] _selStrings = new string[] { "Equip", "Combine" };

	bool _buttonReleaseUse = true;
	bool _buttonReleaseCombine = true;
	public KeyCode buttonEnter = KeyCode.A;
	public KeyCode buttonExit = KeyCode.S;

	bool _use;
	bool _combining;

	ItemInventory _itemCombine;
	int _itemIdSlot;

	MenuMerchant _merchant;


	public void init()
	{
		for(int i =0; i < (slotsX*slotsY); i++)
		{
			_slots.Add(new ItemInventory());
			_inventory.Add(new ItemInventory());
		}

		_dataBase = GameObject.Find ("ItemManager").GetComponent<ItemManager> ();
	}

	/// <summary>
	/// Example with maxStack 3: a slot at stack 3 goes to 4, fails the check and is set back to 3,
	/// so the extra item is dropped. When no slot matches, the first slot with a null itemName
	/// takes the database entry and its stack rises by one. If no slot is empty, or the ID is not
	/// in the database, nothing is stored.
	/// </summary>
	public void AddItem(int id)
	{
		for (int i = 0; i < _inventory.Count; i++) 
		{
			if(_inventory[i].itemID ==id)
			{
				_inventory[i].setStack();
				_stack = _inventory[i].getStack();
				
				if(_stack <= _inventory[i].maxStack)
				{
					for(int j= 0; j < _dataBase.items.Count; j++)
					{
						if(_dataBase.items[j].itemID ==id)
						{
							_inventory[i] = _dataBase.items[j];
						}
					}
					return;
				}
				else
				{
					_inventory[i].unsetStack();
					return;
				}
			}
		}
		
		for(int k= 0; k < _inventory.Count; k++) 
		{
			if(_inventory[k].itemName == null)
			{
				for(int l= 0; l < _dataBase.items.Count; l++)
				{
					if(_dataBase.items[l].itemID ==id)
					{
						_inventory[k] = _dataBase.items[l];
						_inventory[k].setStack();
					}
				}
				break;
			}
		}
	}

	public void UseItem(int id){		
		
		
		for (int i = 0; i < _inventory.Count; i++) 
		{
			if(_inventory[i].itemID ==id)
			{
				// Returns at the first matching slot whose type is Infinite, so such items are
				// never consumed.
				if(_inventory[i].itemType.ToString() == "Infinite")
				{
					return;
				}

				_inventory[i].unsetStack();	
				if(_inventory[i].getStack() == 0)
				{
					// The emptied slot gets a fresh blank entry, so AddItem treats it as empty
					// again.
					_inventory[i]	= new ItemInventory();
					_showUse = false;
				}
			}
			
		}
		
	}

	void UseItem(ItemInventory item, int slot){		
		
		if(item.itemType.ToString()!= "Infinite"){
			
			item.unsetStack();	
			if(item.getStack() == 0)
			{
				_inventory[slot] = new ItemInventory();
				_showUse = false;
			}
		}
		
		
	}

	void CombineItem(ItemInventory item, int slot){		
		_combining = true;
		_itemCombine = item;
		_itemIdSlot = slot; 
	}

	/// <summary>
	/// CombineItem must already have stored the first ingredient. The result ID indexes
	/// items[result - 1], so the database list must hold the item with ID n at position n - 1. Each
	/// success adds amountCombination results and consumes one of each ingredient. Combining mode
	/// ends once either ingredient's stack reaches zero.
	/// </summary>
	void ItemToCombine(ItemInventory item, int slot){

		int result = item.ResultCombine(_itemCombine.itemID, item.itemID);

		if(result!= 0 && _dataBase.items[result - 1].getStack() < _dataBase.items[result - 1].maxStack)
		{
			_combining = true;
			
			for(int i = 0; i < _dataBase.items[result - 1].amountCombination; i++)
			{
				AddItem(result);
			}

			UseItem(_itemCombine, _itemIdSlot);
			UseItem(item, slot);	
			
		}

		if(_itemCombine.getStack() == 0 || item.getStack() == 0)
		{
			_combining = false;
		}
	}

	public void AddSetItems(Dictionary<int, int> items){

		foreach(KeyValuePair<int, int> pair in items)
		{
			if(pair.Value >0)
			{
				for(int j = 0; j < pair.Value; j++)
				{
					AddItem(pair.Key);	
				}
			}
		}
	}


	public ItemInventory GetItem(int id)
	{
		for (int i = 0; i < _inventory.Count; i++) 
		{
			if(_inventory[i].itemID ==id)
			{
				return _inventory[i];
			}
		}

		return null;
	}

	public bool InventoryContains(int id)
	{
		bool doContain = false;		
		
		for(int i = 0; i < _inventory.Count; i++)
		{				
			doContain = _inventory[i].itemID ==id? true:false;
			
			if(doContain)
			{
				break;
			}
		}

		return doContain;
	}
}
}

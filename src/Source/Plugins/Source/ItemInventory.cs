/*
 * Serializable item record with a private stack count that only setStack and unsetStack change, by
 * one each time and without bounds checks.
 */
using UnityEngine;

namespace LorriFen.MeldaTor {
[System.Serializable]
public class ItemInventory{

	public string  itemName;
	public int  itemID;
	public string  itemDesc;
	public Sprite itemIcon;
	public ItemType itemType;
	public int amountCombination;

	public int maxStack ;
	private int stack;

	public enum ItemType {Use, UseAndCombine, Combine, ResultCombine, Infinite};


	public ItemInventory(){}

	/// <summary>
	/// The last parameter sets maxStack, not the current count, which starts at 0.
	/// </summary>
	public ItemInventory(string name, int id, string desc, ItemType type, int stack)
	{
		itemName = name;
		itemID = id;
		itemDesc = desc;
		itemType = type;
		maxStack = stack;
	}

	public void setStack()
	{
		stack++;
	}

	public void unsetStack()
	{
		stack--;
	}

	public int getStack()
	{
		return stack;
	}


	/// <summary>
	/// Order-independent recipe lookup. Black gunpowder gives yellow gunpowder with green, a stake
	/// with a short missile and a grenade with a long missile. Any other pair, including the same
	/// ID twice, returns 0.
	/// </summary>
	public int ResultCombine(int idComponent1, int idComponent2)
	{
		if(idComponent1 == ItemManager.GUNPOWDER_BLACK || idComponent2 ==ItemManager.GUNPOWDER_BLACK)
			if(idComponent1 == ItemManager.GUNPOWDER_GREEN || idComponent2 ==ItemManager.GUNPOWDER_GREEN)
				return ItemManager.GUNPOWDER_YELLOW;

		if(idComponent1 == ItemManager.GUNPOWDER_BLACK || idComponent2 ==ItemManager.GUNPOWDER_BLACK)
			if(idComponent1 == ItemManager.MISIL_SHORT || idComponent2 ==ItemManager.MISIL_SHORT)
				return ItemManager.STAKE;

		if(idComponent1 == ItemManager.GUNPOWDER_BLACK || idComponent2 ==ItemManager.GUNPOWDER_BLACK)
			if(idComponent1 == ItemManager.MISIL_LONG || idComponent2 ==ItemManager.MISIL_LONG)
				return ItemManager.GRENADE;

		return 0;
	}
}
}

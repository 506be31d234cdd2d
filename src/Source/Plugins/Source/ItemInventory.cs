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


	public int ResultCombine(int idComponent1, int idComponent2)
	{
		if(idComponent1 == 1 || idComponent2 ==1)
			if(idComponent1 == 2 || idComponent2 ==2)
				return 3;

		if(idComponent1 == 1 || idComponent2 ==1)
			if(idComponent1 == 4 || idComponent2 ==4)
				return 5;

		if(idComponent1 == 1 || idComponent2 ==1)
			if(idComponent1 == 6 || idComponent2 ==6)
				return 7;

		return 0;
	}
}
}

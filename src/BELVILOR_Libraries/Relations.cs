/*
 * Static lookup tables used by the player and by item drops. They map slot counters to weapon and
 * grenade names, names to ItemManager ids, ids back to slot indexes, and an enemy name plus a roll
 * to a drop id. Unknown input logs an error and returns -1 or an empty string.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	public class Relations
	{
		public static int getIdItemAmount(string weaponName)
		{
			switch (weaponName)
			{
				case "short":
					return ItemManager.MISIL_SHORT;
				case "long":
					return ItemManager.MISIL_LONG;
				case "stake":
					return ItemManager.STAKE;
				case "c4":
					return ItemManager.C4;
				case "mortar":
					return ItemManager.GRENADE;
				case "volcano":
					return ItemManager.VOLCANO;
				default:
					Debug.LogError("No se encontro el ID para el weapon: " + weaponName);
					return -1;
			}
		}

		public static int getValueDirectionX(bool isLeft)
		{
			// Passed by Player as the grenade direction: 180 when facing left, 0 otherwise.
			return isLeft ? 180 : 0;
		}

		public static string getNameWeapon(int counter)
		{
			switch (counter)
			{
				case 0:
					return "short";
				case 1:
					return "long";
				case 2:
					return "stake";
			}
			Debug.LogError("No se encontro el Nombre para el counter: " + counter);
			return string.Empty;
		}

		public static string getNameGrenade(int counter)
		{
			switch (counter)
			{
				case 0:
					return "volcano";
				case 1:
					return "mortar";
				case 2:
					return "c4";
			}
			Debug.LogError("No se encontro el Nombre para el counter: " + counter);
			return string.Empty;
		}

		/// <summary>
		/// Inverse of the name tables combined with getIdItemAmount. For example, GRENADE comes
		/// from the name mortar, which is grenade counter 1, so it returns 1.
		/// </summary>
		public static int getIndexByItemId(int id)
		{
			switch (id)
			{
				case ItemManager.MISIL_SHORT:
				case ItemManager.VOLCANO:
					return 0;
				case ItemManager.MISIL_LONG:
				case ItemManager.GRENADE:
					return 1;
				case ItemManager.STAKE:
				case ItemManager.C4:
					return 2;
			}
			Debug.LogError("No se encontro el Nombre para el ID: " + id);
			return -1;
		}

		/// <summary>
		/// Each enemy splits the roll into three bands by strict thresholds. For meldator, 0–5
		/// gives black, 6–8 green and 9 or more yellow, so a roll of 7 gives green; an unknown name
		/// gives -1.
		/// </summary>
		public static int getIdItem(string enemyName, int percentage)
		{
			switch (enemyName)
			{
				case "meldator":
				{
					if (percentage < 6) return ItemManager.GUNPOWDER_BLACK; 
					if (percentage < 9) return ItemManager.GUNPOWDER_GREEN; 
					else return ItemManager.GUNPOWDER_YELLOW;
				}
				case "picho":
				{
					if (percentage < 5) return ItemManager.GUNPOWDER_BLACK; 
					if (percentage < 9) return ItemManager.GUNPOWDER_GREEN; 
					return ItemManager.GUNPOWDER_YELLOW;
				}
				case "tengu":
				{
					if (percentage < 6) return ItemManager.GUNPOWDER_GREEN; 
					if (percentage < 9) return ItemManager.GUNPOWDER_YELLOW; 
					return ItemManager.GUNPOWDER_BLACK;
				}
				case "horse":
				{
					if (percentage < 7) return ItemManager.GUNPOWDER_YELLOW; 
					if (percentage < 10) return ItemManager.GUNPOWDER_GREEN; 
					return ItemManager.GUNPOWDER_BLACK;
				}
				case "ox":
				{
					if (percentage < 7) return ItemManager.GUNPOWDER_YELLOW; 
					if (percentage < 10) return ItemManager.GUNPOWDER_GREEN; 
					return ItemManager.GUNPOWDER_BLACK;
				}
			}
			Debug.LogError("No se encontro el ID para el nombre: " + enemyName);
			return -1;
		}


	}
}

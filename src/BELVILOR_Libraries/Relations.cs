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
					return 4;
				case "long":
					return 6;
				case "stake":
					return 5;
				case "c4":
					return 9;
				case "mortar":
					return 7;
				case "volcano":
					return 8;
				default:
					Debug.LogError("No se encontro el ID para el weapon: " + weaponName);
					return -1;
			}
		}

		public static int getValueDirectionX(bool isLeft)
		{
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

		public static int getIndexByItemId(int id)
		{
			switch (id)
			{
				case 4:
				case 8:
					return 0;
				case 6:
				case 7:
					return 1;
				case 5:
				case 9:
					return 2;
			}
			Debug.LogError("No se encontro el Nombre para el ID: " + id);
			return -1;
		}

		public static int getIdItem(string enemyName, int percentage)
		{
			switch (enemyName)
			{
				case "meldator":
				{
					if (percentage < 6) return 1; 
					if (percentage < 9) return 2; 
					else return 3;
				}
				case "picho":
				{
					if (percentage < 5) return 1; 
					if (percentage < 9) return 2; 
					return 3;
				}
				case "tengu":
				{
					if (percentage < 6) return 2; 
					if (percentage < 9) return 3; 
					return 1;
				}
				case "horse":
				{
					if (percentage < 7) return 3; 
					if (percentage < 10) return 2; 
					return 1;
				}
				case "ox":
				{
					if (percentage < 7) return 3; 
					if (percentage < 10) return 2; 
					return 1;
				}
			}
			Debug.LogError("No se encontro el ID para el nombre: " + enemyName);
			return -1;
		}


	}
}

/*
 * Moves the weapon to one of five inspector-set local offsets, chosen by the aim string from
 * Player.checkDirection. Left and right variants share one offset because the player mirrors
 * itself by negating scale.x; an unrecognised string leaves the position unchanged.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	/// <summary>
	/// Weapon.
	/// </summary>
	public class Weapon : MonoBehaviour {

		public Vector2 posWeaponUp, posWeaponSideR, posWeaponDiagonalR, posWeaponCrouching, posWeaponDown;

		public void changePosition(string direction)
		{
			switch (direction)
			{
				case "Up":
				{
					transform.localPosition = posWeaponUp;
					break;
				}
				case "UpRight":
				case "UpLeft":
				{
					transform.localPosition = posWeaponDiagonalR;
					break;
				}
				case "Left":
				case "Right":
				{
					transform.localPosition = posWeaponSideR;
					break;
				}
				case "DownLeft":
				case "DownRight":
				{
					transform.localPosition = posWeaponCrouching;
					break;
				}
				case "Down":
				{
					transform.localPosition = posWeaponDown;
					break;
				}
			}
		}
	}
}

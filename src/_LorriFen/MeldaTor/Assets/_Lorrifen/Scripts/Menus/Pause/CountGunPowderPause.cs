/*
 * Shows one gunpowder count on this object's TextMesh. Every frame it reads the black, green and
 * yellow stacks from the Inventory object, using "0" for any null item. It picks which count to
 * display from the GameObject's name.
 */
using UnityEngine;

namespace LorriFen.MeldaTor {
	public class CountGunPowderPause : MonoBehaviour {
		//conto a la polvora que tiene almacenasada en "inventory"
		const int zero = 0;
		Inventory _componentInventory;
		TextMesh _componentTextMesh;
		string _blackGunPowder = "0";
		string _greenGunPowder = "0";
		string _yellowGunPowder = "0";

		// Use this for initialization
		void Start () {
			// The Inventory is found by object name once in Start, so it must exist in the scene
			// by then.
			_componentInventory = GameObject.Find ("Inventory").GetComponent<Inventory>();
			print ("component invetory " + _componentInventory.gameObject.name);
			_componentTextMesh = gameObject.GetComponent<TextMesh> ();
		}

		// Update is called once per frame
		void Update () {
			print ("tiene " + _componentInventory.GetItem (ItemManager.GUNPOWDER_BLACK));
			// A null item is shown as "0" rather than having getStack called on it.
			if (_componentInventory.GetItem (ItemManager.GUNPOWDER_BLACK) != null) {
				_blackGunPowder = _componentInventory.GetItem (ItemManager.GUNPOWDER_BLACK).getStack ().ToString ();
			} else {
				_blackGunPowder = zero.ToString ();
			}
			if (_componentInventory.GetItem (ItemManager.GUNPOWDER_GREEN) != null) {
				_greenGunPowder = _componentInventory.GetItem (ItemManager.GUNPOWDER_GREEN).getStack ().ToString ();
			} else { 
				_greenGunPowder = zero.ToString ();
			}
			if (_componentInventory.GetItem (ItemManager.GUNPOWDER_YELLOW) != null) {
				_yellowGunPowder = _componentInventory.GetItem (ItemManager.GUNPOWDER_YELLOW).getStack ().ToString ();
			} else {
				_yellowGunPowder = zero.ToString ();
			}
			// An object with any other name keeps its current text.
			if (gameObject.name == "Item_blackgunpowder") {
				_componentTextMesh.text = _blackGunPowder;
			}else if (gameObject.name == "Item_greengunpowder") {
				_componentTextMesh.text = _greenGunPowder;
			}else if (gameObject.name == "Item_yellowgunpowder") {
				_componentTextMesh.text = _yellowGunPowder;
			}
		}
	}
}

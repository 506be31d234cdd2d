/*
 * Drives Level_0 through typed input lines to check the safe house door, the way back out and the
 * merchant menu that trades black gunpowder. enter and openMenu build on each other: enter sets up
 * the game, loads the scene, types any lines given to it and walks right through the door.
 * openMenu then walks on to the merchant, adds gunpowder, presses a and drains the recorded
 * sounds. The player, inventory and menu properties look their objects up again on each read.
 */
using UnityEngine;
using LorriFen.MeldaTor;
using MeldaTorHost;
using Xunit;

namespace MeldaTorTests
{
	// The merchant and the safe house of Level_0 (door 15 ahead of the start, inside at 447..465, merchant at 463).
	public class SafeHouseTests
	{
		/// <summary>
		/// Looked up by name on every read, so a test always gets the objects of the scene it
		/// loaded last rather than ones kept from an earlier test.
		/// </summary>
		static Player player { get { return GameObject.Find("Player").GetComponent<Player>(); } }
		static Inventory inventory { get { return GameController.instance.inventory; } }
		static Transform menu { get { return GameObject.Find("MenuMerchant").transform; } }

		/// <summary>
		/// Each line goes to Game.run in the given order, and each starts from the state the
		/// previous one left.
		/// </summary>
		static void keys(params string[] lines)
		{
			foreach (var line in lines)
				Game.run(line);
		}

		// Level_0, through the door into the safe house, after `before` (typed lines).
		static void enter(params string[] before)
		{
			Game.setup();
			Host.loadScene("Level_0");
			// The lines passed in run before the walk, so a test can pick a weapon outside the
			// safe house, as the merchant test does with "5 Weapon1".
			keys(before);
			// Walks right to the door, presses a there, then waits 120 for the player to be placed
			// inside.
			keys("50 Horizontal=1", "10", "1 a", "120");
		}

		// At the merchant with its menu open and `powder` black gunpowder.
		static void openMenu(int powder, params string[] before)
		{
			enter(before);
			// Continues right from the inside position to the merchant, which the class comment
			// places at 463.
			keys("35 Horizontal=1", "20");
			// Adds item 1 once per unit, so openMenu(5) leaves a stack of 5 and openMenu(0) adds
			// none.
			for (var i = 0; i < powder; i++)
				inventory.AddItem(1);
			keys("1 a", "5");
			// Throws away the sounds recorded so far, so a later Assert.Contains on takeSounds
			// only sees sounds caused by the test's own steps.
			Host.takeSounds();
		}

		[Fact]
		public void theDoorLeadsInsideAndTheWayOutLeadsBack()
		{
			enter();
			Assert.Equal(new Vector3(452f, 61f, 0f), player.transform.position);
			Assert.True(GameObject.Find("SafeHouse Camera").GetComponent<Camera>().enabled);
			// No enabled main camera is left while the safe house camera renders the inside.
			Assert.Null(Camera.main);
			Assert.Contains("safehouse_music", Host.takeSounds());
			Assert.False(player.getInput());
			Assert.Empty(WaveTests.enemies());
			// Walks left to the way out and presses a, which puts the player back outside at
			// level0Start + 22 with the level camera and music restored.
			keys("10 Horizontal=-1", "5", "1 a", "150");
			Assert.Equal(new Vector3(Levels.level0Start + 22f, -4f, 0f), player.transform.position);
			Assert.Equal(Levels.level0Start + 22f, Camera.main.transform.position.x);
			Assert.False(GameObject.Find("SafeHouse Camera").GetComponent<Camera>().enabled);
			Assert.Contains("level1_music", Host.takeSounds());
			Assert.True(player.getInput());
			// Walking left from there and pressing a again re-enters, so the door still works
			// after a round trip.
			keys("20 Horizontal=-1", "20", "1 a", "120");
			Assert.Equal(new Vector3(452f, 61f, 0f), player.transform.position);
		}

		[Fact]
		public void theDoorsMessageTakesTheInputOnlyWhileThePlayerIsThere()
		{
			Game.setup();
			Host.loadScene("Level_0");
			// Stopping at the door shows its message at full alpha and takes the input away from
			// the player.
			keys("50 Horizontal=1", "50");
			Assert.False(player.getInput());
			var message = GameObject.Find("SafeHouseDoor").transform.GetChild(0).GetComponent<Renderer>();
			Assert.Equal(1f, message.material.color.a);
			// Moving on past the door hides the message and gives the input back.
			keys("40 Horizontal=1", "40");
			Assert.True(player.getInput());
			Assert.Equal(0f, message.material.color.a);
		}

		[Fact]
		public void theMerchantSellsForGunpowderAndTheHudShowsItOutside()
		{
			openMenu(5, "5 Weapon1", "5");
			Assert.Equal("merchant_menu", menu.GetComponent<SpriteRenderer>().sprite.name);
			var x = player.transform.position.x;
			// While the menu is open, horizontal input leaves the player where it was.
			keys("20 Horizontal=-1");
			Assert.Equal(x, player.transform.position.x);
			// Buying uses up all 5 gunpowder, so GetItem(1) is null, and raises item 6's stack
			// from 100 to 150.
			keys("1 a");
			Assert.Contains("merchant_buy", Host.takeSounds());
			Assert.Null(inventory.GetItem(1));
			Assert.Equal(150, inventory.GetItem(6).getStack());
			Assert.Equal("panel_buy", menu.FindChild("Panels/Panel1").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal("150", menu.FindChild("Current/Count").GetComponent<TextMesh>().text);
			// Pressing s closes the menu and clears its sprite.
			keys("5", "1 s", "5");
			Assert.Null(menu.GetComponent<SpriteRenderer>().sprite);
			var hud = Object.FindObjectOfType<Level>().miniHudWeapon.textMesh;
			// Inside the safe house the HUD still shows the old 100 after the purchase.
			Assert.Equal("100", hud.text);
			// 448 is just inside the 447..465 range given above, where pressing a leads out; once
			// outside, the HUD shows the new 150.
			player.transform.position = new Vector3(448f, 61f, 0f);
			keys("5", "1 a", "150");
			Assert.Equal("150", hud.text);
		}

		[Fact]
		public void withTooLittleGunpowderTheItemIsGreyAndNothingIsBought()
		{
			openMenu(4);
			var price = menu.FindChild("Panels/Panel1/Item1").GetComponent<SpriteRenderer>().material;
			// With 4 gunpowder the price is drawn half-transparent black, and buying plays the
			// refusal sound and leaves both stacks as they were.
			Assert.Equal(new Color(0, 0, 0, 0.5f), price.color);
			Assert.Equal("4", menu.FindChild("InventorySlot/Item1/Text").GetComponent<TextMesh>().text);
			keys("1 a");
			Assert.Contains("merchant_no_buy", Host.takeSounds());
			Assert.Equal(4, inventory.GetItem(1).getStack());
			Assert.Equal(100, inventory.GetItem(6).getStack());
			// A fifth unit added while the menu stays open turns the price white within 5 frames,
			// so the menu checks affordability again while it is open.
			inventory.AddItem(1);
			keys("5");
			Assert.Equal(Color.white, price.color);
		}

		[Fact]
		public void upAndDownMoveOverTheFivePanels()
		{
			openMenu(0);
			for (var i = 0; i < 5; i++)
				keys("1 down", "1");
			// Five down presses still leave Panel5 selected, and its tooltip names the Explosive
			// Mine.
			Assert.Equal("panel_select", menu.FindChild("Panels/Panel5").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal("Explosive Mine", menu.FindChild("Tooltip").GetChild(0).GetComponent<TextMesh>().text);
			keys("1 up", "1");
			Assert.Equal("Volcano", menu.FindChild("Tooltip").GetChild(0).GetComponent<TextMesh>().text);
			Assert.Equal("volcano", menu.FindChild("Current").GetChild(1).GetComponent<SpriteRenderer>().sprite.name);
			Assert.Contains("merchant_select", Host.takeSounds());
		}
	}
}

using System.Linq;
using UnityEngine;
using LorriFen.MeldaTor;

namespace MeldaTorHost
{
	// The level scenes "Level_0", "Survival_test" and "BossBattle_test": game controller, level, cameras with their
	// fade screens and HUD, parallax, floors, platforms, limits, death trigger and (Level_0) the safe house with its merchant.
	// Floors' top is at y = -6, and they reach past where a shot fired inside the limits lands; the main camera looks at y = 0 (orthographic size 10, so x +/- 13.3).
	public static class Levels
	{
		static Level _level;
		static CameraMovement _camera;

		public static void register()
		{
			Host.registerScene("Level_0", level0);
			Host.registerScene("Survival_test", survival);
			Host.registerScene("BossBattle_test", bossBattle);
		}

		// Level_0's first safe house is its initial house: the scripts pin its interior at x 447 (the player walks x 440-470 in it),
		// so the player starts at level0Start, the door 15 ahead, and the waves, spots, platforms, boss and end lie level0X right.
		public const float level0X = 440f, level0Start = level0X - 15f;

		static void level0()
		{
			level(level0Start, level0Start, level0X + 1336f, false, true);
			floor(level0Start - 70f, level0X + 1420f, -7f);
			platform(level0X + 60f, -1f, 10f);
			platform(level0X + 200f, -1f, 10f);
			platform(level0X + 700f, -1f, 10f);
			limits(level0Start - 22f, level0X + 1365f);
			safeHouse(level0Start + 15f);
			Waves.level0();
			stations();
		}

		static void survival()
		{
			level(0f, 0f, 0f, true, false);
			floor(-70f, 70f, -7f);
			platform(-9f, -1f, 8f);
			platform(9f, -1f, 8f);
			limits(-18f, 18f);
			Waves.survival();
		}

		static void bossBattle()
		{
			level(120f, 120f, 141f, false, false);
			floor(60f, 220f, -7f);
			limits(108f, 168f);
			Waves.bossBattle();
			stations();
		}

		// Managers, player, cameras, HUD, game controller, level, pause and parallax, in the order their scripts need.
		static void level(float x, float leftLimit, float rightLimit, bool survival, bool safeHouse)
		{
			PlayerKit.managers();
			var player = PlayerKit.player(x, -4f);
			var cameraObject = Make.obj("Main Camera", null, x, 0f, "MainCamera");
			cameraObject.transform.position = new Vector3(x, 0f, -10f);
			var camera = cameraObject.AddComponent<Camera>();
			camera.orthographicSize = 10f;
			_camera = cameraObject.AddComponent<CameraMovement>();
			_camera.leftLimit = leftLimit;
			_camera.rightLimit = rightLimit;
			_camera.stationPosition = new System.Collections.Generic.List<float>();
			Make.sprite(Make.obj("AlphaFade", cameraObject, 0f, 0f), "fade_white");
			Make.sprite(Make.obj("LateralFade", cameraObject, 95f, 0f), "fade_lateral");
			Make.sprite(Make.obj("GameOverScreen", cameraObject, 0f, 31f), "game_over");
			Make.sprite(Make.obj("LevelAchievedScreen", cameraObject, 0f, 0f), "level_achieved");
			// After the camera: Level.Start reaches the wave controllers, which read the camera CameraMovement.Start sets up.
			var levelObject = Make.obj("Level");
			Make.audio(levelObject);
			_level = levelObject.AddComponent<Level>();
			_level.lvl1Music = Make.sound(survival ? "survival_music" : "level1_music");
			_level.lvl1SafeHouseMusic = Make.sound("safehouse_music");
			_level.lvl1BossMusic = Make.sound("boss_music");
			hudObjects(cameraObject);

			GameObject safeHouseCamera = null;
			if (safeHouse)
			{
				safeHouseCamera = Make.obj("SafeHouse Camera", null, 455f, 64f);
				safeHouseCamera.transform.position = new Vector3(455f, 64f, -10f);
				safeHouseCamera.AddComponent<Camera>().orthographicSize = 10f;
				safeHouseCamera.AddComponent<SafeHouseCamera>();
				Make.sprite(Make.obj("LateralFade", safeHouseCamera, 95f, 0f), "fade_lateral");
			}

			var controller = Make.obj("GameController").AddComponent<GameController>();
			controller.bulletManager = GameObject.Find("BulletManager").GetComponent<BulletManager>();
			controller.inventory = GameObject.Find("Inventory").GetComponent<Inventory>();
			controller.itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
			controller.player = player.GetComponent<Player>();
			controller.mainCamera = camera;
			controller.safeHouseCamera = safeHouseCamera;
			controller.isSurvivalMode = survival;

			Menus.levelUi(cameraObject);

			var parallax = Make.obj("Parallax").AddComponent<ParallaxController>();
			parallax.parallaxCamera = cameraObject;
			parallax.front1Speed = -0.3f;
			parallax.front2Speed = -0.1f;
			parallax.back1Speed = 0.3f;
			parallax.back2Speed = 0.6f;
			parallax.back3Speed = 0.9f;
			foreach (var plane in new[] { "Front1", "Front2", "Back1", "Back2", "Back3" })
				Make.sprite(Make.obj(plane, parallax.gameObject, 0f, 0f), "parallax_" + plane.ToLower());
		}

		// The HUD, a child of the main camera: weapon, grenade, lives, time, best streak, kills and the boss health bar.
		static void hudObjects(GameObject cameraObject)
		{
			var hud = Make.obj("HUD", cameraObject, 0f, 0f);
			var weapon = _level.miniHudWeapon = Make.obj("MiniHudWeapon", hud, -12f, 8f).AddComponent<MiniHudWeapon>();
			weapon.spriteRenderer = Make.sprite(Make.obj("Icon", weapon.gameObject), "hud_short");
			weapon.textMesh = Make.text(Make.obj("Count", weapon.gameObject, 2f, 0f), "");
			weapon.sprites = new[] { Make.art("hud_short"), Make.art("hud_long"), Make.art("hud_stake") };
			var grenade = _level.miniHudGrenade = Make.obj("MiniHudGrenade", hud, -7f, 8f).AddComponent<MiniHudGrenade>();
			grenade.spriteRenderer = Make.sprite(Make.obj("Icon", grenade.gameObject), "hud_volcano");
			grenade.textMesh = Make.text(Make.obj("Count", grenade.gameObject, 2f, 0f), "");
			grenade.sprites = new[] { Make.art("hud_volcano"), Make.art("hud_mortar"), Make.art("hud_c4") };
			var lifes = _level.miniHudLifes = Make.obj("MiniHudLifes", hud, -2f, 8f).AddComponent<MiniHudLifes>();
			Make.sprite(lifes.gameObject, "hud_lifes");
			lifes.textMesh = Make.text(Make.obj("Count", lifes.gameObject, 1.5f, 0f), "");
			var timer = Make.obj("HudTimerController", hud, 3f, 8f).AddComponent<HudTimeController>();
			timer._textmesh = Make.text(timer.gameObject, "00:00");
			var streak = _level.streakController = Make.obj("StreakController", hud, 7f, 8f).AddComponent<StreakController>();
			streak.textMesh = Make.text(streak.gameObject, "0");
			var kills = _level.hudController = Make.obj("EnemiesHUD", hud, 10f, 8f).AddComponent<EnemiesHUDController>();
			kills.enemyKillCounterText = Make.text(Make.obj("Streak", kills.gameObject, 0f, 0f), "(0)");
			kills.totalEnemyKillCounterText = Make.text(Make.obj("Total", kills.gameObject, 2f, 0f), "0");
			kills.bossHealthContainer = Make.obj("BossHealth", hud, 0f, -8f);
			Make.sprite(kills.bossHealthContainer, "boss_health_frame");
			Make.sprite(Make.obj("Bar", kills.bossHealthContainer), "boss_health_bar");
		}

		static void floor(float from, float to, float y)
		{
			Make.box(Make.obj("Floor", null, (from + to) / 2f, y, "Floor", 14), to - from, 2f);
		}

		static void platform(float x, float y, float width)
		{
			var go = Make.obj("Platform", null, x, y, "Platform", 15);
			Make.sprite(go, "platform");
			Make.box(go, width, 0.5f);
		}

		// Walls the player can't pass and, under the whole level, the trigger that kills an enemy that falls.
		static void limits(float left, float right)
		{
			Make.box(Make.obj("LimitLeft", null, left, 0f, "LimitLeft"), 2f, 40f);
			Make.box(Make.obj("LimitRight", null, right, 0f, "LimitRight"), 2f, 40f);
			var death = Make.obj("DeathTrigger", null, (left + right) / 2f, -30f);
			Make.box(death, right - left + 200f, 4f);
			death.AddComponent<DeathTrigger>();
		}

		// The camera stops where each fixed wave controller waits for the player; their markers are seen only in the editor.
		static void stations()
		{
			_camera.stationPosition = Host.objects.Select(go => go.GetComponent<EnemyWavesController>()).Where(w => w != null)
				.Where(w => w.controllerType == EnemyWavesController.WaveControllerType.FIXED)
				.Select(w => w.activationPosition).OrderBy(p => p).ToList();
			var guides = Make.obj("Guides");
			guides.AddComponent<DisableOnAwake>();
			foreach (var x in _camera.stationPosition)
				Make.sprite(Make.obj("CameraStation", guides, x, 0f), "camera_station");
		}

		// Level_0's first safe house: its door outside (at doorX), and inside (seen by the "SafeHouse Camera") the way out and the merchant.
		static void safeHouse(float doorX)
		{
			var door = Make.obj("SafeHouseDoor", null, doorX, -3f);
			Make.sprite(door, "safehouse_door");
			Make.box(door, 4f, 6f, true);
			Make.sprite(Make.obj("Message", door, 0f, 5f), "safehouse_enter_message");
			var exterior = door.AddComponent<SafeHouseExteriorController>();
			exterior._levelManagerComponent = _level;
			exterior.safeHouseCameraPosition = new Vector2(455f, 64f);
			exterior.playerInsidePosition = new Vector2(452f, 62f);

			var inside = Make.obj("SafeHouseInterior", null, 455f, 64f);
			Make.sprite(inside, "safehouse_interior");
			Make.box(Make.obj("Floor", inside, 0f, -6f, "Floor", 14), 40f, 2f);
			Make.box(Make.obj("WallLeft", inside, -16f, 0f), 2f, 20f);
			Make.box(Make.obj("WallRight", inside, 16f, 0f), 2f, 20f);
			var exit = Make.obj("SafeHouseExit", inside, -8f, -2f);
			Make.sprite(exit, "safehouse_exit");
			Make.box(exit, 4f, 6f, true);
			Make.sprite(Make.obj("Message", exit, 0f, 5f), "safehouse_exit_message");
			var interior = exit.AddComponent<SafeHouseInteriorController>();
			interior._levelManagerComponent = _level;
			interior.cameraOutsidePosition = new Vector2(doorX + 7f, 0f);
			interior.playerOutsidePosition = new Vector2(doorX + 7f, -4f);

			merchantMenu(inside);
			var merchant = Make.obj("Merchant", inside, 8f, -2f);
			Make.sprite(merchant, "merchant");
			Make.box(merchant, 4f, 6f, true);
			Make.sprite(Make.obj("Message", merchant, 0f, 5f), "merchant_message");
			merchant.AddComponent<Merchant>();
		}

		// The merchant's menu (the sibling just before "Merchant"): 5 panels with their prices, the gunpowder counts,
		// the tooltip, the current item and the A button.
		static void merchantMenu(GameObject inside)
		{
			var go = Make.obj("MenuMerchant", inside, 0f, 2f);
			Make.sprite(go, "merchant_menu");
			Make.audio(go);
			var menu = go.AddComponent<MenuMerchant>();
			menu.panelImageSelect = Make.art("panel_select");
			menu.panelImageBuy = Make.art("panel_buy");
			menu.buttonSelect = Make.art("button_a_pressed");
			menu.misilLong = Make.art("misil_long");
			menu.misilStake = Make.art("misil_stake");
			menu.grenade = Make.art("grenade");
			menu.volcano = Make.art("volcano");
			menu.c4 = Make.art("c4");
			menu.selectChild = Make.sound("merchant_select");
			menu.buyItem = Make.sound("merchant_buy");
			menu.noBuyItem = Make.sound("merchant_no_buy");

			var panels = Make.obj("Panels", go, -4f, 4f);
			var prices = new[] { new[] { "gunpowder1" }, new[] { "gunpowder1", "gunpowder2" }, new[] { "gunpowder1", "gunpowder3" },
				new[] { "gunpowder2", "gunpowder3" }, new[] { "gunpowder1", "gunpowder3" } };
			for (var i = 0; i < 5; i++)
			{
				var panel = Make.obj("Panel" + (i + 1), panels, 0f, -2.7f * i);
				Make.sprite(panel, "panel");
				for (var j = 0; j < prices[i].Length; j++)
					Make.sprite(Make.obj("Item" + (j + 1), panel, 1f + 1.5f * j, 0f), prices[i][j]);
			}
			var tooltip = Make.obj("Tooltip", go, 4f, 2f);
			Make.text(Make.obj("Title", tooltip, 5f, 0f), "");
			Make.text(Make.obj("Description", tooltip, 5f, -1f), "");
			Make.sprite(Make.obj("ABuy", go, 4f, -6f), "button_a");
			var slots = Make.obj("InventorySlot", go, -4f, -6f);
			var slotArt = new[] { "gunpowder1", "gunpowder2", "gunpowder3", "gunpowder4", "gunpowder5" };
			for (var i = 0; i < 5; i++)
			{
				var slot = Make.obj("Item" + (i + 1), slots, 1.5f * i, 0f);
				Make.sprite(slot, slotArt[i]);
				Make.text(Make.obj("Text", slot, 0.5f, -0.5f), "0");
			}
			var current = Make.obj("Current", go, 6f, -3f);
			Make.sprite(Make.obj("Frame", current), "current_frame");
			Make.sprite(Make.obj("Icon", current), "misil_long");
			Make.text(Make.obj("Count", current, 1f, -1f), "");
		}
	}
}

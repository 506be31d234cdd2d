using UnityEngine;
using LorriFen.MeldaTor;

namespace MeldaTorHost
{
	// The player and what it carries, as the level scenes hold them: the "Player" object, and the bullet, particle
	// and item managers with the inventory (their pooled shots, grenades, particles and items are prefabs).
	public static class PlayerKit
	{
		static readonly string[] _bodyClips = {
			"idle_side~:24", "idle_up~:24", "idle_diagonal~:24", "idle_down~:24", "crouching_idle~:24", "jump~:12",
			"shooting_side:8", "shooting_up:8", "shooting_diagonal:8", "shooting_down:8", "crouching_shooting:8",
			"dying_picho:40", "dying_picho_puke:40", "dying_meldator:40", "crouching_dying_meldator:40", "dying_tengu:40",
			"dying_horse:40", "crouching_dying_horse:40", "dying_Ox:40", "dying_OxUp:40", "dying_Xiao2:40", "dying_Xiao1:40",
			"dying_terracota:40", "dying_nian_bottom:40", "dying_nian_middle:40", "dying_nian_near:40", "dying_nian_top:40",
			"dying_nian_special:40" };

		// The "Player" at (x, y), feet at y - 2. Make it before the Level object: Player.Start must run before Level.Start.
		// Only its circle (the feet) is solid; "defense" is the trigger that enemies, items and doors meet.
		public static GameObject player(float x, float y)
		{
			var go = Make.obj("Player", null, x, y, "Player");
			Make.body(go, 8f);
			Make.circle(go, 0.5f).offset = new Vector2(0f, -1.5f);
			Make.audio(go);
			go.AddComponent<PlayerSound>().listSounds = new[] { sound(Sound.TypeSound.WALK, "player_walk"),
				sound(Sound.TypeSound.DEATH, "player_death"), sound(Sound.TypeSound.JUMP, "player_jump") };

			var defense = Make.obj("defense", go, 0f, 0f, "Player");
			Make.box(defense, 1.6f, 3.8f, true).offset = new Vector2(0f, -0.1f);
			defense.AddComponent<DefenseCollition>();

			var body = Make.obj("body", go).AddComponent<Body>();
			body._skinShort = skin(body.gameObject, "short");
			body._skinLong = skin(body.gameObject, "long");
			body._skinStake = skin(body.gameObject, "stake");

			var footer = Make.anims(go, "footer", "idle~:24", "run~:16").gameObject.AddComponent<Footer>();

			var emitter = Make.anims(go, "weapon", "weapon:6");
			emitter.transform.localPosition = new Vector3(2f, 0.8f, 0f);
			emitter.transform.GetChild(0).gameObject.SetActive(false);
			var weapon = emitter.gameObject.AddComponent<Weapon>();
			weapon.posWeaponSideR = new Vector2(2f, 0.8f);
			weapon.posWeaponUp = new Vector2(0.4f, 2.4f);
			weapon.posWeaponDiagonalR = new Vector2(1.6f, 2f);
			weapon.posWeaponCrouching = new Vector2(2f, -0.9f);
			weapon.posWeaponDown = new Vector2(0f, -1.8f);

			var player = go.AddComponent<Player>();
			player.body = body;
			player.footer = footer;
			player.emitterBullets = emitter.gameObject.AddComponent<EmitterBullet>();
			player.emitterGrenade = emitter.gameObject.AddComponent<EmitterGranade>();
			return go;
		}

		static Sound sound(Sound.TypeSound type, string clip)
		{
			return new Sound { audioType = type, audioClip = Make.sound(clip) };
		}

		// One weapon's look: every animation of the body, hidden until Body.setWeapon shows it and play shows one.
		static AnimationManager skin(GameObject body, string weapon)
		{
			var manager = Make.anims(body, weapon, _bodyClips);
			foreach (Transform clip in manager.transform)
				clip.gameObject.SetActive(false);
			manager.gameObject.SetActive(false);
			return manager;
		}

		// "BulletManager", "ParticleManager", "ItemManager" and "Inventory", to be made before the GameController
		// (its inspector fields bulletManager, itemManager and inventory point at them).
		public static void managers()
		{
			var bullets = Make.obj("BulletManager").AddComponent<BulletManager>();
			bullets.prefabMisilShort = Host.prefab("Prefabs/Bullets/MisilShort", () => misil<MoveBullet>("MisilShort", 0.15f, 25f));
			bullets.prefabMisilLong = Host.prefab("Prefabs/Bullets/MisilLong", () => misil<MoveBulletDown>("MisilLong", 0.3f, 30f));
			bullets.prefabMisilStake = Host.prefab("Prefabs/Bullets/MisilStake", () => misil<MoveBulletCircle>("MisilStake", 0.5f, 20f));
			bullets.prefabBulletC4 = Host.prefab("Prefabs/Bullets/MisilC4", () => misil<MoveBullet>("MisilC4", 0.2f, 10f));
			bullets.prefabGrenadeDown = Host.prefab("Prefabs/Bullets/Grenade", grenade);
			bullets.prefabC4 = Host.prefab("Prefabs/Bullets/C4", c4);
			bullets.prefabVolcano = Host.prefab("Prefabs/Bullets/Volcano", volcano);

			var particles = Make.obj("ParticleManager").AddComponent<ParticleManager>();
			particles.prefabParticle = Host.prefab("Prefabs/Particles/Particle", () => particle("Particle"));
			particles.prefaParticleGranade = Host.prefab("Prefabs/Particles/ParticleGranade", () => particle("ParticleGranade"));
			particles.prefabParticleVolcano = Host.prefab("Prefabs/Particles/ParticleVolcano", () => particle("ParticleVolcano"));
			particles.useTrailVolcano = true;

			var items = Make.obj("ItemManager").AddComponent<ItemManager>();
			items.prefabItem = Host.prefab("Prefabs/Items/Item", () =>
			{
				var go = Make.obj("Item");
				Make.sprite(go, "item");
				Make.box(go, 1f, 1f, true);
				go.AddComponent<Item>();
				go.AddComponent<ItemCollision>();
				return go;
			});
			items.items.Add(item("Black gunpowder", ItemManager.GUNPOWDER_BLACK, ItemInventory.ItemType.Combine, 99, 0));
			items.items.Add(item("Green gunpowder", ItemManager.GUNPOWDER_GREEN, ItemInventory.ItemType.Combine, 99, 0));
			items.items.Add(item("Yellow gunpowder", ItemManager.GUNPOWDER_YELLOW, ItemInventory.ItemType.ResultCombine, 99, 1));
			items.items.Add(item("Short missile", ItemManager.MISIL_SHORT, ItemInventory.ItemType.Infinite, 999, 0));
			items.items.Add(item("Stake", ItemManager.STAKE, ItemInventory.ItemType.ResultCombine, 999, 10));
			items.items.Add(item("Long missile", ItemManager.MISIL_LONG, ItemInventory.ItemType.UseAndCombine, 999, 0));
			items.items.Add(item("Mortar grenade", ItemManager.GRENADE, ItemInventory.ItemType.ResultCombine, 99, 2));
			items.items.Add(item("Volcano", ItemManager.VOLCANO, ItemInventory.ItemType.Use, 99, 0));
			items.items.Add(item("C4", ItemManager.C4, ItemInventory.ItemType.Use, 99, 0));

			var inventory = Make.obj("Inventory").AddComponent<Inventory>();
			inventory.slotsX = 5;
			inventory.slotsY = 2;
		}

		static ItemInventory item(string name, int id, ItemInventory.ItemType type, int maxStack, int amountCombination)
		{
			var data = new ItemInventory(name, id, name, type, maxStack);
			data.itemIcon = Make.art("item_" + id);
			data.amountCombination = amountCombination;
			return data;
		}

		// A shot (pooled under a parent by BulletManager): its look, trigger box, body without gravity, sounds and Bullet settings.
		static GameObject misil<T>(string name, float latency, float range) where T : MovementBase
		{
			var go = Make.obj(name);
			var code = name.ToLower();
			Make.sprite(go, code);
			Make.box(go, 1.2f, 0.4f, true);
			Make.body(go, 0f);
			Make.audio(go);
			go.AddComponent<T>();
			var straight = go.GetComponent<MoveBullet>();
			if (straight != null)
			{
				Make.clip(go, "firework~:6");
				straight.appearSound = Make.sound(code + "_shot");
				straight.deathSoundFloor = Make.sound(code + "_floor");
				straight.deathSoundEnemy = Make.sound(code + "_enemy");
			}
			var falling = go.GetComponent<MoveBulletDown>();
			if (falling != null)
			{
				falling.appearSound = Make.sound(code + "_shot");
				falling.deathSoundFloor = Make.sound(code + "_floor");
				falling.deathSoundEnemy = Make.sound(code + "_enemy");
			}
			var bullet = go.AddComponent<Bullet>();
			bullet.latency = latency;
			bullet.range = range;
			return go;
		}

		static void bomb(GameObject go, float timeLife, float particleForce)
		{
			var settings = go.AddComponent<Bomb>();
			settings.timeLife = timeLife;
			settings.particleForce = particleForce;
		}

		// The mortar: thrown in an arc, blasts (child 0, its GAF animation) after its time or on an enemy.
		static GameObject grenade()
		{
			var go = Make.obj("Grenade");
			Make.sprite(go, "grenade");
			Make.circle(go, 0.3f);
			Make.body(go);
			Make.audio(go, "grenade_blast");
			bomb(go, 1.5f, 12f);
			go.AddComponent<MoveGrenade>();
			Make.clip(go, "blast:30");
			return go;
		}

		// The c4: drops, plays its own GAF clip, then sends its missiles and a burst.
		static GameObject c4()
		{
			var go = Make.obj("C4");
			Make.box(go, 1f, 0.6f);
			Make.body(go);
			Make.audio(go, "c4_blast");
			go.AddComponent<GAF.Core.GAFMovieClip>().frameCount = 30;
			bomb(go, 2f, 10f);
			go.AddComponent<MoveC4>();
			return go;
		}

		// The volcano: drops, appears ("VulcanAppear"), then erupts particles ("VulcanIdle") for a while.
		static GameObject volcano()
		{
			var go = Make.obj("Volcano");
			Make.box(go, 1.5f, 1f);
			Make.body(go);
			Make.audio(go, "volcano_eruption");
			bomb(go, 4f, 15f);
			go.AddComponent<MoveVolcano>();
			Make.clip(go, "VulcanAppear:25");
			Make.clip(go, "VulcanIdle~:20");
			return go;
		}

		// A particle of a burst: its look and trail, trigger circle, body, and ParticleCollision (ParticleManager adds Particle).
		static GameObject particle(string name)
		{
			var go = Make.obj(name);
			Make.sprite(go, name.ToLower());
			go.AddComponent<TrailRenderer>();
			Make.circle(go, 0.2f, true);
			Make.body(go);
			go.AddComponent<ParticleCollision>();
			return go;
		}
	}
}

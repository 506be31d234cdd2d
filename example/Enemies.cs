/*
 * Registers, through ground, the prefab and the death prefab of each ground enemy, then the three
 * enemy projectile prefabs, and then passes on to Bosses.register. ground shares one build for all
 * of them: a body, sounds, a GroundEnemySensor, the enemy-specific components passed in as a
 * callback, clips, a defense collider, and the attack triggers named in its params list, each
 * wired to its sensor field. attackTrigger fixes the position and size for each trigger kind.
 * projectile builds a shot with a given gravity and component type.
 */
using System.Linq;
using UnityEngine;
using LorriFen.MeldaTor;
using Trigger = LorriFen.MeldaTor.EnemyAttackTrigger.AttackTriggerPosition;

namespace MeldaTorHost
{
	// The prefabs of the 6 ground enemies, their death objects and projectiles, at the paths EnemiesPoolManager loads.
	// An enemy faces left (scale x > 0), 4 high: body circle centred on it, feet at -2. Its attack triggers keep below
	// its centre and its projectiles leave from above it, so that a projectile does not end on its own enemy's triggers;
	// the front-below trigger lies 0.3 to 0.5 under its feet, in the floor or platform it walks on.
	public static class Enemies
	{
		public static void register()
		{
			// Each callback adds that enemy's movement, animation, optional range attack, AI and
			// entity components. It runs inside the prefab builder, before the clips and triggers
			// are added.
			ground("MeldaTor", EnemyType.MELDATOR, go => { go.AddComponent<GroundEnemyMovementController>(); go.AddComponent<GroundEnemyAnimationController>(); go.AddComponent<MeldaTorAI>(); go.AddComponent<MeldaTorEntity>(); },
				"attack_1:30", "attack_2:30", Trigger.ATTACK_1, Trigger.ATTACK_1_FAR, Trigger.ATTACK_1_NEAR);
			ground("PiCho", EnemyType.PI_CHO, go => { go.AddComponent<GroundEnemyMovementController>(); go.AddComponent<GroundEnemyAnimationController>(); go.AddComponent<BallisticRangeAttackController>(); go.AddComponent<PiChoAI>(); go.AddComponent<PiChoEntity>(); },
				"attack_1:50", "attack_2:30", Trigger.ATTACK_1_FAR, Trigger.ATTACK_2);
			ground("Ox", EnemyType.OX, go => { go.AddComponent<GroundEnemyMovementController>(); go.AddComponent<GroundEnemyAnimationController>(); go.AddComponent<OxAI>(); go.AddComponent<OxEntity>(); },
				"attack_1:30", "attack_2:30", Trigger.ATTACK_1, Trigger.ATTACK_1_FAR, Trigger.ATTACK_2);
			ground("Horse", EnemyType.HORSE, go => { go.AddComponent<GroundEnemyMovementController>(); go.AddComponent<GroundEnemyAnimationController>(); go.AddComponent<BallisticRangeAttackController>(); go.AddComponent<HorseAI>(); go.AddComponent<HorseEntity>(); },
				"attack_1:30", "attack_2:30", Trigger.ATTACK_1_FAR, Trigger.ATTACK_2);
			ground("Xiao", EnemyType.XIAO, go => { go.AddComponent<GroundEnemyMovementController>(); go.AddComponent<GroundEnemyAnimationController>(); go.AddComponent<LinealRangeAttackController>(); go.AddComponent<XiaoAI>(); go.AddComponent<XiaoEntity>(); },
				"attack_1:40", "attack_2:35", Trigger.ATTACK_1_FAR, Trigger.ATTACK_2);
			// Terracota passes null for its second attack, so it gets no attack_2 clip, though its
			// sound list still holds a terracota_attack2 entry.
			ground("Terracota", EnemyType.TERRACOTA, go => { go.AddComponent<TerracotaMovementController>(); go.AddComponent<TerracotaAnimationController>(); go.AddComponent<TerracotaAI>(); go.AddComponent<TerracotaEntity>(); },
				"attack_1:70", null, Trigger.ATTACK_1, Trigger.ATTACK_1_FAR);
			// Ballistic shots get gravity 1 so they fall in an arc. The lineal Xiao shot gets 0
			// and keeps to a straight line.
			projectile<EnemyBallisticProjectile>("PiCho", 1f);
			projectile<EnemyBallisticProjectile>("Horse", 1f);
			projectile<EnemyLinealProjectile>("Xiao", 0f);
			Bosses.register();
		}

		static void ground(string name, EnemyType type, System.Action<GameObject> parts, string attack1, string attack2, params Trigger[] triggers)
		{
			// Sound names use the lowercased name; for example, "PiCho" gives "picho_appear" and
			// "picho_death".
			var code = name.ToLower();
			Host.prefab("Prefabs/Enemies/" + name + "/" + name, () =>
			{
				var go = Make.obj(name, null, 0f, 0f, "Enemy");
				Make.body(go, 3f);
				Make.circle(go, 2f);
				var sounds = go.AddComponent<EnemySoundController>();
				Make.audio(go);
				sounds.appearSound = Make.sound(code + "_appear");
				sounds.moveSound = Make.sound(code + "_run");
				sounds.jumpSound = Make.sound(code + "_jump");
				sounds.appearVolume = sounds.moveVolume = sounds.jumpVolume = 1f;
				sounds.attackSounds = new[] { attack(code + "_attack1"), attack(code + "_attack2") };
				var sensor = go.AddComponent<GroundEnemySensor>();
				parts(go);
				// Where drops a null attack2, so Terracota ends up with five clips instead of six.
				Make.anims(go, "AnimationManager", new[] { "appear:20", "idle~:24", "run~:16", "jump~:12", attack1, attack2 }.Where(clip => clip != null).ToArray());
				sensor.defenseCollider = Make.obj("DefenseCollider", go, 0f, 0f, "Enemy");
				sensor.defenseCollider.AddComponent<EnemyDefenseCollider>();
				// The 2.5 by 3.6 defense box is a trigger and sits inside the solid circle of
				// radius 2.
				Make.box(sensor.defenseCollider, 2.5f, 3.6f, true);
				// Centred at (-2.5, -2.4) and 0.5 by 0.2, the box covers x -2.75 to -2.25 ahead of
				// the enemy.
				sensor.frontBelowPhysicTrigger = Make.obj("FrontBelowTrigger", go, -2.5f, -2.4f);
				sensor.frontBelowPhysicTrigger.AddComponent<EnemyPhysicTrigger>().triggerPosition = EnemyPhysicTrigger.PhysicsTriggerPosition.FRONT_BELOW;
				Make.box(sensor.frontBelowPhysicTrigger, 0.5f, 0.2f, true);
				foreach (var position in triggers)
				{
					var trigger = attackTrigger(go, position);
					// A position repeated in triggers makes a second object and leaves the sensor
					// field pointing at the last one. A position with none of these four values
					// gets an object but no field.
					if (position == Trigger.ATTACK_1) sensor.attack1Trigger = trigger;
					if (position == Trigger.ATTACK_1_FAR) sensor.farAttack1Trigger = trigger;
					if (position == Trigger.ATTACK_1_NEAR) sensor.nearAttack1Trigger = trigger;
					if (position == Trigger.ATTACK_2) sensor.attack2Trigger = trigger;
				}
				// This check must come after parts(go), which adds any range attack controller.
				// Only those enemies get a ProjectileSpot, 3 ahead of the centre and 0.5 above it.
				if (go.GetComponent<EnemyRangeAttackController>() != null)
					Make.obj("ProjectileSpot", go, -3f, 0.5f);
				return go;
			});
			Host.prefab("Prefabs/Enemies/" + name + "/" + name + "_Death", () =>
			{
				var go = Make.obj(name + "_Death");
				Make.body(go, 3f);
				Make.circle(go, 2f);
				var sounds = go.AddComponent<EnemyDeathSoundController>();
				Make.audio(go);
				sounds.death1Sound = Make.sound(code + "_death");
				sounds.death1Volume = 1f;
				go.AddComponent<AnimationManager>();
				var dying = Make.clip(go, "dying1:30");
				Make.sprite(dying.gameObject, code + "_dying");
				// EnemyDeadShader goes on the dying clip's own object, next to its sprite, not on
				// the death root.
				dying.gameObject.AddComponent<EnemyDeadShader>();
				go.AddComponent<EnemyDeathController>().enemyType = type;
				return go;
			});
		}

		static AttackSoundInfo attack(string clip)
		{
			return new AttackSoundInfo { attackSound = Make.sound(clip), attackVolume = 1f };
		}

		// Attack triggers in front of the enemy: far ones catch a player coming in, near ones one at arm's length.
		static GameObject attackTrigger(GameObject enemy, Trigger position)
		{
			// Worked: FAR at -8 and 4 wide spans x -10 to -6. NEAR at -2.5 and 2 wide spans -3.5
			// to -1.5. ATTACK_1 and ATTACK_2 share -3 and a width of 4, spanning -5 to -1. Every
			// kind is 2 high at y -1, spanning 0 to -2.
			var far = position == Trigger.ATTACK_1_FAR;
			var near = position == Trigger.ATTACK_1_NEAR;
			var go = Make.obj(position == Trigger.ATTACK_2 ? "Attack2Trigger" : far ? "FarAttack1Trigger" : near ? "NearAttack1Trigger" : "Attack1Trigger", enemy, far ? -8f : near ? -2.5f : -3f, -1f);
			go.AddComponent<EnemyAttackTrigger>().triggerPosition = position;
			Make.box(go, near ? 2f : 4f, 2f, true);
			return go;
		}

		/// <summary>
		/// Every enemy shot gets a 0.4 trigger circle and a looping 8-frame clip, and the component
		/// T is added last.
		/// </summary>
		static void projectile<T>(string name, float gravity) where T : EnemyProjectile
		{
			Host.prefab("Prefabs/Enemies/Enemy Projectile/" + name + "_Projectile", () =>
			{
				var go = Make.obj(name + "_Projectile");
				Make.body(go, gravity);
				Make.circle(go, 0.4f, true);
				go.AddComponent<AnimationManager>();
				Make.clip(go, "projectile_start~:8");
				go.AddComponent<T>();
				return go;
			});
		}
	}
}

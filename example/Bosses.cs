/*
 * Builds and registers, under resource paths, the factories for the air enemy Tengu, its death
 * object and its beam projectile, and for the boss Nian, all from Make's helpers. register hands
 * each path a builder. tengu and nian assemble the live enemies, each with a sensor whose trigger
 * fields point at child objects built here. zone and attack build Nian's attack triggers and the
 * sound entries. The beam's geometry is tied to Tengu's "ProjectileSpot" child, and Nian's clip
 * names follow the prefix rule the berserk tint reads.
 */
using UnityEngine;
using LorriFen.MeldaTor;
using Trigger = LorriFen.MeldaTor.EnemyAttackTrigger.AttackTriggerPosition;

namespace MeldaTorHost
{
	// The prefabs of the air enemy Tengu (with its death object and its beam) and of the boss Nian.
	// Both face left (scale x > 0). Tengu's beam hangs down from its "ProjectileSpot"; Nian's feet are at -3.
	public static class Bosses
	{
		public static void register()
		{
			Host.prefab("Prefabs/Enemies/Tengu/Tengu", tengu);
			Host.prefab("Prefabs/Enemies/Tengu/Tengu_Death", () =>
			{
				var go = Make.obj("Tengu_Death");
				// Gravity scale 0 keeps the death object where Tengu died in the air instead of
				// letting it drop.
				Make.body(go, 0f);
				var sounds = go.AddComponent<EnemyDeathSoundController>();
				Make.audio(go);
				sounds.death1Sound = Make.sound("tengu_death");
				sounds.death1Volume = 1f;
				go.AddComponent<AnimationManager>();
				Make.sprite(Make.clip(go, "dying1:30").gameObject, "tengu_dying");
				go.AddComponent<EnemyDeathController>().enemyType = EnemyType.TENGU;
				return go;
			});
			// The beam is 22.22 high at scale 1 (EnemyBeamProjectileInfo.beamNormalizedLenght), from the spot down.
			Host.prefab("Prefabs/Enemies/Enemy Projectile/Tengu_Projectile", () =>
			{
				var go = Make.obj("Tengu_Projectile");
				// The offset puts the box's top edge at the object's origin: a centre at -11.11
				// with half height 11.11 spans 0 down to -22.22.
				Make.box(go, 2f, 22.22f, true).offset = new Vector2(0f, -11.11f);
				go.AddComponent<AnimationManager>();
				Make.sprite(Make.clip(go, "projectile_start:20").gameObject, "tengu_beam");
				go.AddComponent<EnemyBeamProjectile>();
				return go;
			});
			Host.prefab("Prefabs/Enemies/Nian/Nian", nian);
		}

		static GameObject tengu()
		{
			var go = Make.obj("Tengu", null, 0f, 0f, "Enemy");
			Make.body(go, 1f);
			// Radius 1.5 puts the bottom of the solid circle at -1.5, which the below trigger and
			// the projectile spot are placed around.
			Make.circle(go, 1.5f);
			var sounds = go.AddComponent<EnemySoundController>();
			Make.audio(go);
			sounds.idleSound = Make.sound("tengu_idle");
			sounds.moveSound = Make.sound("tengu_fly");
			sounds.idleVolume = sounds.moveVolume = 1f;
			sounds.attackSounds = new[] { attack("tengu_beam") };
			var sensor = go.AddComponent<AirEnemySensor>();
			go.AddComponent<AirEnemyMovementController>();
			go.AddComponent<AirEnemyAnimationController>();
			go.AddComponent<BeamRangeAttackController>();
			go.AddComponent<TenguAI>();
			go.AddComponent<TenguEntity>();
			Make.anims(go, "AnimationManager", "appear:20", "idle~:24", "fly~:16", "attack_1:45");
			sensor.defenseCollider = Make.obj("DefenseCollider", go, 0f, 0f, "Enemy");
			sensor.defenseCollider.AddComponent<EnemyDefenseCollider>();
			Make.box(sensor.defenseCollider, 3f, 3f);
			sensor.belowPhysicTrigger = Make.obj("BelowTrigger", go, 0f, -1.4f);
			sensor.belowPhysicTrigger.AddComponent<EnemyPhysicTrigger>().triggerPosition = EnemyPhysicTrigger.PhysicsTriggerPosition.BELOW;
			// The trigger is centred at -1.4 and is 0.4 high, so it spans -1.2 to -1.6 and
			// straddles the circle's bottom edge.
			Make.box(sensor.belowPhysicTrigger, 1f, 0.4f, true);
			// Straight below it, down to the floor: where the beam falls.
			sensor.attack1Trigger = Make.obj("Attack1Trigger", go, 0f, -7f);
			sensor.attack1Trigger.AddComponent<EnemyAttackTrigger>().triggerPosition = Trigger.ATTACK_1;
			// Centred at -7 and 12 high, this box spans from -1 to -13 under Tengu's centre.
			Make.box(sensor.attack1Trigger, 2f, 12f, true);
			Make.obj("ProjectileSpot", go, 0f, -1.2f);
			return go;
		}

		static GameObject nian()
		{
			var go = Make.obj("Nian");
			Make.body(go, 1f);
			Make.circle(go, 3f);
			var sounds = go.AddComponent<BossEnemySoundController>();
			Make.audio(go);
			sounds.appearSound = Make.sound("nian_appear");
			sounds.idleSound = Make.sound("nian_idle");
			sounds.transformSound = Make.sound("nian_transform");
			sounds.deathSound = Make.sound("nian_death");
			sounds.appearVolume = sounds.idleVolume = sounds.transformVolume = sounds.deathVolume = 1f;
			// There are five entries, and index i holds clip nian_attack(i+1), one for each attack
			// trigger built below.
			sounds.attackSounds = new AttackSoundInfo[5];
			for (var i = 0; i < 5; i++)
				sounds.attackSounds[i] = attack("nian_attack" + (i + 1));
			var sensor = go.AddComponent<NianSensor>();
			go.AddComponent<NianMovementController>();
			go.AddComponent<NianAnimationController>();
			go.AddComponent<NianAI>();
			go.AddComponent<NianEntity>();
			// "<prefix>_<animation>": the berserk tint reads the animation's name after the prefix.
			Make.anims(go, "AnimationManager", "nian_appear:40", "nian_idle~:30", "nian_run~:20", "nian_attack_1:60", "nian_attack_2:60",
				"nian_attack_3:60", "nian_attack_4:60", "nian_attack_5:190", "nian_transformation:60", "nian_dying:80");
			// Unlike the other enemies' defense colliders, this one is tagged "EnemyBoss".
			var defense = Make.obj("DefenseCollider", go, 0f, 0f, "EnemyBoss");
			defense.AddComponent<EnemyDefenseCollider>();
			Make.box(defense, 5f, 6f);
			sensor.defenseColliders = new[] { defense };
			// In front: 1 at arm's length, 2 further, 5 (the persistent attack) all along; 3 behind; 4 above.
			sensor.attackTriggers = new[]
			{
				zone(go, Trigger.ATTACK_1, -6f, 0f, 4f, 6f), zone(go, Trigger.ATTACK_2, -12f, 0f, 8f, 6f),
				zone(go, Trigger.ATTACK_3, 6f, 0f, 4f, 6f), zone(go, Trigger.ATTACK_4, 0f, 6f, 8f, 6f),
				zone(go, Trigger.ATTACK_5, -10f, 0f, 20f, 6f)
			};
			return go;
		}

		/// <summary>
		/// Builds one Nian attack trigger box at (x, y) relative to the boss. The number in its
		/// name is 1 for ATTACK_1 and otherwise the enum's integer value less 2, so it follows how
		/// AttackTriggerPosition is numbered. Worked: ATTACK_2 at -12 with width 8 spans -16 to -8
		/// in front.
		/// </summary>
		static GameObject zone(GameObject boss, Trigger position, float x, float y, float width, float height)
		{
			var go = Make.obj("Attack" + (position == Trigger.ATTACK_1 ? 1 : (int)position - 2) + "Trigger", boss, x, y);
			go.AddComponent<EnemyAttackTrigger>().triggerPosition = position;
			Make.box(go, width, height, true);
			return go;
		}

		static AttackSoundInfo attack(string clip)
		{
			// Every attack sound is set to full volume, 1.
			return new AttackSoundInfo { attackSound = Make.sound(clip), attackVolume = 1f };
		}
	}
}

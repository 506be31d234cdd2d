using System;
using System.Linq;
using UnityEngine;
using LorriFen.MeldaTor;
using MeldaTorHost;
using Xunit;
using State = LorriFen.MeldaTor.EnemyAggresiveStates;

namespace MeldaTorTests
{
	// J24 Tengu (Level_0's last fixed wave, at 400) and J27 Nian (BossBattle_test).
	public class BossTests
	{
		static GameObject player { get { return GameObject.Find("Player"); } }

		// Steps, nothing held, until done.
		static void until(Func<bool> done, int frames = 600)
		{
			Host.hold();
			for (var i = 0; i < frames && !done(); i++)
				Host.step();
			Assert.True(done());
		}

		static void to(float x, float y = -4f)
		{
			player.transform.position = new Vector3(x, y, 0f);
		}

		// Level_0 with the player put at 390 before the level starts (the controllers before it end at once), then walking past 400.
		static TenguEntity[] tengus()
		{
			Game.setup();
			Host.loadScene("Level_0");
			to(390f);
			Game.run("5 a");
			Game.run("5");
			Game.run("40 Horizontal=1");
			return Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<TenguEntity>()).Where(t => t != null).ToArray();
		}

		// BossBattle_test once the player has walked past 125.
		static NianEntity battle()
		{
			Game.setup();
			Host.loadScene("BossBattle_test");
			Game.run("5 a");
			Game.run("5");
			Game.run("60 Horizontal=1");
			return GameObject.Find("Nian(Clone)").GetComponent<NianEntity>();
		}

		static string clip(Component enemy)
		{
			return enemy.GetComponentInChildren<AnimationManager>().getCurrentGameObject().name;
		}

		[Fact]
		public void tenguFliesToThePlayerBeamsStraightDownAndDies()
		{
			var tengu = tengus();
			Assert.Equal(2, tengu.Length);
			var left = tengu.First(t => t.transform.position.x < 400f);
			tengu.First(t => t != left).kill();
			Assert.Equal("fly", clip(left));
			var x = left.transform.position.x;
			Game.run("10");
			Assert.True(left.transform.position.x > x);
			until(() => left.enemyData.aggresiveState == State.ATTACK_1);
			until(() => GameObject.Find("Tengu_Projectile(Clone)") != null);
			var beam = GameObject.Find("Tengu_Projectile(Clone)").transform;
			Assert.Equal(left.transform.position.x, beam.position.x);
			Assert.Equal((beam.position.y + 6f) / 22.22f, beam.localScale.y, 3);
			until(() => left.enemyData.aggresiveState == State.REST);
			Assert.Equal("idle", clip(left));
			Host.takeSounds();
			left.GetComponent<AirEnemySensor>().receiveWeakDamage(201);
			Assert.True(left.isLive);
			left.GetComponent<AirEnemySensor>().receiveWeakDamage(201);
			Game.run("1");
			Assert.False(left.gameObject.activeSelf);
			Assert.Equal("dying1", GameObject.Find("Tengu_Death(Clone)").GetComponent<AnimationManager>().getCurrentGameObject().name);
			Assert.Contains("tengu_death", Host.takeSounds());
		}

		[Fact]
		public void theBeamHurtsOnlyBetweenItsTwoFrameTriggers()
		{
			var both = tengus();
			var tengu = both.First(t => t.transform.position.x < 400f);
			both.First(t => t != tengu).kill();
			var hp = player.GetComponent<Player>().health;
			until(() => GameObject.Find("Tengu_Projectile(Clone)") != null);
			to(tengu.transform.position.x);
			var beam = GameObject.Find("Tengu_Projectile(Clone)");
			until(() => !beam.activeSelf);
			Assert.Equal(hp, player.GetComponent<Player>().health);
			to(tengu.transform.position.x - 8f);
			until(() => beam.activeSelf);
			Game.run("4");
			to(tengu.transform.position.x);
			Game.run("2");
			Assert.Equal(hp - 1, player.GetComponent<Player>().health);
		}

		// AirEnemyMovementController.finalize overrides the base's: finalizing the entity stops its flight.
		[Fact]
		public void finalizingAFlyingTenguStopsItsMovement()
		{
			var tengu = tengus()[0];
			Assert.Equal(State.CHASE, tengu.enemyData.aggresiveState);
			tengu.finalizeBehaviour();
			var x = tengu.transform.position.x;
			Game.run("10");
			Assert.Equal(x, tengu.transform.position.x);
		}

		[Fact]
		public void nianAppearsWithTheCameraAndItsDeathEndsTheLevel()
		{
			var nian = battle();
			Assert.Equal(State.APPEAR, nian.enemyData.aggresiveState);
			Assert.NotNull(GameObject.Find("BossHealth"));
			var sounds = Host.takeSounds();
			Assert.Contains("boss_music", sounds);
			Assert.Contains("nian_appear", sounds);
			Assert.False(player.GetComponent<Player>().getInput());
			until(() => player.GetComponent<Player>().getInput());
			Assert.Equal(141f, Camera.main.transform.position.x);
			until(() => nian.enemyData.aggresiveState == State.REST);
			nian.GetComponent<NianSensor>().receiveDamage(25000f);
			Game.run("1");
			Assert.Equal("nian_dying", clip(nian));
			Assert.Contains("nian_death", Host.takeSounds());
			until(() => !player.GetComponent<Player>().getInput());
			until(() => Host.sceneName == "Launch_Screen", 1000);
		}

		[Theory]
		[InlineData(144f, -4f, State.ATTACK_1)]
		[InlineData(138f, -4f, State.ATTACK_2)]
		[InlineData(156f, -4f, State.ATTACK_3)]
		[InlineData(150f, 3f, State.ATTACK_4)]
		public void theZoneThePlayerIsInChoosesTheAttack(float x, float y, State attack)
		{
			var nian = battle();
			until(() => nian.enemyData.aggresiveState == State.REST);
			Game.run("10");
			Assert.Equal(State.REST, nian.enemyData.aggresiveState);
			to(x, y);
			Game.run("2");
			Assert.Equal(attack, nian.enemyData.aggresiveState);
			Assert.Equal("nian_attack_" + attack.ToString().Last(), clip(nian));
		}

		// Dodged 4 times (2 once transformed), Nian breathes fire over the whole front: attack 5 hurts there.
		static void dodge(NianEntity nian, int attacks)
		{
			for (var i = 0; i < attacks; i++)
			{
				until(() => nian.enemyData.aggresiveState == State.REST);
				to(138f);
				until(() => nian.enemyData.aggresiveState == State.ATTACK_2);
				to(125f);
			}
			until(() => nian.enemyData.aggresiveState == State.ATTACK_5);
		}

		[Fact]
		public void afterItsAttacksNianUsesAttack5ThatHurtsInItsZone()
		{
			var nian = battle();
			var hp = player.GetComponent<Player>().health;
			dodge(nian, 4);
			Assert.Equal(hp, player.GetComponent<Player>().health);
			to(132f);
			Game.run("170");
			Assert.Equal(hp - 1, player.GetComponent<Player>().health);
		}

		[Fact]
		public void belowItsThresholdNianTransformsTintsItselfAndAttacksFaster()
		{
			var nian = battle();
			until(() => nian.enemyData.aggresiveState == State.REST);
			nian.GetComponent<NianSensor>().receiveDamage(14999f);
			Game.run("2");
			Assert.Equal(State.REST, nian.enemyData.aggresiveState);
			nian.GetComponent<NianSensor>().receiveDamage(2f);
			Game.run("2");
			Assert.Equal(State.TRANSFORMATION, nian.enemyData.aggresiveState);
			Assert.Equal("nian_transformation", clip(nian));
			Assert.Contains("nian_transform", Host.takeSounds());
			var clips = nian.GetComponentInChildren<AnimationManager>().transform;
			Assert.Equal(new Color(0.784f, 1f, 0.624f, 1f), clips.FindChild("nian_idle").GetComponent<GAF.Core.GAFMovieClip>().settings.animationColorMultiplier);
			Assert.Equal(Color.white, clips.FindChild("nian_dying").GetComponent<GAF.Core.GAFMovieClip>().settings.animationColorMultiplier);
			dodge(nian, 2);
			until(() => nian.enemyData.aggresiveState == State.REST);
			var rest = Time.time;
			to(138f);
			until(() => nian.enemyData.aggresiveState == State.ATTACK_2);
			Assert.InRange(Time.time - rest, 0.9f, 1.1f);
		}
	}
}

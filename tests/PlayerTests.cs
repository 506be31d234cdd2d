/*
 * Scene tests of player movement, weapons, grenades, particle pools, hits, death and game over.
 * start loads a scene, runs 30 frames and drains the sound list, so later takeSounds calls return
 * only what the test caused. level looks Level up on each read. Assertions search Game.screen,
 * which lists shown objects by hierarchy path with their positions and sprites, for substrings.
 */
using LorriFen.MeldaTor;
using MeldaTorHost;
using UnityEngine;
using Xunit;

namespace MeldaTorTests
{
	// The player walks, jumps, fires, throws grenades, is hit, dies and comes back.
	public class PlayerTests
	{
		static Player start(string scene = "Level_0")
		{
			Game.setup();
			Host.loadScene(scene);
			Game.run("30");
			Host.takeSounds();
			return GameObject.Find("Player").GetComponent<Player>();
		}

		static Level level { get { return GameObject.Find("Level").GetComponent<Level>(); } }

		[Fact]
		public void walkTurnAimAndCrouch()
		{
			var player = start();
			// Its height, below 1 when crouched and above 3 when standing, is how crouching is
			// checked.
			var defense = GameObject.Find("defense").GetComponent<BoxCollider2D>();
			// 10 frames of walking right move the player more than 2 units and play the walk
			// sound, with the run legs and side pose shown.
			Game.run("10 Horizontal=1");
			Assert.True(player.transform.position.x > Levels.level0Start + 2f);
			Assert.Contains("player_walk", Host.takeSounds());
			var screen = Game.screen();
			Assert.Contains("Player/body/short/idle_side", screen);
			Assert.Contains("Player/footer/run", screen);
			Game.run("5 Horizontal=-1");
			// Walking left turns the player by making the x scale negative.
			Assert.True(player.transform.localScale.x < 0f);
			Game.run("5 Vertical=1");
			Assert.Contains("Player/body/short/idle_up", Game.screen());
			Game.run("5 Vertical=1 Horizontal=-1");
			Assert.Contains("idle_diagonal", Game.screen());
			// Holding down shows the crouching pose, hides the legs and shrinks the defense box;
			// releasing restores them.
			Game.run("5 Vertical=-1");
			screen = Game.screen();
			Assert.Contains("Player/body/short/crouching_idle", screen);
			Assert.DoesNotContain("Player/footer", screen);
			Assert.True(player.isDown && defense.size.y < 1f);
			Game.run("5");
			Assert.True(!player.isDown && defense.size.y > 3f);
		}

		[Fact]
		public void jumpLandAndDropThroughAPlatform()
		{
			var player = start();
			Game.run("1 Jump");
			// 20 frames after the jump the player is above y 2; 60 more frames bring him back to
			// the floor at -4.
			Game.run("20");
			Assert.True(player.isJump && player.transform.position.y > 2f);
			Assert.Contains("player_jump", Host.takeSounds());
			Game.run("60");
			Assert.False(player.isJump);
			Assert.Equal(-4f, player.transform.position.y, 1);

			// A platform ahead (top at -0.75): jump on it running, then crouch and jump to drop through it.
			Make.box(Make.obj("Platform", null, Levels.level0Start + 7f, -1f, "Platform", 15), 8f, 0.5f);
			Game.run("2 Horizontal=1");
			Game.run("1 Horizontal=1 Jump");
			Game.run("60");
			// On the platform the player stands at 1.25, which is 2 above its top.
			Assert.Equal(1.25f, player.transform.position.y, 1);
			Game.run("5 Vertical=-1");
			// Crouching and jumping turns the CircleCollider2D off so the player falls through; it
			// is on again once he is back on the floor.
			Game.run("1 Vertical=-1 Jump");
			Assert.False(player.GetComponent<CircleCollider2D>().enabled);
			Game.run("40");
			Assert.Equal(-4f, player.transform.position.y, 1);
			Assert.True(player.GetComponent<CircleCollider2D>().enabled);
		}

		[Fact]
		public void fireShootsFromThePoolsAndWeapon1CyclesTheWeapons()
		{
			start();
			var hud = level.miniHudWeapon;
			// The short weapon fires from its pool. After 100 frames the shot is gone and its
			// floor impact shows.
			Game.run("3 Fire");
			var screen = Game.screen();
			Assert.Contains("ParentPool/ParentMisil/MisilShort(Clone)", screen);
			Assert.Contains("Player/body/short/shooting_side", screen);
			Assert.Equal("---", hud.textMesh.text);
			Game.run("100");
			screen = Game.screen();
			Assert.DoesNotContain("MisilShort(Clone)", screen);
			Assert.Contains("misilshort_floor", screen);

			Game.run("1 Weapon1");
			Game.run("1");
			Assert.Equal("hud_long", hud.spriteRenderer.sprite.name);
			// 50 frames of fire with the long weapon spend 4 shots, since 100 − 96 = 4.
			Game.run("50 Fire");
			Assert.Equal("96", hud.textMesh.text);

			Game.run("1 Weapon1");
			Game.run("1");
			Assert.Equal("hud_stake", hud.spriteRenderer.sprite.name);
			// Waits 30 frames before firing the stake, then records where it is 10 frames into its
			// flight.
			Game.run("30");
			Game.run("1 Fire");
			Game.run("10");
			Assert.Contains("ParentCirclePool/ParentMisil3/MisilStake(Clone)", Game.screen());
			var stake = GameObject.Find("MisilStake(Clone)").transform;
			var flown = stake.localPosition;
			Game.run("300");
			Assert.DoesNotContain("MisilStake(Clone)", Game.screen());
			// Fired again, the pooled stake flies its curve anew from where it is shot.
			Game.run("1 Fire");
			Game.run("10");
			// The same pooled object, fired again, is within 0.01 of where it was 10 frames into
			// its first flight.
			Assert.True(Vector3.Distance(stake.localPosition, flown) < 0.01f);
		}

		[Fact]
		public void weapon1SkipsAnEmptyWeapon()
		{
			start();
			var inventory = GameController.instance.inventory;
			// Spends long missiles until the slot is gone; Weapon1 then skips to the stake with
			// its 100.
			while (inventory.GetItem(ItemManager.MISIL_LONG) != null)
				inventory.UseItem(ItemManager.MISIL_LONG);
			Game.run("1 Weapon1");
			Game.run("1");
			Assert.Equal("hud_stake", level.miniHudWeapon.spriteRenderer.sprite.name);
			Assert.Equal("100", level.miniHudWeapon.textMesh.text);
		}

		[Fact]
		public void grenadeCyclesAndPutGrenadeThrowsTheSelectedOne()
		{
			start();
			var hud = level.miniHudGrenade;
			// The volcano is selected first: one throw leaves 1, and its particles show 100 frames
			// later.
			Game.run("1 PutGrenade");
			Assert.Equal("1", hud.textMesh.text);
			Assert.Contains("Volcano(Clone)/VulcanAppear", Game.screen());
			Game.run("100");
			Assert.Contains("ParticleVolcanoPool/ParticleVolcano(Clone)", Game.screen());

			// Grenade selects the mortar, whose throw blasts within 80 frames; the next press
			// selects the C4.
			Game.run("1 Grenade");
			Assert.Equal("hud_mortar", hud.spriteRenderer.sprite.name);
			Game.run("1 PutGrenade");
			Assert.Contains("ParentGrenadePool/Grenade(Clone)", Game.screen());
			Game.run("80");
			var screen = Game.screen();
			Assert.Contains("Grenade(Clone)/blast", screen);
			Assert.Contains("grenade_blast", screen);

			Game.run("1 Grenade");
			Assert.Equal("hud_c4", hud.spriteRenderer.sprite.name);
			Game.run("30");
			Game.run("1 PutGrenade");
			Game.run("110");
			// Splitting on a string gives one more piece than there are matches, so pieces − 1
			// counts the 13 C4 missiles shown.
			Assert.Equal(13, Game.screen().Split("MisilC4(Clone)").Length - 1);
		}

		[Fact]
		public void putGrenadeWithNoneLeftSelectsTheNextOne()
		{
			start();
			var hud = level.miniHudGrenade;
			// Two volcano throws 30 frames apart leave the HUD at 0, and the next PutGrenade
			// selects the mortar.
			Game.run("1 PutGrenade");
			Game.run("30");
			Game.run("1 PutGrenade");
			Assert.Equal("0", hud.textMesh.text);
			Game.run("1");
			Game.run("1 PutGrenade");
			Assert.Equal("hud_mortar", hud.spriteRenderer.sprite.name);
			// Grenade cycles mortar, c4, then past the empty volcano back to mortar.
			Game.run("1 Grenade");
			Game.run("1");
			Game.run("1 Grenade");
			Assert.Equal("hud_mortar", hud.spriteRenderer.sprite.name);
		}

		// Burst pools as set in the inspector: grenade particles with their own trail and lifetime, a particle
		// without a body, and bursts larger than a pool (50) hand out what is free.
		[Fact]
		public void particlePoolsFollowTheirSettingsAndHandOutWhatIsFree()
		{
			start();
			// The holder stays inactive while prefabs and settings are copied in, because Unity
			// runs Awake for a component added to an inactive object only once it is activated.
			var scene = GameObject.Find("ParticleManager").GetComponent<ParticleManager>();
			var holder = Make.obj("OtherParticles");
			holder.SetActive(false);
			var particles = holder.AddComponent<ParticleManager>();
			particles.prefabParticle = scene.prefabParticle;
			particles.prefabParticleVolcano = scene.prefabParticleVolcano;
			// Host.prefab is given a factory that makes an empty object named Bare.
			particles.prefaParticleGranade = Host.prefab("Prefabs/Particles/Bare", () => Make.obj("Bare"));
			particles.useTrailGranade = true;
			particles.lifeTimeParticleGranade = 1f;
			holder.SetActive(true);
			// With trail on, the handed-out particle carries a TrailRenderer. With a 1 s lifetime
			// it is inactive after 60 frames, which is 1.2 s at 50 frames a second.
			var particle = particles.ActivePoolParticleGranade(0f, 0f);
			Assert.NotNull(particle.GetComponent<TrailRenderer>());
			Game.run("60");
			Assert.False(particle.activeSelf);
			// Bursts of 60 ask for more than a pool's 50, and both calls must return without
			// throwing.
			particles.particleGroup(60, 0, 360, 5f, new Vector3(0f, 50f, 0f), true);
			particles.particleGroupGranade(60, 0, 360, 5f, new Vector3(0f, 50f, 0f), true);
		}

		[Fact]
		public void burstsOfAShotKillAnEnemy()
		{
			start("Survival_test");
			// 20 frames of firing upward in the survival scene kill one enemy.
			Game.run("20 Fire Vertical=1");
			Assert.Equal("1", level.hudController.totalEnemyKillCounterText.text);
		}

		// A pooled shot that fell from high up comes back at rest: fired again, it flies level into the enemy in front.
		[Fact]
		public void aShotThatFellFliesLevelWhenThePoolHandsItOutAgain()
		{
			var player = start();
			// Aiming and firing upward from X + 5 sends a short shot high up, and the test waits
			// until that shot is back in the pool.
			player.transform.position = new Vector3(Levels.level0X + 5f, -4f, 0f);
			Game.run("5 Vertical=1");
			Game.run("3 Fire Vertical=1");
			var shot = GameObject.Find("MisilShort(Clone)");
			WaveTests.until(() => !shot.activeInHierarchy);
			// With an enemy spawned ahead and the sound list drained, firing level hands out the
			// same shot object, and within 12 frames it hits the enemy.
			EnemiesManager.getInstance().setNewEnemy(EnemyType.MELDATOR, 1, "True");
			Host.takeSounds();
			Game.run("3 Fire");
			Assert.True(shot.activeInHierarchy);
			Game.run("12");
			Assert.Contains("misilshort_enemy", Host.takeSounds());
		}

		[Fact]
		public void hitTakesALifeAndThePlayerIsRebornSafe()
		{
			var player = start();
			// A hit costs one life and plays the death sound and a dying clip named after the
			// enemy.
			player.hitByEnemy("meldator", 0, 1, 1);
			Assert.Equal("29", level.miniHudLifes.textMesh.text);
			Assert.Contains("player_death", Host.takeSounds());
			Assert.Contains("Player/body/short/dying_meldator", Game.screen());
			Game.run("70");
			var blinking = Game.screen();
			Game.run("5");
			// While blinking, the idle pose may be hidden in a given frame, so either of two
			// snapshots 5 frames apart must show it.
			Assert.Contains("Player/body/short/idle_side", blinking + Game.screen());
			// A hit right after rebirth costs nothing. After 150 frames, a hit from ox with -1 as
			// last argument turns the player to a negative x scale.
			player.hitByEnemy("meldator", 0, 1, 1);
			Assert.Equal(29, player.health);
			Game.run("150");
			player.hitByEnemy("ox", 1, 1, -1);
			Assert.Equal(28, player.health);
			Assert.True(player.transform.localScale.x < 0f);
			Assert.Contains("dying_OxUp", Game.screen());
		}

		[Fact]
		public void lastLifeEndsInGameOver()
		{
			var player = start();
			// 220 frames between hits let each rebirth finish before the next hit. The last life's
			// hit ends input within 60 frames, and the launch screen follows within 400 more.
			while (player.health > 1)
			{
				player.hitByEnemy("tengu", 0, 1, 1);
				Game.run("220");
			}
			player.hitByEnemy("tengu", 0, 1, 1);
			Game.run("60");
			Assert.False(player.getInput());
			Game.run("400");
			Assert.Equal("Launch_Screen", Host.sceneName);
		}
	}
}

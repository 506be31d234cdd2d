/*
 * Checks Level_0's enemy pools and wave controllers, and the playlists run by Survival_test's
 * controller. start loads a scene with the player already placed and can change controllers in
 * setup before the first frame runs. until advances one frame at a time until a condition holds,
 * and to teleports the player and runs two frames. enemies collects the active EnemyEntity objects
 * and is also used by SafeHouseTests. names turns them into sorted name@x strings, so a whole wave
 * can be compared as one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LorriFen.MeldaTor;
using MeldaTorHost;
using Xunit;
using Controller = LorriFen.MeldaTor.EnemyWavesController;
using State = LorriFen.MeldaTor.EnemyWavesController.EnemySpotControllerState;

namespace MeldaTorTests
{
	// The enemies manager and pools, and enemy waves.
	public class WaveTests
	{
		internal static GameObject player { get { return GameObject.Find("Player"); } }
		/// <summary>
		/// Base for every Level_0 x offset used below.
		/// </summary>
		internal const float X = Levels.level0X;

		static Controller controller(int id)
		{
			return GameObject.Find("EnemyWavesController_" + id).GetComponent<Controller>();
		}

		internal static EnemyEntity[] enemies()
		{
			// Only objects active in the hierarchy count, so enemies waiting in a pool are left
			// out.
			return Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<EnemyEntity>()).Where(e => e != null).ToArray();
		}

		internal static void until(Func<bool> done, string held = "", int frames = 600)
		{
			// done is checked before each frame, so no frame runs if it already holds; after the
			// frame limit the assertion fails the test.
			for (var i = 0; i < frames && !done(); i++)
				Game.run("1 " + held);
			Assert.True(done());
		}

		internal static void to(float x, float y = -4f)
		{
			player.transform.position = new Vector3(x, y, 0f);
			// Two frames let the controllers see the new position before the test checks their
			// state.
			Game.run("2");
		}

		// The scene with the player put at x before Level.Start initializes the controllers; the tutorial card closed.
		internal static void start(string scene, float x, Action setup = null)
		{
			Game.setup();
			Host.loadScene(scene);
			// The position is set before any frame runs, so the controllers start from it, and
			// setup's changes are in place by then as well.
			player.transform.position = new Vector3(x, -4f, 0f);
			if (setup != null)
				setup();
			Game.run("5 a");
			Game.run("5");
		}

		[Fact]
		public void levelStartFillsThePoolsAndRegistersSpotsAndControllersByTheirIds()
		{
			start("Level_0", Levels.level0Start);
			var pool = GameObject.Find("Enemies Pool").transform;
			// Each entry is a container prefix and a child count: "Nian:1" expects one child under
			// "Nian Container", and its first child must be inactive.
			foreach (var size in "MeldaTor:8 MeldaTor_Death:8 PiCho_Projectile:12 Tengu:4 Tengu_Death:4 Tengu_Projectile:8 Terracota:6 Nian:1".Split(' '))
			{
				var container = pool.FindChild(size.Split(':')[0] + " Container");
				Assert.Equal(int.Parse(size.Split(':')[1]), container.childCount);
				Assert.False(container.GetChild(0).gameObject.activeSelf);
			}
			Assert.Equal(new Vector3(X + 1345f, -3f, 0f), EnemiesManager.getInstance().enemySpots[9].position);
			Assert.Equal(State.WAITING_ACTIVATION, controller(4).spotControllerState);
		}

		[Fact]
		public void playerDeathAndRebirthReachEveryEnemy()
		{
			start("Level_0", X + 38f);
			until(() => enemies().Length == 2, "Horizontal=1");
			// This hit is taken as the player's death: every active enemy's perception then
			// reports the player not alive until the manager says the player lives again.
			player.GetComponent<Player>().hitByEnemy("ox", 0, 1, 1);
			Assert.All(enemies(), e => Assert.False(e.GetComponent<EnemySensor>().enemyPerception.playerIsLive));
			until(() => EnemiesManager.getInstance().playerIsLive);
			Assert.All(enemies(), e => Assert.True(e.GetComponent<EnemySensor>().enemyPerception.playerIsLive));
		}

		// Level_0's first fixed controller: its waves in order at their spots, the camera waiting at 40 until the last enemy dies.
		[Fact]
		public void aFixedControllerPlaysItsWavesWhileTheCameraWaits()
		{
			start("Level_0", Levels.level0Start);
			Assert.Equal(State.WAITING_ACTIVATION, controller(0).spotControllerState);
			until(() => controller(0).spotControllerState == State.ACTIVE, "Horizontal=1");
			Assert.Equal("meldator@" + (X + 25f) + " meldator@" + (X + 56f), names());
			// While controller 0 is active, walking right leaves the camera at X + 40.
			Game.run("60 Horizontal=1");
			Assert.Equal(X + 40f, Camera.main.transform.position.x);
			foreach (var enemy in enemies())
				enemy.kill();
			// Killing the whole first wave brings the second wave to the same two spots.
			until(() => enemies().Length == 2);
			Assert.Equal("ox@" + (X + 25f) + " picho@" + (X + 56f), names());
			foreach (var enemy in enemies())
				enemy.kill();
			// The last kill finalizes the controller with no frame run in between, and the camera
			// moves on after that.
			Assert.Equal(State.FINALIZED, controller(0).spotControllerState);
			Game.run("30 Horizontal=1");
			Assert.True(Camera.main.transform.position.x > X + 40f);
		}

		// Controllers the player is past end at the start; in-camera ones end past their deactivation; traps start inside their radius.
		[Fact]
		public void startAndEndConditionsByControllerType()
		{
			// Starting at X + 90 puts the player past controller 0, so it is finalized from the
			// start.
			start("Level_0", X + 90f);
			Assert.Equal(State.FINALIZED, controller(0).spotControllerState);
			until(() => controller(1).spotControllerState == State.ACTIVE, "Horizontal=1");
			Assert.Single(enemies());
			// At X + 250, in-camera controller 1 ends, while trap controller 2 waits until X + 257
			// brings the player inside its radius.
			to(X + 250f);
			Assert.Equal(State.FINALIZED, controller(1).spotControllerState);
			Assert.Equal(State.WAITING_ACTIVATION, controller(2).spotControllerState);
			to(X + 257f);
			Assert.Equal(State.ACTIVE, controller(2).spotControllerState);
			// Only enemies beyond X + 200 count, which leaves out those left behind earlier.
			Assert.Equal("tengu@" + (X + 250f) + " terracota@" + (X + 275f), names(X + 200f));
		}

		static string names(float from = 0f)
		{
			// Sorting makes the string independent of spawn order; x is formatted the same way as
			// the expected strings built by concatenation.
			return string.Join(" ", enemies().Where(e => e.transform.position.x > from).Select(e => e.enemyData.name + "@" + e.transform.position.x).OrderBy(n => n));
		}

		static EnemiesInWave wave(EnemyType type, int spot)
		{
			var wave = new EnemiesInWave();
			wave.enemiesInWave.Add(new EnemyAppearData { enemyType = type, spotId = spot });
			return wave;
		}

		// Survival_test's controller as an in-camera one playing 3 one-enemy waves; each kill starts the next wave.
		// One that ends its playlist before the player reaches its deactivation position ends with no error logged.
		static string play(Controller.PlaylistType type, int kills)
		{
			// Standard error is captured while the playlist runs, so an exception logged during
			// play shows up in the assertion below.
			var errors = new System.IO.StringWriter();
			var was = Console.Error;
			Console.SetError(errors);
			start("Survival_test", 0f, () =>
			{
				var c = controller(0);
				c.controllerType = Controller.WaveControllerType.IN_CAMERA;
				c.deactivationPosition = 1000f;
				c.playlistType = type;
				c.enemyWaves = new List<EnemiesInWave> { wave(EnemyType.MELDATOR, 0), wave(EnemyType.OX, 1), wave(EnemyType.HORSE, 0) };
			});
			var seen = "";
			for (var i = 0; i < kills; i++)
			{
				// Each wave holds exactly one enemy, so waiting for one active enemy means the
				// next wave has spawned.
				until(() => enemies().Length == 1);
				seen += enemies()[0].enemyData.name + " ";
				enemies()[0].kill();
			}
			// Sixty frames after the last kill give the controller time to end or to start its
			// next wave.
			Game.run("60");
			Console.SetError(was);
			Assert.DoesNotContain("Exception", errors.ToString());
			// For example, three kills in order give "meldator ox horse FINALIZED 0".
			return seen + controller(0).spotControllerState + " " + enemies().Length;
		}

		[Fact]
		public void playlistsPlayInOrderOrShuffledAndEndUnlessEndless()
		{
			Assert.Equal("meldator ox horse FINALIZED 0", play(Controller.PlaylistType.SECUENTIAL, 3));
			// Seven kills wrap the three waves twice and end on meldator; the next ox is already
			// active, so the state is "ACTIVE 1".
			Assert.Equal("meldator ox horse meldator ox horse meldator ACTIVE 1", play(Controller.PlaylistType.SECUENTIAL_ENDLESS, 7));
			var random = play(Controller.PlaylistType.RANDOMIC, 3).Split(' ');
			// Shuffled, the first three kills must still be one of each; sorting them checks that.
			Assert.Equal("horse meldator ox FINALIZED 0", string.Join(" ", random.Take(3).OrderBy(n => n).Concat(random.Skip(3))));
			Assert.EndsWith("ACTIVE 1", play(Controller.PlaylistType.RANDOMIC_ENDLESS, 7));
		}

		// Survival: a wave that asks for a third Tengu gets a ground enemy instead.
		[Fact]
		public void survivalKeepsAtMostTwoTengu()
		{
			// Fourteen waves that each ask for a Tengu at spot 4.
			start("Survival_test", 0f, () => controller(0).enemyWaves = Enumerable.Range(0, 14).Select(i => wave(EnemyType.TENGU, 4)).ToList());
			var manager = EnemiesManager.getInstance();
			until(() => manager.getActiveEnemyCount(EnemyType.TENGU) == 1);
			for (var i = 0; i < 2; i++)
			{
				// Each pass spawns a MELDATOR and kills it, then waits 60 frames. Two Tengu and
				// three enemies in all afterwards mean the third Tengu request came out as another
				// enemy.
				manager.setNewEnemy(EnemyType.MELDATOR, 0, "True");
				enemies().First(e => e.enemyData.type == EnemyType.MELDATOR).kill();
				Game.run("60");
			}
			Assert.Equal(2, manager.getActiveEnemyCount(EnemyType.TENGU));
			Assert.Equal(3, enemies().Length);
		}
	}
}

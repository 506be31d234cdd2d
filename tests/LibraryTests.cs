/*
 * Unit tests of the static helpers for combos, directions and item relations, and of a
 * thread-driven timer; none of them loads a scene.
 */
using System.Collections.Generic;
using System.Threading;
using LorriFen.MeldaTor;
using UnityEngine;
using Xunit;

namespace MeldaTorTests
{
	// The libraries other code calls, which need no scene.
	public class LibraryTests
	{
		[Fact]
		public void comboFoundOnlyWhenActivableAndItsDirectionsWereMade()
		{
			// A combo is named only when it is in the activable list and its directions were
			// entered; a stray earlier Left does not prevent the match.
			var breakWall = new List<string> { "Left", "Right" };
			Assert.Equal(AnaloguePack.BREAK_WALL, ComboNames.getComboName(breakWall, new List<string> { AnaloguePack.BREAK_WALL }));
			Assert.Equal(ComboNames.NOT_FOUND, ComboNames.getComboName(breakWall, new List<string> { AnaloguePack.FATALITY_1 }));
			Assert.Equal(ComboNames.NOT_FOUND, ComboNames.getComboName(new List<string> { "Up" }, new List<string> { AnaloguePack.BREAK_WALL }));
			Assert.Equal(AnaloguePack.BREAK_WALL, ComboNames.getComboName(new List<string> { "Left", "Left", "Right" }, new List<string> { AnaloguePack.BREAK_WALL }));
			// The circular pack has 5 entries, and an unknown pack name gives null.
			Assert.Equal(5, AnaloguePack.getPackName(AnaloguePack.CIRCULAR).Count);
			Assert.Null(AnaloguePack.getPackName("unknown"));
		}

		[Fact]
		public void directionsNameTheHorizontalInputAndGiveItsAngle()
		{
			Assert.Equal(Directions.RIGHT, Directions.getNameDirection(new Vector2(1f, 0f)));
			// Any vertical part makes the direction CENTER, whose angle is -1; left is 180 and
			// down is 270.
			Assert.Equal(Directions.CENTER, Directions.getNameDirection(new Vector2(1f, 1f)));
			Assert.Equal(180, Directions.getValueDirection(new Vector2(-1f, 0f)));
			Assert.Equal(270, Directions.getValueDirection(Directions.DOWN));
			Assert.Equal(-1, Directions.getValueDirection(Directions.CENTER));
		}

		[Fact]
		public void relationsMapWeaponsGrenadesAndDrops()
		{
			Assert.Equal("stake", Relations.getNameWeapon(2));
			Assert.Equal(string.Empty, Relations.getNameWeapon(3));
			Assert.Equal("c4", Relations.getNameGrenade(2));
			// Unknown names give -1, and the mortar's item id maps back to index 1.
			Assert.Equal(1, Relations.getIndexByItemId(Relations.getIdItemAmount("mortar")));
			Assert.Equal(-1, Relations.getIdItemAmount("sword"));
			Assert.Equal(180, Relations.getValueDirectionX(true));
			// The same enemy name gives different item ids for different second arguments.
			Assert.Equal(1, Relations.getIdItem("meldator", 5));
			Assert.Equal(3, Relations.getIdItem("meldator", 9));
			Assert.Equal(-1, Relations.getIdItem("nian", 1));
		}

		[Fact]
		public void belvilorTimerTicksItsCallback()
		{
			var ticks = 0;
			// The callback runs on the timer's own thread, hence Interlocked increments and
			// Volatile reads.
			var timer = new TestLibraries.BelvilorTimer(() => Interlocked.Increment(ref ticks), 250);
			timer.start();
			// Polls every 20 ms until two ticks of the 250 ms period arrive, giving up after 5 s.
			for (var waited = 0; Volatile.Read(ref ticks) < 2 && waited < 5000; waited += 20)
				Thread.Sleep(20);
			timer.pause();
			// The 300 ms wait lets a tick already under way finish before the count is taken. Then
			// 600 ms, more than two periods, must pass without a tick.
			Thread.Sleep(300);
			var paused = Volatile.Read(ref ticks);
			Thread.Sleep(600);
			Assert.Equal(paused, Volatile.Read(ref ticks));
			timer.stop();
			Assert.True(ticks >= 2);
			// After stop, seconds reads 0.
			Assert.Equal(0, timer.seconds);
		}
	}
}

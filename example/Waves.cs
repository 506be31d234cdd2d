using System.Collections.Generic;
using UnityEngine;
using LorriFen.MeldaTor;
using Type = LorriFen.MeldaTor.EnemyWavesController.WaveControllerType;
using Playlist = LorriFen.MeldaTor.EnemyWavesController.PlaylistType;
using Start = LorriFen.MeldaTor.EnemyWavesController.PlaylistStartCondition;
using Iteration = LorriFen.MeldaTor.EnemyWavesController.PlaylistIterationCondition;

namespace MeldaTorHost
{
	// The enemy spots ("EnemySpot_<id>") and wave controllers ("EnemyWavesController_<id>") the level scenes hold,
	// called by the level builders. Ground spots stand on the floor (top y = -6), air spots fly at y = 5.
	public static class Waves
	{
		// Past the first safe house (x = Levels.level0X + these): fixed waves at 40 and 400 (the camera waits there),
		// an in-camera random playlist from 100 to 180, a trap at 260, and Nian at the end.
		public static void level0()
		{
			const float x = Levels.level0X;
			spots(0, x, 56f, -4f, 25f, -4f, 118f, -4f, 116f, 5f, 275f, -4f, 250f, 5f, 412f, 5f, 388f, 5f, 416f, -4f, 1345f, -3f);
			waves(0, Type.FIXED, x + 40f, Playlist.SECUENTIAL, Iteration.ALL_ENEMIES_KILLED,
				wave(EnemyType.MELDATOR, 0, EnemyType.MELDATOR, 1), wave(EnemyType.OX, 1, EnemyType.PI_CHO, 0));
			waves(1, Type.IN_CAMERA, x + 100f, Playlist.RANDOMIC, Iteration.ALL_ENEMIES_KILLED,
				wave(EnemyType.HORSE, 2), wave(EnemyType.XIAO, 2), wave(EnemyType.TENGU, 3)).deactivationPosition = x + 180f;
			var trap = waves(2, Type.TRAP, 0f, Playlist.SECUENTIAL, Iteration.ALL_ENEMIES_KILLED, wave(EnemyType.TERRACOTA, 4, EnemyType.TENGU, 5));
			trap.trapCenter = new Vector2(x + 260f, -4f);
			trap.trapRadius = 4f;
			waves(3, Type.FIXED, x + 400f, Playlist.SECUENTIAL, Iteration.ALL_ENEMIES_KILLED,
				wave(EnemyType.TENGU, 6, EnemyType.TENGU, 7), wave(EnemyType.MELDATOR, 8, EnemyType.HORSE, 8));
			boss(4, x + 1300f, 9);
		}

		// One endless random playlist of 14 waves (the first 6 at start, more as the waves go by), a new wave on each kill.
		public static void survival()
		{
			spots(0, 0f, -15f, -4f, 15f, -4f, -9f, 1f, 9f, 1f, 0f, 5f);
			waves(0, Type.SURVIVAL, -100f, Playlist.RANDOMIC_ENDLESS, Iteration.ENEMY_KILLED,
				wave(EnemyType.MELDATOR, 0), wave(EnemyType.MELDATOR, 1), wave(EnemyType.PI_CHO, 2), wave(EnemyType.OX, 1),
				wave(EnemyType.TENGU, 4), wave(EnemyType.TENGU, 4, EnemyType.MELDATOR, 0),
				wave(EnemyType.HORSE, 3, EnemyType.TENGU, 4), wave(EnemyType.XIAO, 0, EnemyType.MELDATOR, 1),
				wave(EnemyType.TENGU, 4, EnemyType.OX, 0), wave(EnemyType.TERRACOTA, 1, EnemyType.PI_CHO, 2),
				wave(EnemyType.HORSE, 2, EnemyType.XIAO, 3), wave(EnemyType.TENGU, 4, EnemyType.TERRACOTA, 0),
				wave(EnemyType.OX, 0, EnemyType.OX, 1, EnemyType.TENGU, 4), wave(EnemyType.TERRACOTA, 0, EnemyType.XIAO, 1, EnemyType.TENGU, 4));
		}

		// Nian waits at 150; the battle starts when the player passes 125.
		public static void bossBattle()
		{
			spots(0, 0f, 150f, -3f);
			boss(0, 125f, 0);
		}

		static void boss(int id, float activation, int spot)
		{
			var controller = waves(id, Type.BOSS_BATTLE, activation, Playlist.SECUENTIAL, Iteration.ENEMY_KILLED);
			controller.bossType = BossEnemyType.NIAN;
			controller.bossSpotId = spot;
		}

		// Spots from the first id on, at the (x, y) pairs given, moved dx right.
		static void spots(int firstId, float dx, params float[] positions)
		{
			for (var i = 0; i < positions.Length / 2; i++)
			{
				var go = Make.obj("EnemySpot_" + (firstId + i), null, dx + positions[2 * i], positions[2 * i + 1]);
				Make.sprite(go, "enemy_spot");
				go.AddComponent<EnemySpot>();
			}
		}

		static EnemyWavesController waves(int id, Type type, float activation, Playlist playlist, Iteration iteration, params EnemiesInWave[] playlistWaves)
		{
			var controller = Make.obj("EnemyWavesController_" + id).AddComponent<EnemyWavesController>();
			controller.controllerType = type;
			controller.activationPosition = activation;
			controller.playlistType = playlist;
			controller.playlistStartCondition = Start.IMMEDIATE;
			controller.playlistIterationCondition = iteration;
			controller.enemyWaves = new List<EnemiesInWave>(playlistWaves);
			return controller;
		}

		// A wave from (type, spot id) pairs.
		static EnemiesInWave wave(params object[] enemies)
		{
			var wave = new EnemiesInWave();
			for (var i = 0; i < enemies.Length; i += 2)
				wave.enemiesInWave.Add(new EnemyAppearData { enemyType = (EnemyType)enemies[i], spotId = (int)enemies[i + 1] });
			return wave;
		}
	}
}

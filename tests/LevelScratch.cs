using System.Linq;
using UnityEngine;
using LorriFen.MeldaTor;
using MeldaTorHost;
using Xunit;
using Xunit.Abstractions;

namespace MeldaTorTests
{
	public class LevelScratch
	{
		readonly ITestOutputHelper _out;
		public LevelScratch(ITestOutputHelper o) { _out = o; }

		[Fact]
		public void bossLife()
		{
			Game.setup();
			Host.loadScene("BossBattle_test");
			Game.run("20 Horizontal=1");
			Game.run("200");
			var nian = GameObject.Find("Nian(Clone)").GetComponent<NianEntity>();
			for (int i = 0; i < 16; i++) { Game.run("500 Fire"); _out.WriteLine(Time.time + " " + nian.enemyData.currentLive + " " + nian.enemyData.aggresiveState + " lives " + GameObject.Find("MiniHudLifes").GetComponent<MiniHudLifes>().textMesh.text); }
		}
	}
}

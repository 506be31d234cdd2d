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
		public void door()
		{
			Game.setup();
			Host.loadScene("Level_0");
			foreach (var l in new[] { "50 Horizontal=1", "10", "1 a" }) Game.run(l);
			var p = GameObject.Find("Player");
			bool last = true;
			for (int i = 0; i < 150; i++) { Game.run("1"); var cur = p.GetComponent<Player>().getInput(); if (cur != last) _out.WriteLine(Time.time + " " + cur + " " + p.transform.position + " " + System.Environment.StackTrace.Length); last = cur; }
		}
	}
}

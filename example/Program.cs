using System;
using UnityEngine;

namespace MeldaTorHost
{
	// The start: the host's part of the Unity player. Opens "Video" (or the scene named as the argument),
	// then plays one line of standard input a step (see README) and prints the screen at the end.
	public static class Program
	{
		public static void Main(string[] args)
		{
			Game.setup();
			Host.loadScene(args.Length > 0 ? args[0] : "Video");
			string line;
			while ((line = Console.ReadLine()) != null)
				Console.Write(Game.run(line));
			Console.Write(Game.screen());
		}
	}
}

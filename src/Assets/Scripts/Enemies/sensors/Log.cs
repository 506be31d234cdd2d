using UnityEngine;

namespace LorriFen.MeldaTor
{
	// Log lines of the game's two authors.
	public static class Log
	{
		public static void Armando(string message)
		{
			Debug.Log(message);
		}

		public static void Dorrovex(string message)
		{
			Debug.Log(message);
		}
	}
}

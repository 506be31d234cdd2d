/*
 * Creates one shared instance on the first getInstance call and runs its initialize, which does
 * nothing.
 */
using UnityEngine;


namespace LorriFen.MeldaTor
{
	public class LevelManager
	{
		private static LevelManager _instance;
		//Singleton
		private LevelManager ()
		{}

		public static LevelManager getInstance ()
		{ 
			if (_instance == null) {
				_instance = new LevelManager ();
				_instance.initialize ();
			}
			return _instance;
		}
		
		public void initialize ()
		{}
	}
}

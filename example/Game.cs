/*
 * Drives the host from text. setup clears Host and registers the menus, the enemies with the
 * bosses, and the levels. run applies one input line by stepping frames. screen prints the scene
 * name and time, each active object that shows something, and the collected sound names.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using GAF.Core;

namespace MeldaTorHost
{
	// Registers every scene and prefab, runs a line of input, prints what the screen shows.
	public static class Game
	{
		public static void setup()
		{
			Host.reset();
			Menus.register();
			Enemies.register();
			Levels.register();
		}

		// "<frames> [held ...]" holds keys, buttons and axes for that many frames; "click <name>"; "show".
		public static string run(string line)
		{
			var words = line.Trim().Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines that start with '#' do nothing.
			if (words.Length == 0 || words[0].StartsWith("#"))
				return "";
			if (words[0] == "show")
				return screen();
			if (words[0] == "click")
			{
				// The name is joined back with spaces so that names containing spaces still work,
				// and the click then gets one step.
				Host.click(string.Join(" ", words.Skip(1)));
				Host.step();
				return "";
			}
			Host.hold(words.Skip(1).ToArray());
			// The first word must be an integer frame count, or int.Parse throws. For example, "30
			// Jump" holds Jump for 30 frames.
			Host.step(int.Parse(words[0]));
			return "";
		}

		public static string screen()
		{
			var text = new StringBuilder();
			text.AppendFormat("== {0}  t={1:0.00}s\n", Host.sceneName, Time.time);
			foreach (var go in Host.objects)
			{
				if (!go.activeInHierarchy)
					continue;
				var shows = "";
				var renderer = go.GetComponent<SpriteRenderer>();
				// A sprite counts only if the renderer is enabled, has a sprite, and both its
				// colour and its material colour have alpha above zero.
				if (renderer != null && renderer.enabled && renderer.sprite != null && renderer.color.a > 0f && renderer.material.color.a > 0f)
					shows += " sprite=" + renderer.sprite.name;
				var mesh = go.GetComponent<TextMesh>();
				if (mesh != null)
					shows += " text=\"" + mesh.text + "\"";
				var clip = go.GetComponent<GAFMovieClip>();
				if (clip != null && clip.enabled)
					shows += " frame=" + clip.currentFrame;
				if (shows == "")
					continue;
				var path = go.name;
				// The path is built up from the object to the root, giving names like "Main
				// Camera/HUD/StreakController".
				for (var parent = go.transform.parent; parent != null; parent = parent.parent)
					path = parent.name + "/" + path;
				text.AppendFormat("  {0} ({1:0.##}, {2:0.##}){3}\n", path, go.transform.position.x, go.transform.position.y, shows);
			}
			var sounds = Host.takeSounds();
			if (sounds.Count > 0)
				text.Append("  sounds: " + string.Join(", ", sounds) + "\n");
			return text.ToString();
		}
	}
}

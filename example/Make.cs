/*
 * Shared helpers that create GameObjects or add one configured component each: sprites with named
 * placeholder art and a new material, text, audio, GAF clips from "name:frames" specs, colliders
 * and bodies. Art and sounds carry only a name, so the screen output identifies them by that name.
 */
using UnityEngine;
using GAF.Core;
using LorriFen.MeldaTor;

namespace MeldaTorHost
{
	// Small builders the scene and prefab builders share: objects, blank placeholder art, clips, colliders.
	public static class Make
	{
		public static GameObject obj(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = "Untagged", int layer = 0)
		{
			var go = new GameObject(name);
			go.tag = tag;
			go.layer = layer;
			if (parent != null)
				go.transform.parent = parent.transform;
			// The position is set after parenting, so x and y are local to the parent, or world
			// coordinates when the parent is null.
			go.transform.localPosition = new Vector3(x, y, 0f);
			return go;
		}

		public static Sprite art(string name) { return new Sprite { name = name }; }

		public static AudioClip sound(string name) { return new AudioClip { name = name }; }

		public static SpriteRenderer sprite(GameObject go, string spriteName)
		{
			var renderer = go.AddComponent<SpriteRenderer>();
			renderer.sprite = art(spriteName);
			renderer.material = new Material();
			return renderer;
		}

		public static TextMesh text(GameObject go, string text)
		{
			var mesh = go.AddComponent<TextMesh>();
			mesh.text = text;
			return mesh;
		}

		public static AudioSource audio(GameObject go, string clip = null)
		{
			var source = go.AddComponent<AudioSource>();
			// Without a clip name, the source is added with no clip.
			if (clip != null)
				source.clip = sound(clip);
			return source;
		}

		// An AnimationManager object whose children are its GAF clips: "name:frames", looping when the name ends with '~'.
		public static AnimationManager anims(GameObject parent, string name, params string[] clips)
		{
			var go = obj(name, parent);
			var manager = go.AddComponent<AnimationManager>();
			foreach (var spec in clips)
				clip(go, spec);
			return manager;
		}

		public static GAFMovieClip clip(GameObject parent, string spec)
		{
			// Worked: "idle~:24" gives a looping child named "idle" with 24 frames, while "weapon"
			// with no colon gets 10 frames. A count that is not a number makes uint.Parse throw.
			var parts = spec.Split(':');
			var loop = parts[0].EndsWith("~");
			var go = obj(parts[0].TrimEnd('~'), parent);
			var movie = go.AddComponent<GAFMovieClip>();
			movie.frameCount = parts.Length > 1 ? uint.Parse(parts[1]) : 10u;
			movie.loop = loop;
			return movie;
		}

		public static BoxCollider2D box(GameObject go, float width, float height, bool trigger = false)
		{
			var box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			// Boxes are solid unless trigger is passed; the attack and sense boxes all pass true.
			box.isTrigger = trigger;
			return box;
		}

		public static CircleCollider2D circle(GameObject go, float radius, bool trigger = false)
		{
			var circle = go.AddComponent<CircleCollider2D>();
			circle.radius = radius;
			circle.isTrigger = trigger;
			return circle;
		}

		public static Rigidbody2D body(GameObject go, float gravityScale = 1f)
		{
			var rigidbody = go.AddComponent<Rigidbody2D>();
			// The default gravity scale is 1. Callers pass 0 for objects that must stay where they
			// are put.
			rigidbody.gravityScale = gravityScale;
			return rigidbody;
		}
	}
}

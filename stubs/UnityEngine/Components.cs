// Stand-in for the Unity engine: renderers, camera, animation, audio and 2D physics, without drawing or sound.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// A blank placeholder: a name and a size in world units.
	public class Sprite : Object
	{
		public Vector3 size;

		public Sprite(string name, float width = 1f, float height = 1f) { this.name = name; size = new Vector3(width, height); }
	}

	public class Renderer : Behaviour
	{
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;

		public override Bounds bounds => new Bounds(transform.position, sprite ? Vector3.Scale(sprite.size, transform.lossyScale) : Vector3.zero);
	}

	public class Camera : Behaviour
	{
		public float aspect = 4f / 3f, orthographicSize = 12f;

		/// <summary>
		/// Gives the first active camera in the loaded scene, unlike Unity, which returns the first
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();
	}

	public static class Screen
	{
		public static int width = 1280, height = 800;
	}

	public static class Gizmos
	{
		public static Color color;

		/// <summary>
		/// Draws nothing, where Unity draws a wire box in the Scene view.
		/// </summary>
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	// A clip is a name, a length and its events: at each event's time its method is sent to the animated object.
	public class AnimationClip : Object
	{
		public float length;
		public List<(float time, string function)> events;

		public AnimationClip(string name, float length, params (float time, string function)[] events)
		{
			this.name = name;
			this.length = length;
			this.events = events.OrderBy(e => e.time).ToList();
		}
	}

	public class Animation : Behaviour
	{
		public List<AnimationClip> clips = new List<AnimationClip>();
		public bool playAutomatically = true;
		AnimationClip current;
		float time;
		int nextEvent, plays;

		public bool isPlaying => current != null;
		public bool Play() => clips.Count > 0 && Play(clips[0].name);

		public bool Play(string animation)
		{
			current = clips.Find(c => c.name == animation);
			time = 0f;
			nextEvent = 0;
			plays++;
			return current != null;
		}

		public void Stop() => current = null;
		public void Rewind() { time = 0f; nextEvent = 0; }
		/// <summary>
		/// Plays the first listed clip, whereas Unity plays the clip set as the component's
		/// default.
		/// </summary>
		internal override void Awake() { if (playAutomatically) Play(); }

		internal void Advance(float deltaTime)
		{
			if (current == null || !enabled) return;
			AnimationClip clip = current;
			int play = plays;
			time += deltaTime;
			while (plays == play && nextEvent < clip.events.Count && clip.events[nextEvent].time <= time)
				gameObject.SendMessage(clip.events[nextEvent++].function);
			if (plays == play && time >= clip.length) current = null;
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public string state;
		public float normalizedTime;

		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { state = stateName; this.normalizedTime = normalizedTime; }
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
	}

	// Plays nothing: it only keeps whether a clip would be playing.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, playOnAwake = true;
		bool playing;
		float startTime;

		public bool isPlaying => playing && clip && (loop || Time.time - startTime < clip.length);
		public void Play() { playing = true; startTime = Time.time; }
		public void Pause() => playing = false;
		public void Stop() => playing = false;
		internal override void Awake() { if (playOnAwake && clip) Play(); }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector3 size = Vector3.one;

		internal Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
	}

	// Falls under gravity unless kinematic.
	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public float gravityScale = 1f;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
	}
}

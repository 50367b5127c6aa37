// Stand-in for the Unity engine: time, input, scenes, saved preferences, the web and the player's frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Moves only when Player.Step adds FrameTime, 1/32 of a second, unlike Unity, where it
		/// follows the real clock.
		/// </summary>
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static KeyCode pressed;

		/// <summary>
		/// True only for the one key that Player.Press set, and only for that single step; Unity
		/// reads the real keyboard.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => key == pressed;
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Player.pendingLoad = name;
		/// <summary>
		/// Only sets a flag that Player.Load clears and Player.Wait checks; Unity closes the player
		/// instead.
		/// </summary>
		public static void Quit() => Player.hasQuit = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Kept in a file of "key=value" lines between runs, as Unity keeps them; a null FilePath keeps them in memory only.
	public static class PlayerPrefs
	{
		static string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "J6", "prefs");
		static Dictionary<string, string> values;

		public static string FilePath { get => filePath; set { filePath = value; values = null; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (filePath != null && File.Exists(filePath))
					foreach (string[] pair in File.ReadAllLines(filePath).Select(l => l.Split('=', 2)).Where(p => p.Length == 2))
						values[pair[0]] = pair[1];
				return values;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			if (filePath == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(filePath));
			// The whole file is rewritten on every set, while Unity writes its preferences on Save
			// or on quitting.
			File.WriteAllLines(filePath, values.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static void SetString(string key, string value) => Set(key, value);

		public static void DeleteAll()
		{
			Values.Clear();
			if (filePath != null) File.Delete(filePath);
		}
	}

	// The GET is done in the constructor with HttpClient, which follows the standard http_proxy setting.
	public class WWW
	{
		public string text { get; } = "";
		public string error { get; }

		/// <summary>
		/// The request blocks until it ends, so the object is finished as soon as it is made,
		/// unlike Unity's WWW, which downloads in the background while code yields on it.
		/// </summary>
		public WWW(string url)
		{
			try
			{
				using HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
				using HttpResponseMessage response = client.GetAsync(url).Result;
				text = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		/// <summary>
		/// Spaces become "%20" here, where Unity's EscapeURL gives "+".
		/// </summary>
		public static string EscapeURL(string s) => Uri.EscapeDataString(s);
	}

	public sealed class Coroutine
	{
	}

	// What Unity's player does: it builds registered scenes, runs frames, clicks objects and presses keys.
	public static class Player
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static string pendingLoad;
		internal static bool hasQuit;
		static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static float FrameTime = 1f / 32f;  // exact in binary, so time adds up without drift
		public static bool HasQuit => hasQuit;
		public static string LoadedScene { get; private set; }

		public static void Register(string name, Action build) => scenes[name] = build;

		// A prefab: an object outside the scene, for Instantiate.
		public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

		public static void Load(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.Log("Scene '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject o in objects.Where(o => !o.transform.parent && !o.kept).ToArray()) Kill(o);
			LoadedScene = name;
			hasQuit = false;
			int first = objects.Count;
			build();
			foreach (GameObject o in objects.Skip(first).Where(o => o.inScene).ToArray())
				foreach (Component c in o.components) c.Awake();
			StartAll(objects.Where(o => o.inScene).ToArray());
		}

		// Start once on each enabled script of an active object, in the order the objects were made.
		static void StartAll(GameObject[] frame)
		{
			foreach (MonoBehaviour b in Behaviours(frame).Where(b => !b.started).ToArray())
			{
				if (!b || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				Call(b, "Start");
			}
		}

		// A scene's object, active or not, by its name or a path of names ("Parent/Child").
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			return objects.FirstOrDefault(o => o.inScene && Matches(o.transform, names, names.Length - 1));
		}

		static bool Matches(Transform t, string[] names, int i) =>
			t.gameObject.name == names[i] && (i == 0 || t.parent && Matches(t.parent, names, i - 1));

		public static void Step()
		{
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			GameObject[] frame = objects.Where(o => o.inScene).ToArray();
			StartAll(frame);
			foreach (MonoBehaviour b in Behaviours(frame).ToArray())
				if (b && b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
			// Each routine moves on by one yield per step, whatever it yields, so a WaitForSeconds
			// does not delay it as it would in Unity.
			foreach (var r in routines.ToArray())
				if (!r.owner || !r.routine.MoveNext()) routines.Remove(r);
			Physics(frame);
			foreach (Animation a in frame.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Animation>()).ToArray()) a.Advance(FrameTime);
			Input.pressed = KeyCode.None;
			foreach (Object o in destroyQueue.ToArray()) Kill(o);
			destroyQueue.Clear();
			if (pendingLoad == null) return;
			string next = pendingLoad;
			pendingLoad = null;
			Load(next);
		}

		public static void Wait(float seconds)
		{
			for (float t = FrameTime / 2f; t < seconds && !hasQuit; t += FrameTime) Step();
		}

		// The mouse on an object: only when it is active and each Collider2D or Button on it is enabled.
		public static bool Click(GameObject o)
		{
			if (!o || !o.activeInHierarchy || o.components.Any(c => c is Collider2D col && !col.enabled || c is UI.Button b && !b.enabled))
				return false;
			o.SendMessage("OnMouseDown");
			o.SendMessage("OnMouseUp");
			Step();
			return true;
		}

		public static void Press(KeyCode key)
		{
			Input.pressed = key;
			Step();
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject[] frame) => frame.SelectMany(o => o.components.OfType<MonoBehaviour>());

		static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m != null && m.GetParameters().Length == 0) Invoke(b, m, null);
		}

		// Most derived first, public or not, as Unity finds its messages.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		internal static void Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add((owner, routine));
			return new Coroutine();
		}

		// A copy of the object with its children and components; references inside it point at the copies.
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped)) f.SetValue(c, mapped);
			foreach (Component c in map.Values.OfType<Component>()) c.Awake();
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.localEulerAngles = original.transform.localEulerAngles;
			foreach (Component c in original.components.Skip(1))
			{
				Component k = c.Copy();
				k.gameObject = copy;
				k.started = false;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		static void Kill(Object o)
		{
			if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			GameObject g = (GameObject)o;
			g.transform.SetParent(null, false);
			foreach (GameObject d in g.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray())
			{
				d.destroyed = true;
				foreach (Component k in d.components) k.destroyed = true;
				objects.Remove(d);
			}
		}

		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		// Bodies that are not kinematic fall; entering a trigger sends OnTriggerEnter2D to the trigger's object.
		static void Physics(GameObject[] frame)
		{
			GameObject[] live = frame.Where(o => o && o.activeInHierarchy).ToArray();
			Collider2D[] triggers = live.SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled && c.isTrigger).ToArray();
			foreach (Rigidbody2D body in live.SelectMany(o => o.GetComponents<Rigidbody2D>()).Where(b => !b.isKinematic).ToArray())
			{
				// Only gravity and velocity move a body here: solid colliders never stop it, and
				// no exit or stay messages are sent, unlike Unity's 2D physics.
				body.velocity.y -= 9.81f * body.gravityScale * FrameTime;
				body.transform.position = body.transform.position + body.velocity * FrameTime;
				Collider2D mine = body.GetComponent<Collider2D>();
				if (!mine || !mine.enabled) continue;
				foreach (Collider2D trigger in triggers)
				{
					Bounds a = mine.bounds, b = trigger.bounds;
					bool overlap = trigger.gameObject != body.gameObject && a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
					if (!overlap) touching.Remove((mine, trigger));
					else if (touching.Add((mine, trigger)) && trigger) trigger.gameObject.SendMessage("OnTriggerEnter2D", mine);
				}
			}
		}
	}
}

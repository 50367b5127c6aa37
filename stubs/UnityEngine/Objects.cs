// Stand-in for the Unity engine: objects, components and the transform hierarchy. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Only a GameObject is copied; any other object reaches Player.Copy as null, whereas Unity
		/// also clones components.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => Player.Copy(original as GameObject) as T;
		public static void Destroy(Object obj) => Player.destroyQueue.Add(obj);
		public static void DestroyObject(Object obj) => Destroy(obj);
		public static void DontDestroyOnLoad(Object obj) => ((obj as GameObject) ?? ((Component)obj).gameObject).kept = true;

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Player.objects.Where(o => o.inScene && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, prefab, kept;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Player.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		internal GameObject root => transform.parent ? transform.parent.gameObject.root : this;
		internal bool inScene => !destroyed && !root.prefab;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;

		public static GameObject Find(string name) => Player.objects.FirstOrDefault(o => o.name == name && o.inScene && o.activeInHierarchy);

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children) child.gameObject.Collect(list, includeInactive);
		}

		// As Unity's serializer does, a new component's public strings, arrays, lists and [Serializable] classes are empty, not null.
		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake runs here, unlike Unity, which calls a new component's Awake at once on an
			// active object.
			T c = new T { gameObject = this };
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type t = f.FieldType;
				if (f.GetValue(c) != null || t.IsValueType) continue;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsDefined(typeof(SerializableAttribute), false))
					f.SetValue(c, Activator.CreateInstance(t));
			}
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName) => Send(methodName, false, null);
		public void SendMessage(string methodName, object value) => Send(methodName, true, value);

		// Each script's method of that name, public or not; a missing argument takes the parameter's default.
		void Send(string methodName, bool hasValue, object value)
		{
			// A message that no script handles is dropped silently, where Unity by default logs an
			// error. A string argument is converted to the parameter's type, which Unity does not
			// do.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = Player.FindMethod(b.GetType(), methodName);
				if (m == null) continue;
				object[] args = m.GetParameters().Select((p, i) => i == 0 && hasValue
					? (value is string s && p.ParameterType != typeof(string) ? Convert.ChangeType(s, p.ParameterType, System.Globalization.CultureInfo.InvariantCulture) : value)
					: (p.HasDefaultValue ? p.DefaultValue : null)).ToArray();
				Player.Invoke(b, m, args);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal bool started;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

		internal Component Copy() => (Component)MemberwiseClone();
		internal virtual void Awake() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);
		public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine);
	}

	// No rotation: world = parent's position + parent's world scale x local.
	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition, localScale = Vector3.one, localEulerAngles;

		public Transform parent { get => parentTransform; set => SetParent(value); }
		public Vector3 lossyScale => parent ? Vector3.Scale(parent.lossyScale, localScale) : localScale;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public Vector3 position
		{
			get => parent ? parent.position + Vector3.Scale(parent.lossyScale, localPosition) : localPosition;
			set => localPosition = parent ? Vector3.Divide(value - parent.position, parent.lossyScale) : value;
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position, scale = lossyScale;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (!worldPositionStays) return;
			position = pos;
			localScale = p ? Vector3.Divide(scale, p.lossyScale) : scale;
		}
	}
}

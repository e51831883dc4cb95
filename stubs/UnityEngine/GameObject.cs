// Stand-in for Unity (UnityEngine): GameObject, a node of the object tree with its components, active state, tag and layer; the scene searches; the messages (Awake, OnEnable, OnDisable) that activation sends; SendMessage, BroadcastMessage and SendMessageUpwards.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true, inScene, dontDestroy, dying;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		// A template (a prefab loaded by Resources, or a copy being built) stays out of the scene: its scripts get no messages.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			transform = (Transform)AddInternal(typeof(Transform));
			if (inScene) Player.roots.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => activeSelfValue && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (inScene && was != activeInHierarchy)
			{
				if (value) Activated();
				else Deactivated();
			}
		}

		// The object has become active in the hierarchy: Awake (the first time) and OnEnable for its scripts and those of its active children.
		internal void Activated()
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed && activeInHierarchy) Wake(b);
			foreach (Transform t in transform.children.ToArray())
				if (t.gameObject.activeSelfValue && activeInHierarchy) t.gameObject.Activated();
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awakened)
			{
				b.awakened = true;
				Player.behaviours.Add(b);
				Player.Send(b, "Awake");
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Player.Send(b, "OnEnable");
		}

		// The object was active in the hierarchy and is not any more: OnDisable, and its scripts' coroutines stop (as in Unity).
		internal void Deactivated()
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && b.awakened && b.enabled && !b.destroyed) Player.Send(b, "OnDisable");
			foreach (Coroutine c in Player.coroutines)
				if ((object)c.owner.gameObject == this) c.done = true;
			foreach (Transform t in transform.children.ToArray())
				if (t.gameObject.activeSelfValue) t.gameObject.Deactivated();
		}

		// The object and its children are gone (OnDestroy for the scripts that woke, when messages is true).
		internal void Kill(bool messages)
		{
			foreach (Component c in components.ToArray()) Player.Remove(c, messages);
			foreach (Transform t in transform.children.ToArray()) t.gameObject.Kill(messages);
			destroyed = true;
		}

		// This object and its descendants, depth first; without includeInactive only those active in the hierarchy.
		internal List<GameObject> Tree(bool includeInactive)
		{
			var list = new List<GameObject>();
			if (includeInactive || activeInHierarchy) Collect(list, includeInactive);
			return list;
		}
		void Collect(List<GameObject> list, bool includeInactive)
		{
			list.Add(this);
			foreach (Transform t in transform.children)
				if (includeInactive || t.gameObject.activeSelfValue) t.gameObject.Collect(list, includeInactive);
		}

		// By name, or by a path "a/b" (a leading "/" starts at a scene root); active objects of the scene only.
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			return Player.All().FirstOrDefault(g => PathIs(g.transform, parts, name.StartsWith("/")));
		}
		static bool PathIs(Transform t, string[] parts, bool fromRoot)
		{
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t is null || t.name != parts[i]) return false;
			return !fromRoot || t is null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) => Player.All().Where(g => g.tag == tag).ToArray();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
			Component c = AddInternal(componentType);
			if (c is MonoBehaviour b && inScene && activeInHierarchy) Wake(b);
			return c;
		}

		internal Component AddInternal(Type type)
		{
			GameObject outer = Component.constructing;
			Component.constructing = this;
			try
			{
				var c = (Component)Activator.CreateInstance(type, true);
				components.Add(c);
				return c;
			}
			finally { Component.constructing = outer; }
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default;
		}
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => Tree(false).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.components).OfType<T>().ToArray();

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Deliver(new[] { this }, methodName, value, options);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Deliver(Tree(false), methodName, parameter, options);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			var chain = new List<GameObject>();
			for (Transform t = transform; t is not null; t = t.parent) chain.Add(t.gameObject);
			Deliver(chain, methodName, value, options);
		}

		// Each script of the active scene objects given that has the method gets the call; a message nobody takes is an error when a receiver is required.
		static void Deliver(IEnumerable<GameObject> objects, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in objects.ToArray())
				if (go.inScene && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour b && !b.destroyed) received |= Player.Send(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}

// Stand-in for Unity (UnityEngine): Component (a part of a GameObject, with the GameObject's lookups and messages) and Behaviour (a component that can be enabled; a script gets OnEnable/OnDisable when that changes).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		// The GameObject that AddComponent is building the component for (read by the constructor).
		[ThreadStatic] internal static GameObject constructing;

		public Component() { gameObject = constructing; }

		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t is not null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null && t.gameObject.activeInHierarchy) return c;
			}
			return default;
		}

		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.BroadcastMessage(methodName, parameter, options);
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled
		{
			get => enabledValue;
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (this is MonoBehaviour b && b.awakened && !destroyed && gameObject.activeInHierarchy) Player.Send(b, value ? "OnEnable" : "OnDisable");
			}
		}
	}
}

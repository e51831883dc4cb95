// Stand-in for Unity (UnityEngine): Object, the base of every engine object: its name, Unity's equality (a destroyed object equals null), Instantiate (a deep copy of an object tree), Destroy and the scene-wide searches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static implicit operator bool(Object o) => o != null;
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original) => Clone(original);
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Clone(original);
			Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
			if (t != null) { t.position = position; t.localRotation = rotation; }
			return copy;
		}

		// Destroy takes effect at the end of the frame (after the delay t in game time).
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (obj is not null) Player.destroys.Add((obj, Time.now + t)); }
		public static void DestroyObject(Object obj) => Destroy(obj);
		public static void DestroyImmediate(Object obj) => Player.DestroyNow(obj);

		// Only a root object is kept across Application.LoadLevel, as in Unity.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go is not null) go.dontDestroy = true;
		}

		public static Object FindObjectOfType(Type type) => Player.FindObjects(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Player.FindObjects(typeof(T)).Cast<T>().ToArray();

		// The copy of a GameObject (or of a component's GameObject) is a new scene root named "<name>(Clone)" at the original's world position.
		// Every component's fields are copied; references to objects and components of the copied tree point into the copy, others stay;
		// arrays, List<T> and [Serializable] plain classes are copied with the same re-pointing. References that Unity does not serialize
		// (dictionaries, delegates, other classes) and [NonSerialized] fields keep the copy's own constructor value, as in Unity.
		static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null)
			{
				var o = (Object)original.MemberwiseClone();
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copied = new List<Component>();
			GameObject copy = CopyTree(src, null, map, copied);
			foreach (Component c in copied) CopyFields(c, map[c], map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = src.transform.position;
			foreach (GameObject g in copy.Tree(true)) g.inScene = true;
			Player.roots.Add(copy);
			if (copy.activeSelf) copy.Activated();
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> copied)
		{
			var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, activeSelfValue = src.activeSelfValue };
			Transform s = src.transform, t = go.transform;
			map[src] = go;
			map[s] = t;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			if (parent is not null) t.Attach(parent);
			foreach (Component c in src.components)
			{
				if ((object)c == s || c.destroyed) continue;
				Component n = go.AddInternal(c.GetType());
				if (c is Behaviour b) ((Behaviour)n).enabledValue = b.enabledValue;
				map[c] = n;
				copied.Add(c);
			}
			foreach (Transform child in s.children) CopyTree(child.gameObject, t, map, copied);
			return go;
		}

		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
		static readonly object Skip = new object();

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); !engineBases.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && Copy(f.GetValue(from), map) is var v && v != Skip) f.SetValue(to, v);
		}

		static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out object mapped)) return mapped;
			if (v is Object) return v;
			Type t = v.GetType();
			if (v is Array a)
			{
				var c = (Array)a.Clone();
				map[v] = c;
				if (a.Rank == 1)
					for (int i = 0; i < c.Length; i++)
						if (Copy(a.GetValue(i), map) is var e && e != Skip) c.SetValue(e, i);
				return c;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				map[v] = list;
				foreach (object e in (IList)v) { object x = Copy(e, map); list.Add(x == Skip ? e : x); }
				return list;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false) || v is Delegate || t.Namespace?.StartsWith("System") == true) return Skip;
			object n = map[v] = New(t);
			CopyFields(v, n, map);
			return n;
		}

		// A new instance by its parameterless constructor (of any visibility), or a blank one when it has none.
		internal static object New(Type t) =>
			t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
	}
}

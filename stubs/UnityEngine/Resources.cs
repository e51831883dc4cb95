// Stand-in for Unity (UnityEngine): Resources.Load from the Resources folder (Resources.Root), TextAsset, and the loader of prefab descriptions.
//
// Prefab descriptions. A prefab that the code loads and uses ships as JSON next to its Resources path: "<path>.prefab.json" for Resources.Load("<path>").
//   { "name": "ShopWindow", "active": true, "tag": "Untagged", "layer": 0,
//     "components": [
//       { "type": "ShopWindowManager", "fields": { "grid": "@Window/Grid", "closeBtn": "@Window/Close", "count": 3, "names": ["a","b"] } },
//       { "type": "UIButton", "fields": { "onClick": [ { "target": "@", "method": "OnClose" } ] } } ],
//     "children": [ { "name": "Window", "components": [], "children": [] } ] }
// - "active" defaults to true, "tag" to "Untagged", "layer" to 0. Every object has a Transform; a "Transform" entry sets its fields (localPosition, localScale).
// - "type": a component class by name (game, plug-in or engine; the namespace may be given). "fields": public or private fields (base classes too) or settable properties, by name.
// - Values: numbers, strings, bools; enums by name; vectors and colours as [x,y,z] / [r,g,b,a] (the type's constructor with that many arguments); lists and arrays as JSON arrays.
// - A string starting with "@" is a reference inside the prefab: "@" the root, "@Window/Grid" a descendant by names. For a GameObject field the object,
//   for a Transform its transform, for another component type that component on it.
// - Another string for a GameObject or asset field (a prefab, texture, material ...) is a Resources path: Resources.Load(path, field type).
// - An object { "target": "@path", "method": "Name" } for a class constructed from (MonoBehaviour, string), NGUI's EventDelegate: the script on that object that has the method.
//   Any other JSON object makes an instance of the field's class with its fields set the same way.
// The template is built once per path and kept out of the scene (its scripts get no messages) until Instantiate puts a copy in.
//
// Other loads: a path with no description gives a blank GameObject named after the path's last part (missing art; an empty "<path>.prefab" file stands for
// such art where the editor lists the folder's prefabs); TextAsset comes from a file at the path with any other extension; any other asset type (Texture, Sprite,
// AudioClip, Material ...) is a blank placeholder of that type. Paths match without regard to case, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(byte[] data) { this.data = data; }
		public byte[] bytes => data;
		public string text => new StreamReader(new MemoryStream(data), Encoding.UTF8).ReadToEnd();
	}

	public static class Resources
	{
		/// <summary>The folder of the Resources assets (host-settable).</summary>
		public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance;
			if (loaded.TryGetValue((path, type), out Object o) && o != null) return o;
			string last = path.Substring(path.LastIndexOf('/') + 1), file;
			bool any = type == typeof(Object), prefab = any || type == typeof(GameObject);
			if (prefab && (file = Find(path, n => n.Equals(last + ".prefab.json", StringComparison.OrdinalIgnoreCase))) != null)
				o = PrefabDescription.Load(file);
			else if ((any || type == typeof(TextAsset)) && (file = Find(path, n => Path.GetFileNameWithoutExtension(n).Equals(last, StringComparison.OrdinalIgnoreCase) && !n.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase))) != null)
				o = new TextAsset(File.ReadAllBytes(file)) { name = last };
			else if (type == typeof(TextAsset))
				return null;
			else
			{
				o = prefab ? new GameObject(last, false) : (Object)Object.New(type);
				o.name = last;
			}
			return loaded[(path, type)] = o;
		}

		public static void UnloadUnusedAssets() { }

		internal static void Forget() => loaded.Clear();

		// The file under Root at that path's folder whose name matches, folders and names compared without case.
		static string Find(string path, Func<string, bool> match)
		{
			string dir = Root;
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length - 1 && dir != null; i++)
				dir = Directory.Exists(dir) ? Directory.EnumerateDirectories(dir).FirstOrDefault(d => Path.GetFileName(d).Equals(parts[i], StringComparison.OrdinalIgnoreCase)) : null;
			return dir != null && Directory.Exists(dir) ? Directory.EnumerateFiles(dir).Where(f => match(Path.GetFileName(f))).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault() : null;
		}
	}

	static class PrefabDescription
	{
		internal static GameObject Load(string file)
		{
			var fields = new List<(object target, JObject fields)>();
			GameObject root = Build(JObject.Parse(File.ReadAllText(file)), null, fields);
			foreach (var (target, f) in fields)
				foreach (JProperty p in f.Properties()) Set(target, p.Name, p.Value, root);
			return root;
		}

		static GameObject Build(JObject j, Transform parent, List<(object, JObject)> fields)
		{
			var go = new GameObject((string)j["name"], false) { tag = (string)j["tag"] ?? "Untagged", layer = (int?)j["layer"] ?? 0, activeSelfValue = (bool?)j["active"] ?? true };
			if (parent is not null) go.transform.Attach(parent);
			foreach (JObject c in j["components"] ?? new JArray())
			{
				Type t = FindType((string)c["type"]);
				Component component = t == typeof(Transform) ? go.transform : go.AddInternal(t);
				if (c["fields"] is JObject f) fields.Add((component, f));
			}
			foreach (JObject child in j["children"] ?? new JArray()) Build(child, go.transform, fields);
			return go;
		}

		static void Set(object target, string name, JToken value, GameObject root)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				if (t.GetField(name, all) is FieldInfo f) { f.SetValue(target, Value(value, f.FieldType, root)); return; }
				if (t.GetProperty(name, all) is PropertyInfo p && p.CanWrite) { p.SetValue(target, Value(value, p.PropertyType, root)); return; }
			}
			throw new MissingFieldException(target.GetType().Name, name);
		}

		static object Value(JToken v, Type type, GameObject root)
		{
			if (v.Type == JTokenType.Null) return null;
			if (typeof(Object).IsAssignableFrom(type) && v.Type == JTokenType.String)
			{
				string s = (string)v;
				if (!s.StartsWith("@")) return Resources.Load(s, type);
				GameObject go = At(s, root);
				return type.IsAssignableFrom(typeof(GameObject)) ? go : go.GetComponent(type);
			}
			if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type e = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				var items = v.Select(x => Value(x, e, root)).ToList();
				IList list = type.IsArray ? Array.CreateInstance(e, items.Count) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < items.Count; i++)
					if (type.IsArray) list[i] = items[i];
					else list.Add(items[i]);
				return list;
			}
			if (type.IsEnum) return v.Type == JTokenType.String ? Enum.Parse(type, (string)v) : Enum.ToObject(type, (long)v);
			if (v is JArray array)
			{
				ConstructorInfo ctor = type.GetConstructors().First(c => c.GetParameters().Length == array.Count);
				return ctor.Invoke(ctor.GetParameters().Select((p, i) => array[i].ToObject(p.ParameterType)).ToArray());
			}
			if (v is JObject o)
			{
				ConstructorInfo handler = type.GetConstructor(new[] { typeof(MonoBehaviour), typeof(string) });
				if (handler != null && o["target"] != null)
				{
					string method = (string)o["method"];
					MonoBehaviour target = At((string)o["target"], root).components.OfType<MonoBehaviour>().FirstOrDefault(b => Player.Methods(b.GetType(), method) != null);
					return handler.Invoke(new object[] { target, method });
				}
				object n = Object.New(type);
				foreach (JProperty p in o.Properties()) Set(n, p.Name, p.Value, root);
				return n;
			}
			return v.ToObject(type);
		}

		static GameObject At(string path, GameObject root) =>
			path == "@" ? root : root.transform.Find(path.Substring(1))?.gameObject ?? throw new ArgumentException("No object at " + path + " in prefab " + root.name);

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		// A component class by name or full name, in the engine and the assemblies that use it (those not loaded yet are loaded first).
		static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type found)) return found;
			found = Search(name);
			if (found == null)
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(Engine).ToArray())
					foreach (AssemblyName r in a.GetReferencedAssemblies()) Assembly.Load(r);
				found = Search(name) ?? throw new TypeLoadException("No component class " + name);
			}
			return types[name] = found;
		}

		static bool Engine(Assembly a) => a == typeof(Component).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine");

		static Type Search(string name) => AppDomain.CurrentDomain.GetAssemblies().Where(Engine).SelectMany(a => a.GetTypes())
			.FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
	}
}

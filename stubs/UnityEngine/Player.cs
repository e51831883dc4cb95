// Stand-in for the Unity player loop. Host side: the start program and the tests drive it, nothing in the game calls it.
// It holds the scene (root objects, the scripts that woke, coroutines, Invoke timers, pending destroys and level load), steps frames and calls the scripts' messages by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>Every exception that a message, coroutine or Invoke threw; each was logged (Debug.LogException) and the frame went on.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Runs after Application.LoadLevel(name) has cleared the old scene, so that the host can build the new scene's objects.</summary>
		public static Action<string> OnLevelLoaded;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
		internal static string levelToLoad;
		internal static bool inFrame;

		internal sealed class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
			public float repeat;
		}

		/// <summary>One frame: Start for new scripts, FixedUpdate, Update, coroutines, Invoke timers, LateUpdate, end-of-frame coroutines, destroys, level load.</summary>
		public static void Step()
		{
			inFrame = true;
			Time.frameCount++;
			Time.now += Time.deltaTime;
			Input.NextFrame();
			for (bool again = true; again;)
			{
				again = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (!b.started && Live(b))
					{
						b.started = again = true;
						Send(b, "Start");
					}
			}
			Each("FixedUpdate");
			Each("Update");
			Resume(false);
			foreach (Timer t in timers.ToArray())
			{
				if (!timers.Contains(t) || Time.now < t.at - 1e-6) continue;
				if (t.repeat > 0f) t.at += t.repeat;
				else timers.Remove(t);
				if (!Send(t.owner, t.method)) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
			}
			Each("LateUpdate");
			Resume(true);
			foreach (var d in destroys.Where(d => d.at <= Time.now + 1e-6).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				foreach (GameObject r in roots.ToArray())
					if (!r.dontDestroy) DestroyNow(r);
				Application.loadedLevelName = level;
				OnLevelLoaded?.Invoke(level);
			}
			inFrame = false;
		}

		/// <summary>Steps frames for that much game time (60 frames a second).</summary>
		public static void Run(float seconds)
		{
			for (int i = Frames(seconds); i > 0; i--) Step();
		}

		/// <summary>Steps frames until done() or maxSeconds have passed; returns done().</summary>
		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			for (int i = Frames(maxSeconds); i > 0 && !done(); i--) Step();
			return done();
		}

		static int Frames(float seconds) => (int)Math.Round(seconds * 60.0);

		/// <summary>The application goes to the background (true) or comes back (false): OnApplicationPause to every script.</summary>
		public static void Pause(bool paused) => SendAll("OnApplicationPause", paused);

		/// <summary>Drops every object (DontDestroyOnLoad ones too; no messages), coroutines, timers, time, input, the PlayerPrefs and Resources caches and the recorded exceptions.</summary>
		public static void Reset()
		{
			foreach (GameObject r in roots.ToArray()) r.Kill(false);
			roots.Clear();
			behaviours.Clear();
			coroutines.Clear();
			timers.Clear();
			destroys.Clear();
			Exceptions.Clear();
			levelToLoad = null;
			OnLevelLoaded = null;
			inFrame = false;
			Time.frameCount = 0;
			Time.now = 0;
			Time.timeScale = 1f;
			Input.Clear();
			PlayerPrefs.Forget();
			Resources.Forget();
			Application.loadedLevelName = "Title";
			Application.targetFrameRate = -1;
			Application.LastOpenedURL = null;
			Handheld.LastMovie = null;
			Application.HasQuit = false;
		}

		static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static void Each(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Live(b)) Send(b, message);
		}

		static void SendAll(string message, object arg)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy) Send(b, message, arg);
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.Ready(endOfFrame)) c.Advance();
			coroutines.RemoveAll(c => c.done);
		}

		// The scene's objects that are active in the hierarchy.
		internal static IEnumerable<GameObject> All() => roots.ToArray().SelectMany(r => r.Tree(false));

		internal static IEnumerable<Object> FindObjects(Type type) =>
			All().SelectMany<GameObject, Object>(g => type.IsAssignableFrom(typeof(GameObject)) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType));

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				if (go.dying) return;
				foreach (GameObject g in go.Tree(true)) g.dying = true;
				if (go.inScene && go.activeInHierarchy) go.Deactivated();
				go.transform.Detach();
				go.Kill(true);
			}
			else if (obj is Component c)
			{
				if (c.destroyed || c is Transform) return;
				if (c is MonoBehaviour b && b.awakened && b.enabled && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
				Remove(c, true);
				c.gameObject.components.Remove(c);
			}
			else if (obj is not null) obj.destroyed = true;
		}

		internal static void Remove(Component c, bool messages)
		{
			if (c is MonoBehaviour b && b.awakened)
			{
				if (messages) Send(b, "OnDestroy");
				behaviours.Remove(b);
				foreach (Coroutine r in coroutines)
					if ((object)r.owner == b) r.done = true;
				timers.RemoveAll(t => (object)t.owner == b);
			}
			c.destroyed = true;
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		// The script's method of that name, public or private, declared by its class or a base class below MonoBehaviour: [0] without parameters, [1] with one. Null when there is none.
		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && n < 2 && !m.IsGenericMethodDefinition) (found ??= new MethodInfo[2])[n] ??= m;
				}
			return methods[(type, name)] = found;
		}

		// Calls the message on the script (with the argument when the method takes one); an IEnumerator result runs as a coroutine. False when the script has no such method.
		internal static bool Send(MonoBehaviour b, string message, object arg = null)
		{
			MethodInfo[] m = Methods(b.GetType(), message);
			if (m == null) return false;
			MethodInfo method = arg != null ? m[1] ?? m[0] : m[0] ?? m[1];
			try
			{
				if (method.Invoke(b, method.GetParameters().Length == 1 ? new[] { arg } : null) is IEnumerator routine) b.StartCoroutine(routine);
			}
			catch (Exception e) { Report(e is TargetInvocationException t ? t.InnerException : e); }
			return true;
		}

		internal static void Report(Exception e)
		{
			Debug.LogException(e);
			Exceptions.Add(e);
		}
	}
}

// Stand-in for Unity (UnityEngine): MonoBehaviour, the base of the game's scripts: coroutines (by enumerator or by method name), Invoke timers on game time, print.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awakened, started;

		public bool useGUILayout { get; set; } = true;

		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Run(routine);
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = Player.Methods(GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var method = value != null ? m[1] ?? m[0] : m[0] ?? m[1];
			return Run((IEnumerator)method.Invoke(this, method.GetParameters().Length == 1 ? new[] { value } : null));
		}

		// The coroutine runs at once up to its first yield, as in Unity.
		Coroutine Run(IEnumerator routine)
		{
			if (!gameObject.inScene || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			Player.coroutines.Add(c);
			c.Advance();
			return c;
		}

		public void StopCoroutine(IEnumerator routine) => Stop(c => c.routine == routine);
		public void StopCoroutine(Coroutine routine) => Stop(c => c == routine);
		public void StopAllCoroutines() => Stop(c => true);
		void Stop(System.Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in Player.coroutines)
				if ((object)c.owner == this && which(c)) c.done = true;
		}

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Player.timers.Add(new Player.Timer { owner = this, method = methodName, at = Time.now + time, repeat = repeatRate });
	}
}

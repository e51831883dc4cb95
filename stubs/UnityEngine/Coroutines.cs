// Stand-in for Unity (UnityEngine): coroutines and what they yield. A yield of null (or any other value, a WWW included) waits for the next frame,
// WaitForSeconds for that much game (scaled) time, WaitForEndOfFrame for the end of the frame, a Coroutine for that coroutine's end;
// a yielded IEnumerator runs to its end first, as a nested coroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitFor;
		double at;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			stack.Push(routine);
		}

		internal bool Ready(bool endOfFrame) => !done && (waitFor is WaitForEndOfFrame) == endOfFrame && waitFor switch
		{
			WaitForSeconds => Time.now >= at - 1e-6,
			Coroutine other => other.done,
			_ => Time.frameCount >= at,
		};

		// Runs the coroutine up to its next yield; an exception ends it and is reported.
		internal void Advance()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					done = true;
					Player.Report(e);
					return;
				}
				if (done) return;
				if (!more)
				{
					stack.Pop();
					done = stack.Count == 0;
					continue;
				}
				waitFor = top.Current;
				if (waitFor is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				at = waitFor is WaitForSeconds w ? Time.now + w.seconds
					: waitFor is WaitForEndOfFrame && Player.inFrame ? Time.frameCount : Time.frameCount + 1;
				return;
			}
		}
	}
}

// Stand-in for Unity (UnityEngine): Input. The device gives nothing: the host queues key presses and clicks, each seen in the frame it is queued for.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		sealed class Event
		{
			public int frame;
			public KeyCode key;
			public bool mouse, up, move;
			public Vector3 position;
		}

		static readonly List<Event> queue = new List<Event>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static bool mouseDown, mouseHeld, mouseUp;
		static Touch[] touches = new Touch[0];

		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		public static float GetAxis(string axisName) => 0f;

		/// <summary>A press of the key: down in the next frame, up in the frame after.</summary>
		public static void QueueKeyDown(KeyCode key)
		{
			Queue(new Event { key = key }, 1);
			Queue(new Event { key = key, up = true }, 2);
		}

		/// <summary>A press of the left mouse button (a tap) at a screen position: down in the next frame, held for holdSeconds, then up.</summary>
		public static void QueueMouseClick(Vector3 position, float holdSeconds = 0f)
		{
			Queue(new Event { mouse = true, position = position }, 1);
			Queue(new Event { mouse = true, up = true, position = position }, 2 + (int)Math.Round(holdSeconds * 60.0));
		}

		/// <summary>A drag with the left mouse button: down at from in the next frame, moved to to in the frame after, held there for holdSeconds, then up.</summary>
		public static void QueueMouseDrag(Vector3 from, Vector3 to, float holdSeconds = 0f)
		{
			Queue(new Event { mouse = true, position = from }, 1);
			Queue(new Event { mouse = true, move = true, position = to }, 2);
			Queue(new Event { mouse = true, up = true, position = to }, 3 + (int)Math.Round(holdSeconds * 60.0));
		}

		static void Queue(Event e, int frames)
		{
			e.frame = Time.frameCount + frames;
			queue.Add(e);
		}

		internal static void NextFrame()
		{
			keysDown.Clear();
			keysUp.Clear();
			mouseDown = mouseUp = false;
			foreach (Event e in queue.Where(e => e.frame <= Time.frameCount).ToList())
			{
				queue.Remove(e);
				if (!e.mouse) (e.up ? keysUp : keysDown).Add(e.key);
				else
				{
					mousePosition = e.position;
					mouseDown = !e.up && !e.move;
					mouseHeld = !e.up;
					mouseUp = e.up;
				}
			}
		}

		internal static void Clear()
		{
			queue.Clear();
			NextFrame();
			mouseHeld = false;
			mousePosition = Vector3.zero;
		}
	}
}

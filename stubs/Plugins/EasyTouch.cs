// Stand-in for EasyTouch: the gesture events the game subscribes to; no device raises them, the host does (EasyTouch.RaiseSwipe etc.).
using System.Collections.Generic;
using UnityEngine;

public class Gesture
{
	public float deltaTime;
	public Vector2 deltaPosition;
	public float deltaPinch;
}

public class EasyTouch : MonoBehaviour
{
	public delegate void GestureHandler(Gesture gesture);

	public static event GestureHandler On_SwipeStart;
	public static event GestureHandler On_Swipe;
	public static event GestureHandler On_SwipeEnd;
	public static event GestureHandler On_PinchIn;
	public static event GestureHandler On_PinchOut;
	public static event GestureHandler On_PinchEnd;

	/// <summary>
	/// In this stub nothing reads these cameras; in EasyTouch they are used to tell whether a touch
	/// falls on an NGUI widget.
	/// </summary>
	public List<Camera> nGUICameras = new List<Camera>();

	public static void RaiseSwipeStart(Gesture gesture) { if (On_SwipeStart != null) On_SwipeStart(gesture); }
	public static void RaiseSwipe(Gesture gesture) { if (On_Swipe != null) On_Swipe(gesture); }
	public static void RaiseSwipeEnd(Gesture gesture) { if (On_SwipeEnd != null) On_SwipeEnd(gesture); }
	public static void RaisePinchIn(Gesture gesture) { if (On_PinchIn != null) On_PinchIn(gesture); }
	public static void RaisePinchOut(Gesture gesture) { if (On_PinchOut != null) On_PinchOut(gesture); }
	public static void RaisePinchEnd(Gesture gesture) { if (On_PinchEnd != null) On_PinchEnd(gesture); }
}

// Stand-in for NGUI (UICamera's tap): the host's way to tap an NGUI object, since no device raises touches.
using UnityEngine;

public static class NGUIHost
{
	// What NGUI's UICamera does for a tap on go: OnPress(true), OnPress(false), OnClick, sent to the object.
	// An inactive object or one whose collider is disabled is not hit: returns false.
	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return false;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}

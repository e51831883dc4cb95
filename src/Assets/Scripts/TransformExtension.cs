/*
 * Extension methods that replace or offset one axis of a Transform's world position, local
 * position or local scale, or set all local Euler angles. Each builds a new Vector3 from the other
 * current components, since a Vector3 read from a Transform is a copy.
 */
using UnityEngine;

/// <summary>
/// Transformの座標、スケール、回転を1軸だけ変える拡張メソッド
/// </summary>
public static class TransformExtension
{
	public static void SetPositionX(this Transform t, float x)
	{
		t.position = new Vector3(x, t.position.y, t.position.z);
	}

	public static void SetPositionZ(this Transform t, float z)
	{
		t.position = new Vector3(t.position.x, t.position.y, z);
	}

	public static void AddPositionX(this Transform t, float x)
	{
		// Offsets read the current value and go through the matching setter, so y and z are kept.
		t.SetPositionX(t.position.x + x);
	}

	public static void AddPositionY(this Transform t, float y)
	{
		t.position = new Vector3(t.position.x, t.position.y + y, t.position.z);
	}

	public static void SetLocalPositionX(this Transform t, float x)
	{
		t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z);
	}

	public static void SetLocalPositionY(this Transform t, float y)
	{
		t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
	}

	public static void SetLocalPositionZ(this Transform t, float z)
	{
		t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, z);
	}

	public static void AddLocalPositionX(this Transform t, float x)
	{
		t.SetLocalPositionX(t.localPosition.x + x);
	}

	public static void AddLocalPositionY(this Transform t, float y)
	{
		t.SetLocalPositionY(t.localPosition.y + y);
	}

	public static void SetLocalScaleX(this Transform t, float x)
	{
		t.localScale = new Vector3(x, t.localScale.y, t.localScale.z);
	}

	public static void SetLocalEulerAngles(this Transform t, float x, float y, float z)
	{
		// Sets all three angles at once; none of the current rotation is kept.
		t.localEulerAngles = new Vector3(x, y, z);
	}
}

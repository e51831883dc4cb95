// Stand-in for the Bézier helpers (Bezier, BezierPoint, BezierCurve): cubic Bézier curves through the points the game gives.
using System;
using UnityEngine;

[Serializable]
public class Bezier
{
	public Vector3 p0, p1, p2, p3;

	// p0 start, p1 and p2 control points, p3 end.
	public Bezier(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
	{
		p0 = v0;
		p1 = v1;
		p2 = v2;
		p3 = v3;
	}

	public Vector3 GetPointAtTime(float t)
	{
		float u = 1f - t;
		return p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t);
	}
}

// A point of a curve: its position, with handles (offsets from it) towards the previous and the next point.
public class BezierPoint : MonoBehaviour
{
	public Vector3 handle1;
	public Vector3 handle2;

	public Vector3 position { get { return transform.position; } }
}

public static class BezierCurve
{
	// The point at t (0..1) on the segment from p1 to p2, pulled by p1's outgoing and p2's incoming handle.
	public static Vector3 GetPoint(BezierPoint p1, BezierPoint p2, float t)
	{
		return new Bezier(p1.position, p1.position + p1.handle2, p2.position + p2.handle1, p2.position).GetPointAtTime(t);
	}
}

// Stand-in for NGUI (grid and scrolling): UIGrid lays out its active children in cells; UIScrollView and UIDragScrollView keep their state; UICenterOnChild centers on a child.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	void Start() { Reposition(); }

	// Active children in their order, row by row (or column by column), cells growing right and down.
	public void Reposition()
	{
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public bool disableDragIfFits;

	public void ResetPosition() { }
	public void UpdatePosition() { }
	public void Scroll(float delta) { }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

// Centering moves the clipping of the scroll view's panel (on the same object) onto the child. As in NGUI, at Start and whenever it is enabled
// it centers on the active child nearest to the clipping's center.
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;
	public GameObject centeredObject { get; private set; }

	void Start() { Recenter(); }

	void OnEnable() { Recenter(); }

	void Recenter()
	{
		UIPanel panel = GetComponent<UIPanel>();
		Vector3 center = panel != null ? (Vector3)panel.clipOffset : Vector3.zero;
		Transform nearest = null;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf && (nearest == null || (child.localPosition - center).sqrMagnitude < (nearest.localPosition - center).sqrMagnitude))
				nearest = child;
		if (nearest != null) CenterOn(nearest);
	}

	public void CenterOn(Transform target)
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (target != null && panel != null) panel.clipOffset = target.localPosition;
		centeredObject = target != null ? target.gameObject : null;
		if (onCenter != null) onCenter(centeredObject);
	}
}

// Stand-in for NGUI (grid and scrolling): UIGrid lays out its active children in cells; UIScrollView, UIDragScrollView and UICenterOnChild keep their state.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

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

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;
	public GameObject centeredObject { get; private set; }

	public void CenterOn(Transform target)
	{
		centeredObject = target != null ? target.gameObject : null;
		if (onCenter != null) onCenter(centeredObject);
	}
}

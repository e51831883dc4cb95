// Stand-in for NGUI (panel and root): UIPanel and UIRoot hold the values the game sets (nothing is clipped or drawn); UIRoot.activeHeight follows NGUI's scaling rules.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public enum RenderQueue { Automatic, StartAt }

	public float alpha = 1f;
	public int depth;
	public RenderQueue renderQueue;
	public int startingRenderQueue = 3000;
	public int sortingOrder;
	public Vector2 clipOffset;

	public void SetRect(float x, float y, float width, float height) { }
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }

	public Scaling scalingStyle;
	public int manualWidth = 1280;
	public int manualHeight = 720;
	public bool fitWidth;

	// The virtual screen height: the design height, or the one that keeps the design width on screen.
	public int activeHeight
	{
		get
		{
			if (scalingStyle == Scaling.Flexible) return Screen.height;
			float aspect = (float)Screen.width / Screen.height, design = (float)manualWidth / manualHeight;
			bool byWidth = fitWidth && design > aspect;
			return byWidth ? Mathf.RoundToInt(manualWidth / aspect) : manualHeight;
		}
	}
}

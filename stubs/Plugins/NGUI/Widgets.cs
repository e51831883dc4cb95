// Stand-in for NGUI (widgets): UIWidget, UIBasicSprite, UISprite, UITexture, UILabel, UIAtlas hold what the game sets and reads; no drawing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, Center = 4, Bottom = 7 }
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;
	public Pivot pivot = Pivot.Center;
	public AspectRatioSource keepAspectRatio;

	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }

	public void SetDimensions(int w, int h) { width = w; height = h; }

	// Only the size is kept: nothing is drawn, and the position stays where the game puts it.
	public void SetRect(float x, float y, float w, float h) { SetDimensions(Mathf.RoundToInt(w), Mathf.RoundToInt(h)); }

	public void MakePixelPerfect() { }
	public void ResizeCollider() { }
	public void CheckLayer() { }
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced }
	public enum Flip { Nothing, Horizontally }

	public Type type;
	public Flip flip;
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

public class UILabel : UIWidget
{
	public enum Effect { None, Outline8 = 3 }

	public string text = "";
	public int fontSize = 16;
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = new Vector2(1f, 1f);
	public Color gradientTop = Color.white;
}

public class UIAtlas : MonoBehaviour
{
}

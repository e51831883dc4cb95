// Stand-in for Unity (UnityEngine, UnityEngine.UI): the uGUI pieces of the debug overlay: text, image, rect transform and canvas group, holding what the code sets.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
	}
}

/*
 * Caches the sprite's pixel size at Awake with four units taken off the width, and exposes it
 * through Size, Width and Height.
 */
using UnityEngine;

public class BgHomeMountain : MonoBehaviour 
{
	[SerializeField]private UISprite sprite;
	
	private CommonClass.Size size;

	// サイズ情報
	public CommonClass.Size Size{ get { return size; } }

	public int Width { get { return size.width; } }
	public int Height { get { return size.height; } }

	private void Awake () 
	{
		size = new CommonClass.Size(sprite.width, sprite.height);
		size.width -= 4;
	}
}

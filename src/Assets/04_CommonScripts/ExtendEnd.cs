/*
 * Shows a short-lived limit notice when an area edge marker is tapped. Start fits the 2D collider
 * to the sprite and picks a horizontal popup offset from the object's name and the scene. Each
 * click spawns a queued PopMessage, and the finish of its alpha tween calls EndAnime to destroy
 * the oldest one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof (BoxCollider2D))]
public class ExtendEnd : MonoBehaviour
{
	private float _height;
	private float _width;
	private Queue<GameObject> que = new Queue<GameObject> ();
	
	void Start()
	{
		BoxCollider2D collider = GetComponent<BoxCollider2D>( );
		UISprite sprite = GetComponent<UISprite>();
		collider.size = new Vector2(sprite.width,sprite.height);
		collider.offset = new Vector2( 0, 0 );
		collider.size = new Vector2( sprite.width, sprite.height );
		
		// A name containing "L" puts popups 300 to the right. Any other name puts them 300 to the
		// left, or 600 to the left in AreaMine.
		if (name.Contains ("L")) {
			_width = 300;
		} else if(Application.loadedLevelName == "AreaMine") {
			_width = -600; //鉱山だけ左右が反対
		} else {
			_width = -300; 
		}
		
		_height = sprite.height / 2f;

	}

	public void OnClickEvent()
	{
		EventDelegate del = new EventDelegate();
		del.Set(this,"EndAnime");
		var gobj =  Instantiate( ResourceManager.Load("Prefabs/Common/PopMessage") ) as GameObject;
		gobj.transform.parent = transform;
		float ratio = CommonFunc.GetMainCameraManager().CameraScale;
		gobj.transform.localScale = Vector3.one * ratio;
		// InverseLerp clamps to 0..1, so a camera scale of 1.35 gives 0.5 and an extra ±50, for
		// example x = 300 + 50 = 350.
		float x_offset = Mathf.InverseLerp( 0.7f, 2f, ratio );
		float _width_scale = 0;
		if (name.Contains ("L")) {
			_width_scale = Mathf.Lerp( 0f, 100f, x_offset );
		} else {
			_width_scale = Mathf.Lerp( 0f, -100, x_offset );
		}
		gobj.transform.localPosition = new Vector3(_width + _width_scale, _height);
		gobj.GetComponentInChildren<UILabel>().text = LocalizeManager.LoadText("EXTENDAREATEXT_4_ExtendAreaLimitNotice");
		que.Enqueue(gobj);
		var pos = gobj.GetComponentInChildren<TweenPosition>();
		pos.from = new Vector3(0,100,0);
		pos.to = new Vector3(0,300,0);
		pos.PlayForward();
		var anim = gobj.GetComponentInChildren<TweenAlpha>();
		anim.onFinished.Add(del);
		anim.ResetToBeginning();
		anim.PlayForward();
	}

	private void EndAnime()
	{
		// The dequeued popup is the oldest one, which matches the one finishing only while popups
		// finish in the order they were spawned.
		Destroy(que.Dequeue());
	}
	
}

/*
 * Shows a full-screen effect overlay that turns off autosave while it exists. Clicks are ignored
 * for the first two seconds. After that, a mouse release runs the callback, sets the game state to
 * NORMAL and destroys the object.
 */
using System;

using UnityEngine;

public class EffectManager : MonoBehaviour
{
	public Action callback = null;
	private float nowTime = 0.0f;
	private float waitTime = 2.0f;
	private bool isWait = true;

	public void Awake()
   	{
		CommonFunc.IsAutoSave = false;
	}
	
	// Use this for initialization
	public void Start() {
		CommonFunc.UIWindow = this.gameObject;
		CommonFunc.gameState = CommonFunc.GameState.EFFECT_OVERRAY;
    }
	
	// Update is called once per frame
	public void Update()
	{
		if (this.isWait == true)
		{
			this.nowTime += Time.deltaTime;
			if (this.nowTime >= this.waitTime)
			{
				this.isWait = false;
			}
		}
		if (Input.GetMouseButtonUp( 0 ) && this.isWait == false)
		{
			CommonFunc.UIWindow = null;
			this.gameObject.name = "DestroyObject";

			if (this.callback != null)
			{
				this.callback();
			}
			CommonFunc.gameState = CommonFunc.GameState.NORMAL;

			
			GameObject.Destroy (this.gameObject);
		}
	}

    public void OnDestroy()
	{
		// Autosave comes back here, so it resumes however the object is destroyed, not only on the
		// click path.
		CommonFunc.IsAutoSave = true;
	}
}

/*
 * Shows a quest-clear overlay. On Awake it turns off autosave, registers itself as the UI window,
 * saves the current game state and switches to EFFECT_OVERRAY. After a two-second grace period,
 * the first mouse release restores the state, fires each animator's End trigger, may play the
 * scene BGM and destroys the object one second later.
 */
using System;

using UnityEngine;

public class EffectQuestClearManager : MonoBehaviour
{
	public Animator[] animatorList;
	public GameObject kamihubuki;

	public Action callback = null;
    private float nowTime = 0.0f;
	private bool isDestroy = false;
	private CommonFunc.GameState prevState;
	private float waitTime = 2.0f;
	private bool isWait = true;

	public void Awake()
	{
		CommonFunc.IsAutoSave = false;
		CommonFunc.UIWindow = this.gameObject;
		prevState = CommonFunc.gameState;
		CommonFunc.gameState = CommonFunc.GameState.EFFECT_OVERRAY;
	}
	
	// Use this for initialization
	public void Start() {
		
    }
	
	// Update is called once per frame
	public void Update()
	{
		// エフェクト受付猶予
		if (this.isWait == true)
		{
			this.nowTime += Time.deltaTime;
			if (this.nowTime >= this.waitTime)
			{
				this.isWait = false;
			}
		}

		if (Input.GetMouseButtonUp( 0 ) && this.isWait == false && this.isDestroy == false)
		{
			// Set first so clicks during the one-second delayed Destroy do not run this block
			// again.
			isDestroy = true;
			CommonFunc.UIWindow = null;
            this.gameObject.name = "DestroyObject";

			if (this.callback != null)
			{
				// The saved state is restored before the callback runs, so any state the callback
				// sets stays in place.
				CommonFunc.gameState = prevState;
				this.callback();
			}
			else
			{
				CommonFunc.gameState = CommonFunc.GameState.NORMAL;
			}

			for( int ii = 0; ii < animatorList.Length; ii++ )
			{
				animatorList[ii].SetTrigger("End");
			}
			// LvUpobjectPrefabを呼んでいる場合は、そちらからBGMを呼ぶ
			if (PlayerDataCenter.PlayerData.LvUpFlg == false)
			{
				CommonFunc.PlaySceneBgm();
			}

            GameObject.Destroy(kamihubuki);
			GameObject.Destroy (this.gameObject,1f);
		}
	}

	public void OnDestroy()
	{
		CommonFunc.IsAutoSave = true;
	}

}

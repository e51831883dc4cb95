/*
 * Shows five notification toggles, each backed by a 0/1 field on PlayerDataCenter, and keeps each
 * button's sprite named after that field's current value. Awake computes the lower scroll limit
 * and syncs all five sprites, and each click flips one field and resyncs that sprite. DoUpdate
 * hides the up or down arrow when the grid reaches a scroll limit, and fading out always creates
 * the settings window again.
 */
using UnityEngine;

/// <summary>
/// プッシュウィンドウ
/// </summary>
public class PushWindowManager : WindowBase
{
	public Transform gridTran;
	public GameObject up;
	public GameObject down;
	public UISprite cropPushSprite;
	public UISprite craftPushSprite;
	public UISprite buildPushSprite;
	public UISprite questPushSprite;
	public UISprite marketPushSprite;

	/// <summary>
	/// Grid y at which the list is scrolled fully down; set in Awake from rowCount and scrollTopY.
	/// </summary>
	private float scrollBottomY;
	private float scrollTopY = 260f;
	private int rowCount = 5;

	private void Awake()
	{
		//offset - (scrollView Height - gridschroll)
		scrollBottomY = 220 * (rowCount - 4) + scrollTopY - 80f;

		ChangeCropBtn();
		ChangeCraftBtn();
		ChangeBuildBtn();
		ChangeQuestBtn ();
		ChangeMarketBtn ();
	}

	
	/// <summary>
	/// Update this instance.
	/// </summary>
	protected override void DoUpdate()
	{
		//スクロール位置に応じて

		if (gridTran.localPosition.y <= scrollTopY) {
			up.SetActive (false);
		} else {
			up.SetActive (true);
		}
		// At or beyond the bottom limit (400) the down arrow is hidden; between the two limits
		// both arrows show.
		if (gridTran.localPosition.y >= scrollBottomY) {
			down.SetActive (false);
		} else {
			down.SetActive (true);
		}
	}

	/// <summary>
	/// 窓の自分がなくなる時
	/// </summary>
	public override void OnFadeOutComplete()
	{
		CommonFunc.CreateWindow("Prefabs/Common/Window/SettingWindow", "SettingWindow", SoundManager.SeName.WindowOpen, false);
		base.OnFadeOutComplete();
	}

	/// <summary>
	/// Cropプッシュが押された時
	/// </summary>
	public void CropPushClick()
	{
		// Only 0 becomes 1; any other stored value is treated as on and becomes 0.
		if (PlayerDataCenter.CropGrowEndPush == 0) {
			PlayerDataCenter.CropGrowEndPush = 1;
		}
		else {
			PlayerDataCenter.CropGrowEndPush = 0;
		}

		ChangeCropBtn();
	}
	/// <summary>
	/// Craftプッシュで品が押された時
	/// </summary>
	public void CraftPushClick()
	{
		if (PlayerDataCenter.CraftEndPush == 0)  {
			PlayerDataCenter.CraftEndPush = 1;
		}
		else {
			PlayerDataCenter.CraftEndPush = 0;
		}
		ChangeCraftBtn();
	}
	/// <summary>
	/// Buildプッシュが押された時
	/// </summary>
	public void BuildPushClick()
	{
		if (PlayerDataCenter.BuildEndPush == 0)  {
			PlayerDataCenter.BuildEndPush = 1;
		}
		else {
			PlayerDataCenter.BuildEndPush = 0;
		}

		ChangeBuildBtn();
	}
	/// <summary>
	/// Questプッシュが押された時
	/// </summary>
	public void QuestPushClick()
	{
		if (PlayerDataCenter.QuestPush == 0)
		{
			PlayerDataCenter.QuestPush = 1;
		}else{
			PlayerDataCenter.QuestPush = 0;
		}

		ChangeQuestBtn();

	}
	/// <summary>
	/// Marketプッシュが押された時
	/// </summary>
	public void MarketPushClick()
	{
		if (PlayerDataCenter.MarketPush == 0)
		{
			PlayerDataCenter.MarketPush = 1;
		}else{
			PlayerDataCenter.MarketPush = 0;
		}
		ChangeMarketBtn();
	}


	/// <summary>
	/// Cropプッシュボタンをきりかえる
	/// </summary>
	private void ChangeCropBtn()
	{
		// The stored value is appended as is, so 1 gives btt_push_1 and 0 gives btt_push_0.
		cropPushSprite.spriteName = "btt_push_" + PlayerDataCenter.CropGrowEndPush;
	}
	/// <summary>
	/// Craftプッシュボタンをきりかえる
	/// </summary>
	private void ChangeCraftBtn()
	{
		craftPushSprite.spriteName = "btt_push_" + PlayerDataCenter.CraftEndPush;
	}
	/// <summary>
	/// Buildプッシュボタンをきりかえる
	/// </summary>
	private void ChangeBuildBtn()
	{
		buildPushSprite.spriteName = "btt_push_" + PlayerDataCenter.BuildEndPush;
	}
	/// <summary>
	/// Questプッシュボタンをきりかえる
	/// </summary>
	private void ChangeQuestBtn()
	{
		questPushSprite.spriteName = "btt_push_" + PlayerDataCenter.QuestPush;
	}
	/// <summary>
	/// Marketプッシュボタンをきりかえる
	/// </summary>
	private void ChangeMarketBtn()
	{
		marketPushSprite.spriteName = "btt_push_" + PlayerDataCenter.MarketPush;
	}

}

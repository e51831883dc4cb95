/*
 * Rolls a reward when the wish-bottle window starts, then grants and animates it when the window
 * is opened. Start builds a weighted table from the bottle reward master, adds a "0" no-reward
 * entry holding the remaining percentage, picks an index with RandomProbability, checks the count,
 * and sets kind and the icon. SetData fills the labels and stores the letter ID and type.
 * OpenWindow records today's network date and shows the window; one second later it grants gold,
 * orbs or items according to kind, shrinks the icon and finally allows closing. CloseWindow does
 * nothing until then, and it saves player data once before the base close.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 願い瓶獲得ウインドウ
/// </summary>
public class WishBottleWindow : WindowBase {
	[SerializeField]
	private UILabel _titleLabel;
	[SerializeField]
	private UILabel _detailLabe;
	[SerializeField]
	private GameObject _CurveGold;
	[SerializeField]
	private GameObject _CurveOrb;
	[SerializeField]
	private GameObject _iconBg;
	[SerializeField]
	private UISprite itemSprite;

	private string[] _titles;
	private string[] _details;
	
	private string _LetterID = string.Empty;
	private string _Type = string.Empty;
	private string _ItemID;
	private bool _isClose = false;
	private int count;
	private int kind;
	private bool _isClosing = false;

	///<summary>
	///始業時
	///</summary>
	private void Start(){
		var masterBottleReward = MasterDataCenter.getMasterBottleReward;

		// The extra slot at the end holds the no-reward entry.
		var probability = new float[masterBottleReward.Count + 1];
		var itemID = new string[masterBottleReward.Count + 1];

		var i = 0;
		float total = 0;
		foreach(var tmp in masterBottleReward.Values){
			total += tmp.Probability;

			probability[i] = tmp.Probability;
			itemID[i] = tmp.ItemID;
			i++;
		}

		int index = 0;
		// An empty master puts "0" in slot 0 and keeps index 0, so no reward is given. Example:
		// rewards with weights 30 and 50 give a total of 80, and the extra slot gets 20 with ID
		// "0", making [30, 50, 20]. A total above 100 is logged, and the method returns before
		// count, kind or the icon are set.
		if (masterBottleReward.Count == 0) {
			itemID [0] = "0";
		} else if (100f - total >= 0) {
			probability [i] = 100 - total;
			itemID [i] = "0";
			index = RandomProbability (probability);
		} else {
			Debug.LogError ("Wish Bottle Probability Error "+ total);
			return;
		}

		string id = itemID [index];

		if (id == "0") {
			count = 0;
		} else if (masterBottleReward[id].Num > 0 && masterBottleReward[id].Num <= 99) {
			count = masterBottleReward[id].Num;
		}
		else {
			Debug.LogError ("Wish Bottle Error Item Count 0 :["+ id +"]");
			id = "0";
			count = 0;
		}

		// Three fixed IDs get kinds 0, 1 and 2 with their own icons. Any other ID found in the
		// item master is kind 3 and keeps its ID for the grant. "0" becomes kind -1 and hides the
		// icon.
		if (id == "2025002901") {
			kind = 0;
            CommonFunc.SetItemTexture(itemSprite, "ic_negai");
		} else if (id == "2000000002") {
			kind = 1;
            CommonFunc.SetItemTexture(itemSprite, "ic_gold");
		} else if (id == "2000000001") {
			kind = 2;
            CommonFunc.SetItemTexture(itemSprite, "ic_orb");
		} else if (MasterDataCenter.getMasterItem.ContainsKey (id)) {
			kind = 3;
            CommonFunc.SetItemTexture(itemSprite, id);
			_ItemID = id;
		} else if(id == "0") {
			kind = -1;
			_iconBg.SetActive(false);
			itemSprite.gameObject.SetActive(false);
		} else {
			// An unknown ID is logged and the icon is hidden, but kind is left unchanged.
			Debug.LogError ("Wish Bottle Error ItemID :["+ id +"]");
			_iconBg.SetActive(false);
			itemSprite.gameObject.SetActive(false);
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.LetterOpen,1.0f,1.0f);
	}
	/// <summary>
	/// Weighted pick: a point drawn from 0 to the total walks down the weights. With [30, 50, 20]
	/// and a point of 65, the point is not below 30, so 35 remains; 35 is below 50, so index 1 is
	/// returned. The last return covers a point equal to the total.
	/// </summary>
	private int RandomProbability(params float[] _probability)
	{
		float total = 0;
		foreach (float elem in _probability) {
			total += elem;
		}

		float randomPoint = UnityEngine.Random.value * total;

		for (int i = 0; i < _probability .Length; i++)
		{
			if (randomPoint < _probability[i])
			{
				return i;
			}
			else
			{
				randomPoint -= _probability[i];
			}
		}
		return _probability.Length - 1;
	}
	public void SetData(string _title, string _detile, string _letterID, string _type)
	{
		_titleLabel.text = _title;
		_detailLabe.text = _detile;
		_Type = _type;
		_LetterID = _letterID;
	}

	public void OpenWindow()
	{
		StartCoroutine( _OpenWindow() );
	}

	private IEnumerator _OpenWindow()
	{
		System.DateTime now = NetworkManager.GetNetworkDateTime ();

		// Stores the current network date and time under wish_today.
		PlayerPrefs.SetString ("wish_today", now.ToString ());

		if (_Type == "2") {
			// For type "2", the last character of the letter ID is parsed as a digit and one is
			// added. The result is stored as two digits, so an ID ending in 4 stores "05" and one
			// ending in 9 stores "10".
			int next = int.Parse (_LetterID.Substring (_LetterID.Length-1));
			next = next + 1;
			PlayerPrefs.SetString ("wish_bookmarkt", next.ToString("00"));
		}

		Debug.Log ( now.ToString() );

		// ウィンドウを表示する
		windowTweener.gameObject.SetActive( true );

		yield return new UnityEngine.WaitForSeconds( 1.0f );

		// Gold and orb grants raise the counter panel to depth 24 and disable its add button while
		// the effect flies to it. Both are restored after the final wait below.
		if (kind == 1) {
			PlayerDataCenter.PlayerData.AddGold( count );

			//金
			UIPanel panel = CommonFunc.getUIController ().GoldObject.GetComponent<UIPanel> ();
			panel.depth = 24;

			var panelTran = panel.gameObject.transform.FindChild("BtnGoldAdd");
			panelTran.GetComponent<BoxCollider>().enabled = false;

			CommonFunc.CreateEffectQuestClearPayment( Vector3.zero, EffectQuestClearPayment.Kind.GOLD, count,  _CurveGold, null, false, true, "EffectQuestClearPayment");
		} else if (kind == 2) {
			PlayerDataCenter.PlayerData.AddFreeOrb( count );

			//金剛石
			UIPanel panel = CommonFunc.getUIController ().OrbObject.GetComponent<UIPanel> ();
			panel.depth = 24;

			var panelTran = panel.gameObject.transform.FindChild("BtnOrblAdd");
			panelTran.GetComponent<BoxCollider>().enabled = false;

			CommonFunc.CreateEffectQuestClearPayment( Vector3.zero, EffectQuestClearPayment.Kind.ORB, count,  _CurveOrb, null, false, true, "EffectQuestClearPayment");
		} else if (kind == 0) {
			//願い瓶のスタンプ
			CommonFunc.getUIController ().storageGauge.SetActive (true);
			var storagePanel = CommonFunc.getUIController ().storageGauge.GetComponent<UIPanel> ();
			storagePanel.depth = 24;
			PlayerDataCenter.PlayerItemData.AddItem("2025002901", count);

			CommonFunc.CreateEffectQuestClearPayment( Vector3.zero, EffectQuestClearPayment.Kind.PIECE, count,  _CurveOrb, null, false, true, "EffectItem");

		} else if (kind == 3) {
			//指定のアイテムをもらう
			CommonFunc.getUIController ().storageGauge.SetActive (true);
			var storagePanel = CommonFunc.getUIController ().storageGauge.GetComponent<UIPanel> ();
			storagePanel.depth = 24;
			PlayerDataCenter.PlayerItemData.AddItem(_ItemID, count);

			CommonFunc.CreateEffectQuestClearPayment( Vector3.zero, EffectQuestClearPayment.Kind.ITME, count,  _CurveOrb, null, false, true, "EffectItem",_ItemID);
		}

		// The icon shrinks over 1 s, and the 2.5 s wait lets the grant effect play out before the
		// icon is hidden.
		iTween.ScaleTo(_iconBg, iTween.Hash("x", 0f, "y", 0f, "z", 0f, "time", 1f));
		iTween.ScaleTo(itemSprite.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0f, "time", 1f));
        //アニメ時間による空白秒数
        yield return new UnityEngine.WaitForSeconds( 2.5f );
		_iconBg.SetActive(false);
		itemSprite.gameObject.SetActive(false);

		// This is the only place that sets _isClose, so closing is refused until the grant
		// animation is done. The kind -1 path also reaches here.
		_isClose = true;
		MoveEnd ();

		yield return new UnityEngine.WaitForSeconds( 0.5f );

		// Restores the depth and the add button that were changed above for the same kind.
		if (kind == 1) {
			//金
			UIPanel panel = CommonFunc.getUIController ().GoldObject.GetComponent<UIPanel> ();
			panel.depth = 0;

			var panelTran = panel.gameObject.transform.FindChild("BtnGoldAdd");
			panelTran.GetComponent<BoxCollider>().enabled = true;
		} else if (kind == 2) {
			//金剛石
			UIPanel panel = CommonFunc.getUIController ().OrbObject.GetComponent<UIPanel> ();
			panel.depth = 0;

			var panelTran = panel.gameObject.transform.FindChild("BtnOrblAdd");
			panelTran.GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// 動き終了
	/// </summary>
	private void MoveEnd() {
		CommonFunc.UpdateUI ();
	}

	/// <summary>
	/// ウインドウごとの更新
	/// </summary>
	protected override void DoUpdate()
	{
	}

	public override void CloseWindow()
	{
		if(! _isClose)//閉じれない場合は終了
			return;

		// _isClosing makes the save and the base close run once, even if CloseWindow is called
		// again.
		if (! _isClosing) {
			_isClosing = true;
			PlayerDataCenter.LocalSavePlayerData (false);
			base.CloseWindow ();
		}
	}
}

/*
 * Builds and plays the level-up reward window. Awake looks up the master rows for the next level
 * (ShowLv + 1) and credits that level's orbs and pieces to the player. It then fills the grid with
 * one tile per reward: the prebuilt orb tile, pieces, items unlocked at that level, a sell-limit
 * increase for 2030001001, and buildings whose ids contain 20310013. Start hands the window to
 * UIController.EffectLvUp. ShowUI plays the sound and the opening tween, whose finish starts the
 * text animation and enables OK. OkClick closes the window once, and OnFadeOutComplete runs the
 * next level-up check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Lvアップ
/// </summary>
public class LvUpWindowManager : WindowBase
{
	/// <summary>
	/// 説明
	/// </summary>
	public UILabel detailText;

	/// <summary>
	/// アイテム表示用グリッド
	/// </summary>
	public UIGrid grid;

	/// <summary>
	/// オーブ
	/// </summary>
	public GameObject newOrb;

	/// <summary>
	/// OKボタン
	/// </summary>
	public GameObject btnOk;

	/// <summary>
	/// アニメーション
	/// </summary>
	public GameObject lvUpAnim;

	/// <summary>
	/// アニメーション表示開始
	/// </summary>
	public GameObject animIn;

	/// <summary>
	/// アニメーションループ
	/// </summary>
	public GameObject animLoop;

	/// <summary>
	/// アニメーション表示終了
	/// </summary>
	public GameObject animOut;

	/// <summary>
	/// 紙吹雪
	/// </summary>
	public GameObject kamihubuki;

	/// <summary>
	/// Level being celebrated, which is the displayed level plus one; it is the key into every
	/// master table read in Awake.
	/// </summary>
	private int playerLv;

	/// <summary>
	/// Seconds left before the intro animation is swapped for the loop; zero means no countdown is
	/// running.
	/// </summary>
	private float animTime;

	/// <summary>
	/// 決定キー
	/// </summary>
	private bool isOkClick;
	
	/// <summary>
	/// Unity runs Awake before Start, so the reward tiles already exist when the UIController
	/// receives this window.
	/// </summary>
	public void Start()
	{
		CommonFunc.GetUIRoot().GetComponent<UIController>().EffectLvUp(this);
	}

	public void ShowUI()
	{
		// Background tween and confetti start at once, while the window itself appears only after
		// the coroutine's 0.4 s delay.
		bgCommonTween.enabled = true;
		Debug.Log("LvUpWindow ShowUI" + enableEscBtnFlg + " : "+ isOkClick);
		StartCoroutine(this.StartAnimation());
		kamihubuki.SetActive(true);

	}

	private IEnumerator StartAnimation()
	{
        SoundManager.Instance.PlaySe(SoundManager.SeName.LvUp, 1, 1);
		// The sound plays first and the window follows 0.4 s later.
		yield return new WaitForSeconds(0.4f);
		windowTweener.gameObject.SetActive(true);
		this.windowTweener.PlayForward();
		// Resetting between the two PlayForward calls restarts the tween from its first frame,
		// starting from the half scale set in Awake.
		this.windowTweener.ResetToBeginning();
		this.windowTweener.PlayForward();
        // Set replaces any earlier onFinished handler, so OK only becomes usable once this tween
        // ends.
        EventDelegate.Set(windowTweener.onFinished, StartLvUpTextAnimation);
	}
	
	/// <summary>
	/// Lv UPアニメーション開始
	/// </summary>
	public void StartLvUpTextAnimation()
	{
		lvUpAnim.SetActive(true);
		// Counted down in DoUpdate; after 1.1 s the intro animation gives way to the loop.
		animTime = 1.1f;
		// From here OkClick accepts the click.
		enableEscBtnFlg = true;
	}

    protected override void DoUpdate()
    {
		// At 60 fps deltaTime is about 0.0167, so 1.1 lasts roughly 66 frames. It is then clamped
		// to 0, which swaps In for Loop once and stops further ticks.
		if (this.animTime != 0f)
		{
			this.animTime -= Time.deltaTime;
			if(this.animTime <= 0f)
			{
				this.animTime = 0f;
				this.animIn.SetActive(false);
				this.animLoop.SetActive(true);
			}
		}
	}
	
	public void Awake()
	{
		// OK stays ignored until StartLvUpTextAnimation re-enables it.
		enableEscBtnFlg = false;
		// Starting pose for the opening scale tween.
		this.windowTweener.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

		// Example: shown level 4 gives rewards for level 5.
		playerLv = PlayerDataCenter.PlayerData.ShowLv + 1;

		CommonFunc.ShopNewCheck();

		MasterLevelUp masterLevelUp = MasterDataCenter.getMasterLevelUp[playerLv.ToString()];


		string orbCount = masterLevelUp.Orb;
		// Literal backslash-n pairs in the master text become real line breaks.
		detailText.text = MasterDataCenter.getMasterLevelUpText[playerLv.ToString()].Text.Replace("\\n", "\n");

		// Master values are strings, so the orb count is parsed before it is credited.
		PlayerDataCenter.PlayerData.AddFreeOrb(int.Parse(orbCount));

		newOrb.transform.FindChild("Text").GetComponent<UILabel>().text = "ＧＥＴ！";

		newOrb.transform.FindChild("CountLabel").GetComponent<UILabel>().text = "+" + orbCount;
		// The orb tile already exists in the prefab, so it is only labelled here, not
		// instantiated.
		newOrb.GetComponent<ItemTip>().ItemId = "2000000001";
		newOrb.transform.SetLocalPositionZ(-20);

		int piece = int.Parse(masterLevelUp.Piece);

		// Pieces are granted only when positive; the tile uses fixed item 2025002901 with the
		// ic_negai icon at 1.5 scale.
		if (piece > 0)
		{
			CommonFunc.AddItem("2025002901", piece, false);
			GameObject newItem = Instantiate(ResourceManager.Load("Prefabs/Common/Window/NewItem")) as GameObject;
			newItem.transform.parent = this.grid.transform;
			newItem.transform.localScale = Vector3.one;


			CommonFunc.SetItemTexture(newItem.transform.FindChild("Icon").GetComponent<UISprite>(), "ic_negai");

			newItem.transform.FindChild("Icon").GetComponent<UISprite>().MakePixelPerfect();
			newItem.transform.FindChild("Icon").transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

			newItem.transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "wak_flaen";
			newItem.transform.FindChild("Text").GetComponent<UILabel>().text = "ＧＥＴ！";
			newItem.transform.FindChild("CountLabel").GetComponent<UILabel>().text = "+" + piece;
			newItem.GetComponent<ItemTip>().ItemId = "2025002901";
			newItem.name = "LvUpItemTip";
			newItem.transform.SetLocalPositionZ(-20);
		}

		// Refreshes the UI after the orbs and pieces are credited; the remaining tiles only
		// display rewards.
		CommonFunc.UpdateUI();

		Dictionary<string, MasterItem> itemList = MasterDataCenter.getMasterItem;
        foreach (string itemId in itemList.Keys)
        {
			// Every master item whose Lv equals the new level gets a NEW tile with an empty count.
			if (int.Parse(itemList[itemId].Lv) == playerLv)
			{
				GameObject newItem = Instantiate(ResourceManager.Load("Prefabs/Common/Window/NewItem")) as GameObject;
				newItem.transform.parent = this.grid.transform;
				newItem.transform.localScale = Vector3.one;
				
                CommonFunc.SetItemTexture(newItem.transform.FindChild("Icon").GetComponent<UISprite>(), itemList[itemId].ItemId);
				newItem.transform.FindChild("Text").GetComponent<UILabel>().text = "ＮＥＷ！";
				newItem.transform.FindChild("CountLabel").GetComponent<UILabel>().text = string.Empty;
                newItem.GetComponent<ItemTip>().ItemId = itemList[itemId].ItemId;

				newItem.name = "LvUpItemTip";
				newItem.transform.SetLocalPositionZ(-20);
			}
        }

		// Sell limits are cumulative per row, so the tile shows the rise over the previous row.
		// Example: Lv3 limit 5 and Lv5 limit 8 give "+3" at level 5. A zero difference adds no
		// tile, and break stops at the first matching row.
		List<MasterShopSellLimit> list = MasterDataCenter.getMasterShopSellLimit["2030001001"];
		for (int i = 0; i < list.Count; i++)
		{
			if (playerLv == int.Parse(list[i].Lv))
			{
				int count = int.Parse(list[i].Limit);
				if (i > 0)
				{
					count -= int.Parse(list[i - 1].Limit);
				}

				if (count != 0)
				{
					GameObject newItem = Instantiate(ResourceManager.Load("Prefabs/Common/Window/NewItem")) as GameObject;
					newItem.transform.parent = this.grid.transform;
					newItem.transform.localScale = Vector3.one;

					string iconName = MasterDataCenter.getMasterFieldRidge["2030001001"].IconName;

					CommonFunc.SetItemTexture(newItem.transform.FindChild("Icon").GetComponent<UISprite>(), iconName);
					newItem.transform.FindChild("Text").GetComponent<UILabel>().text = "ＮＥＷ！";
					newItem.transform.FindChild("CountLabel").GetComponent<UILabel>().text = "+" + count;
					newItem.GetComponent<ItemTip>().ItemId = "2030001001";

					newItem.name = "LvUpItemTip";
					newItem.transform.SetLocalPositionZ(-20);
				}

				break;
			}
		}

		Dictionary<string, List<MasterShopSellLimit>> buildingList = MasterDataCenter.getMasterShopSellLimit;
		foreach (string itemId in buildingList.Keys)
        {
			// Any sell-limit key containing 20310013 is treated as a building id. Each such
			// building with a row at this level adds one "+1" tile, and break keeps it to one tile
			// per building.
			if (itemId.IndexOf("20310013") != -1)
			{
				list = buildingList[itemId];
				for (int i = 0; i < list.Count; i++)
				{
					if (playerLv == int.Parse(list[i].Lv))
					{
						GameObject newItem = Instantiate(ResourceManager.Load("Prefabs/Common/Window/NewItem")) as GameObject;
						newItem.transform.parent = this.grid.transform;
						newItem.transform.localScale = Vector3.one;
						string iconName = MasterDataCenter.getMasterBuilding[itemId].IconName;
						CommonFunc.SetItemTexture(newItem.transform.FindChild("Icon").GetComponent<UISprite>(), iconName);
						newItem.transform.FindChild("Text").GetComponent<UILabel>().text = "ＮＥＷ！";
						newItem.transform.FindChild("CountLabel").GetComponent<UILabel>().text = "+1";
						newItem.GetComponent<ItemTip>().ItemId = itemId;

						newItem.name = "LvUpItemTip";
						newItem.transform.SetLocalPositionZ(-20);
						break;
					}
				}
			}
        }
		
		// Lays out every tile added above in one pass.
		grid.Reposition();
	}
	/// <summary>
	/// 決定ボタンを押した時の動作
	/// </summary>
	public void OkClick()
	{
		Debug.Log("LvUpWindow OkClick0" + enableEscBtnFlg + " : " + isOkClick);
		// Clicks are ignored until the opening tween has finished.
		if (!enableEscBtnFlg)
		{
			return;
		}

        Debug.Log("LvUpWindow  OkClick1");
		// isOkClick is never reset, and the OK collider is also disabled, so the close sequence
		// runs only once per window.
		if (!isOkClick)
		{
            Debug.Log("LvUpWindow OkClick2");
			enableEscBtnFlg = false;
			isOkClick = true;

			btnOk.GetComponent<BoxCollider>().enabled = false;
			animIn.SetActive(false);
			animLoop.SetActive(false);
			animOut.SetActive(true);
            SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1, 1);
			
			CommonFunc.UIWindow = null;

            // Scene BGM resumes only when LvUpFlg is false.
            if (!PlayerDataCenter.PlayerData.LvUpFlg)
            {
                CommonFunc.PlaySceneBgm();
            }
			
			// Calls WindowBase.CloseWindow directly, so the override below and its CLOSE_LEVELUP
			// event are skipped on this path.
			base.CloseWindow();
			
		}
	}

    public override void CloseWindow()
    {
        // Sends the analytics event before the base close, on any close path other than OkClick.
        SingletonMonoBehaviour<AnalysisManager>.Instance.Advertising("CLOSE_LEVELUP");
        base.CloseWindow();
    }

    public override void OnFadeOutComplete()
    {
        base.OnFadeOutComplete();
        // Only an object named exactly LvUpWindow runs LvUpCheck after fading out.
        if (this.gameObject.name == "LvUpWindow")
        {
            CommonFunc.LvUpCheck();
        }
	}
}

/*
 * Runs a four-tab friend window: three friend lists (recommend, favorite, follower) and a
 * friend-code search page. A tab handler checks the touch event and closeBtn, restyles the tabs
 * through SetTab and switches pageKind. On the first visit to a list tab it requests that list
 * from FriendDataCenter. The matching *LoadEnd callback stores the array, and LoadEnd builds the
 * first screen of icons. DoUpdate follows the visible scroll view's y position to toggle the
 * arrows, and builds nine more icons each time the bottom is reached. Per-page state lives in
 * arrays indexed by (int)PageKind.
 */
using System;
using UnityEngine;

public class FriendListWindowManager : WindowBase
{
	private const string TUB_ON = "tub_on";

	private const string TUB_OFF = "tub_off";

	public GameObject arrowTop;

	public GameObject arrowBottom;

	public UILabel resultText;

	/// <summary>
	/// The page whose scroll view is visible; its int value indexes listScrollView, dataLoadFlg and
	/// createCount.
	/// </summary>
	private FriendListWindowManager.PageKind pageKind;

	private float scrollBottomY;

	/// <summary>
	/// Full rows of icons on the current page, as set by RepositionFriendList; DoUpdate uses it to
	/// find the scroll limit.
	/// </summary>
	private int rowCount;

	private FriendData[] recommendData;

	private FriendData[] favoriteData;

	private FriendData[] followerData;

	[Header("検索")]
	public GameObject inputObj;

	public UIInput codeInput;

	public UILabel inputCodeLabel;

	public UILabel detailLabel;

	public UILabel titleLabel;

	public GameObject okBtn;

	public GameObject closeBtn;

	/// <summary>
	/// Tab objects in PageKind order; SetTab reads each one's parent name to find its column.
	/// </summary>
	public GameObject[] _tag = new GameObject[4];

	/// <summary>
	/// One container per PageKind; every entry must be assigned, because RepositionFriendList
	/// toggles all four.
	/// </summary>
	public Transform[] listScrollView = new Transform[4];

	/// <summary>
	/// Vertical distance scrolled per row of three icons.
	/// </summary>
	private float gridHeight = 410f;

	/// <summary>
	/// Scroll y at or below which the list counts as at its top and the top arrow hides.
	/// </summary>
	private float scrollTopY = 120f;

	/// <summary>
	/// Set in LoadEnd once a list has arrived, so a later tab visit reuses the stored array. A
	/// failed load leaves it false, so the next visit requests the list again.
	/// </summary>
	private bool[] dataLoadFlg = new bool[4];

	/// <summary>
	/// Icons already built per page, which is also the next index CreateData starts from.
	/// </summary>
	private int[] createCount = new int[4];

	public enum PageKind
	{
		RECOMMEND,
		FAVORITE,
		FOLLOWER,
		SEARCH_ISLAND
	}

	public void Awake()
	{
		this.pageKind = FriendListWindowManager.PageKind.RECOMMEND;
		// The fixed FriendListFbIcon cell goes first in the recommend grid, which is why
		// RepositionFriendList counts one extra icon for that page.
		GameObject gameObject = UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Common/Window/FriendListFbIcon")) as GameObject;
		gameObject.transform.parent = this.listScrollView[(int)this.pageKind].transform;
		gameObject.transform.localScale = Vector3.one;
		// Opens the recommend tab through the normal tab handler, so the touch-event and closeBtn
		// checks apply here too.
		this.RecommendList();
	}

	private FriendData[] GetFriendData()
	{
		if (this.pageKind == FriendListWindowManager.PageKind.RECOMMEND)
		{
			return this.recommendData;
		}
		if (this.pageKind == FriendListWindowManager.PageKind.FAVORITE)
		{
			return this.favoriteData;
		}
		if (this.pageKind == FriendListWindowManager.PageKind.FOLLOWER)
		{
			return this.followerData;
		}
		// The search page has no list. Callers reach this only for list pages: LoadEnd sets a list
		// kind first, and DoUpdate skips SEARCH_ISLAND.
		return null;
	}

	public void RecommendLoadEnd(bool successFlg, FriendData[] data)
	{
		if (successFlg)
		{
			this.recommendData = data;
			// The limit is 11 rather than 12 because the Facebook cell fills one slot of the first
			// 4×3 screen.
			this.LoadEnd(FriendListWindowManager.PageKind.RECOMMEND, 11, data, "FRIENDTEXT_2_FriendSearchError");
		}
		else
		{
			Debug.LogError("RecommendLoad Error");
		}
	}

	public void FavoriteLoadEnd(bool successFlg, FriendData[] data)
	{
		if (!successFlg)
		{
			return;
		}
		this.favoriteData = data;
		NetworkManager.UpdateFriendList();
		this.LoadEnd(FriendListWindowManager.PageKind.FAVORITE, 12, data, "FRIENDTEXT_6_FriendNullLike");
	}

	public void FollowerLoadEnd(bool successFlg, FriendData[] data)
	{
		if (!successFlg)
		{
			return;
		}
		this.followerData = data;
		this.LoadEnd(FriendListWindowManager.PageKind.FOLLOWER, 12, data, "FRIENDTEXT_9_FriendNullFollower");
	}

	// 届いた一覧をその一覧のページに作る（表示中のページは切り替えない）
	private void LoadEnd(FriendListWindowManager.PageKind kind, int endNo, FriendData[] data, string emptyTextKey)
	{
		// CreateData and GetFriendData both read pageKind. The loaded kind is swapped in
		// temporarily so the icons land in that list's grid, then the visible page is restored.
		FriendListWindowManager.PageKind currentKind = this.pageKind;
		this.pageKind = kind;
		this.dataLoadFlg[(int)this.pageKind] = true;
		this.CreateData(0, endNo);
		this.pageKind = currentKind;
		this.RepositionFriendList();
		// The reply can arrive after the user has moved to another tab, so the result text changes
		// only if that tab is still shown. This assumes a successful load never passes a null
		// array.
		if (this.pageKind == kind && data.Length == 0)
		{
			this.resultText.text = LocalizeManager.LoadText(emptyTextKey);
		}
		else if (this.pageKind == kind)
		{
			this.resultText.text = string.Empty;
		}
	}

	public void SearchFriendEnd(FriendData data)
	{
		this.resultText.text = string.Empty;
		// Undoes InputOkBtnClick, which hid closeBtn and so also locked every tab handler while
		// the search was pending.
		this.closeBtn.SetActive(true);
		if (data == null)
		{
			// A null result means no friend matched the code; the error text gets a colour tag
			// prefix.
			this.detailLabel.text = "[FF4600]" + LocalizeManager.LoadText("FRIENDTEXT_16_FriendCodeError");
		}
		else
		{
			this.detailLabel.text = string.Empty;
			GameObject gameObject = CommonFunc.CreateWindow("Prefabs/Common/Window/FriendSearchResultWindow", "FriendSearchResultWindow", SoundManager.SeName.None, false);
			FriendSearchResultWindowManager component = gameObject.GetComponent<FriendSearchResultWindowManager>();
			component.SetData(data);
		}
	}

	private void CreateData(int startNo, int endNo)
	{
		FriendData[] friendData = this.GetFriendData();
		// Builds icons for indices startNo up to min(endNo, length) − 1. For example, 20 favorites
		// with endNo 12 builds indices 0–11 and leaves createCount at 12.
		for (int i = startNo; i < friendData.Length; i++)
		{
			if (i >= endNo)
			{
				break;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Common/Window/FriendListIcon")) as GameObject;
			gameObject.transform.parent = this.listScrollView[(int)this.pageKind].transform;
			gameObject.transform.localScale = Vector3.one;
			gameObject.GetComponent<FriendListIcon>().SetData(friendData[i]);
			this.createCount[(int)this.pageKind] = i + 1;
		}
		this.RepositionFriendList();
		LocalizeManager.LoadText("FRIENDTEXT_6_FriendNullLike");
	}

	public void Start()
	{
		// num is the screen's extra height, in 2048-wide units, over a 4:3 screen. At 2048×1536 it
		// is 0. At 1920×1080 it is 1152 − 1536 = −384, so each panel's height becomes 1126 − 192 =
		// 934 and its centre moves to −211.
		float num = 2048f * (float)Screen.height / (float)Screen.width;
		num -= 1536f;
		for (int i = 0; i < this.listScrollView.Length; i++)
		{
			// Only containers that carry a UIPanel are resized.
			if (this.listScrollView[i].GetComponent<UIPanel>() != null)
			{
				this.listScrollView[i].GetComponent<UIPanel>().SetRect(606f, -307f - num / 4f, 1872f, 1126f + num / 2f);
			}
		}
		// Keeps the bottom arrow at the panel's lower edge; with num = −384 it sits at −508.
		this.arrowBottom.transform.SetLocalPositionY(-700f - num / 2f);
	}

	public void RepositionFriendList()
	{
		for (int i = 0; i < this.listScrollView.Length; i++)
		{
			this.listScrollView[i].gameObject.SetActive(false);
		}
		// Exactly one container is active at a time: the current page's.
		this.listScrollView[(int)this.pageKind].gameObject.SetActive(true);
		if (this.pageKind != FriendListWindowManager.PageKind.SEARCH_ISLAND)
		{
			this.listScrollView[(int)this.pageKind].GetComponent<UIGrid>().Reposition();
			int num = this.createCount[(int)this.pageKind];
			if (this.pageKind == FriendListWindowManager.PageKind.RECOMMEND)
			{
				num++;
			}
			// num / 3 is integer division, so the result is already floored; a partial last row
			// does not count. For example, 11 recommend icons plus the Facebook cell gives 12,
			// which is 4 rows.
			this.rowCount = Mathf.FloorToInt((float)(num / 3));
		}
	}

	protected override void DoUpdate()
	{
		// Three rows fit on screen, so the arrows and paging apply only to longer lists.
		if (this.pageKind != FriendListWindowManager.PageKind.SEARCH_ISLAND && this.rowCount > 3)
		{
			// With 4 rows, the bottom is 120 + 410 × 1 = 530.
			this.scrollBottomY = this.scrollTopY + this.gridHeight * (float)(this.rowCount - 3);
			if (this.listScrollView[(int)this.pageKind].localPosition.y <= this.scrollTopY)
			{
				this.arrowTop.SetActive(false);
			}
			else
			{
				this.arrowTop.SetActive(true);
			}
			if (this.listScrollView[(int)this.pageKind].localPosition.y >= this.scrollBottomY)
			{
				this.arrowBottom.SetActive(false);
				int num = this.GetFriendData().Length;
				// Loads the next nine icons (three rows) if any are left. Continuing the
				// 20-favorite example, this builds indices 12–19. RepositionFriendList then
				// recomputes rowCount as floor(20 / 3) = 6, replacing the += 3.
				if (this.createCount[(int)this.pageKind] < num)
				{
					this.rowCount += 3;
					this.CreateData(this.createCount[(int)this.pageKind], this.createCount[(int)this.pageKind] + 9);
				}
			}
			else
			{
				this.arrowBottom.SetActive(true);
			}
		}
		else
		{
			this.arrowTop.SetActive(false);
			this.arrowBottom.SetActive(false);
		}
	}

	public void RecommendList()
	{
		// The touch-event id is passed as an opaque string; a false result ignores the tap.
		if (!CommonFunc.TouchEventCheck("6010100104", true, true, true))
		{
			return;
		}
		// closeBtn is hidden while a friend-code search is pending, which locks tab switching.
		if (!this.closeBtn.activeSelf)
		{
			return;
		}
		// The third argument names the selected tab, which picks the row of SetTab's position
		// table.
		this.SetTab(this._tag[0], true, 0);
		this.SetTab(this._tag[1], false, 0);
		this.SetTab(this._tag[2], false, 0);
		this.SetTab(this._tag[3], false, 0);
		this.pageKind = FriendListWindowManager.PageKind.RECOMMEND;
		if (!this.dataLoadFlg[(int)this.pageKind])
		{
			// The request is asynchronous; RecommendLoadEnd builds the icons later. Unlike the
			// other tabs, this path plays no tab sound.
			FriendDataCenter.GetRecommendFriendList(0, 0, new Action<bool, FriendData[]>(this.RecommendLoadEnd));
		}
		else if (this.recommendData == null || this.recommendData.Length == 0)
		{
			this.resultText.text = LocalizeManager.LoadText("FRIENDTEXT_2_FriendSearchError");
			SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1f, 1f);
		}
		else
		{
			this.resultText.text = string.Empty;
			SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1f, 1f);
		}
		// Resets the page to its top: y 90 is below scrollTopY, so the top arrow stays hidden.
		this.listScrollView[(int)this.pageKind].SetLocalPositionY(90f);
		this.listScrollView[(int)this.pageKind].GetComponent<UIPanel>().clipOffset = new Vector2(0f, 20f);
		this.RepositionFriendList();
	}

	public void FavoriteList()
	{
		if (!CommonFunc.TouchEventCheck("6010100105", true, true, true))
		{
			return;
		}
		if (!this.closeBtn.activeSelf)
		{
			return;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1f, 1f);
		this.SetTab(this._tag[0], false, 1);
		this.SetTab(this._tag[1], true, 1);
		this.SetTab(this._tag[2], false, 1);
		this.SetTab(this._tag[3], false, 1);
		this.pageKind = FriendListWindowManager.PageKind.FAVORITE;
		if (!this.dataLoadFlg[(int)this.pageKind])
		{
			// FavoriteLoadEnd builds the page when the reply arrives.
			FriendDataCenter.GetFavoriteFriendList(0, 0, new Action<bool, FriendData[]>(this.FavoriteLoadEnd));
		}
		else if (this.favoriteData == null || this.favoriteData.Length == 0)
		{
			this.resultText.text = LocalizeManager.LoadText("FRIENDTEXT_6_FriendNullLike");
		}
		else
		{
			this.resultText.text = string.Empty;
		}
		this.listScrollView[(int)this.pageKind].SetLocalPositionY(90f);
		this.listScrollView[(int)this.pageKind].GetComponent<UIPanel>().clipOffset = new Vector2(0f, 20f);
		this.RepositionFriendList();
	}

	public void FollowerList()
	{
		if (!CommonFunc.TouchEventCheck("6010100106", true, true, true))
		{
			return;
		}
		if (!this.closeBtn.activeSelf)
		{
			return;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1f, 1f);
		this.SetTab(this._tag[0], false, 2);
		this.SetTab(this._tag[1], false, 2);
		this.SetTab(this._tag[2], true, 2);
		this.SetTab(this._tag[3], false, 2);
		this.pageKind = FriendListWindowManager.PageKind.FOLLOWER;
		if (!this.dataLoadFlg[(int)this.pageKind])
		{
			// FollowerLoadEnd builds the page when the reply arrives.
			FriendDataCenter.GetFollowerList(0, 0, new Action<bool, FriendData[]>(this.FollowerLoadEnd));
		}
		else if (this.followerData == null || this.followerData.Length == 0)
		{
			this.resultText.text = LocalizeManager.LoadText("FRIENDTEXT_9_FriendNullFollower");
		}
		else
		{
			this.resultText.text = string.Empty;
		}
		this.listScrollView[(int)this.pageKind].SetLocalPositionY(90f);
		this.listScrollView[(int)this.pageKind].GetComponent<UIPanel>().clipOffset = new Vector2(0f, 20f);
		this.RepositionFriendList();
	}

	public void SearchIslandList()
	{
		if (!CommonFunc.TouchEventCheck("6010100107", true, true, true))
		{
			return;
		}
		if (!this.closeBtn.activeSelf)
		{
			return;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1f, 1f);
		this.SetTab(this._tag[0], false, 3);
		this.SetTab(this._tag[1], false, 3);
		this.SetTab(this._tag[2], false, 3);
		this.SetTab(this._tag[3], true, 3);
		this.pageKind = FriendListWindowManager.PageKind.SEARCH_ISLAND;
		// Clears every field left by a previous search and hides OK until OnInputCode sees some
		// text.
		this.resultText.text = string.Empty;
		this.inputCodeLabel.text = string.Empty;
		this.codeInput.value = string.Empty;
		this.detailLabel.text = string.Empty;
		this.okBtn.SetActive(false);
		this.inputObj.SetActive(true);
		this.RepositionFriendList();
	}

	private void SetTab(GameObject animation, bool isActive, int trueNum)
	{
		// The first TweenAlpha under the tab's parent also carries the tab's label, whose font
		// size shows selection.
		TweenAlpha componentInChildren = animation.transform.parent.GetComponentInChildren<TweenAlpha>();
		TweenScale component = animation.GetComponent<TweenScale>();
		TweenPosition component2 = animation.GetComponent<TweenPosition>();
		UILabel component3 = componentInChildren.gameObject.transform.GetComponent<UILabel>();
		// The first character of the parent's name is the tab's 1-based column; a name starting
		// with "3" maps to column 2.
		int num = int.Parse(animation.transform.parent.name.Substring(0, 1));
		// Row = the selected tab, column = this tab. Each row holds the tab positions for one
		// selection, so the other tabs shift to make room for the selected one.
		Vector3[,] array = new Vector3[4, 4];
		array[0, 0] = new Vector3(90f, 14f, 0f);
		array[0, 1] = new Vector3(560f, 0f, 0f);
		array[0, 2] = new Vector3(935f, 0f, 0f);
		array[0, 3] = new Vector3(1310f, 0f, 0f);
		array[1, 0] = new Vector3(0f, 0f, 0f);
		array[1, 1] = new Vector3(470f, 14f, 0f);
		array[1, 2] = new Vector3(935f, 0f, 0f);
		array[1, 3] = new Vector3(1310f, 0f, 0f);
		array[2, 0] = new Vector3(0f, 0f, 0f);
		array[2, 1] = new Vector3(375f, 0f, 0f);
		array[2, 2] = new Vector3(850f, 14f, 0f);
		array[2, 3] = new Vector3(1310f, 0f, 0f);
		array[3, 0] = new Vector3(0f, 0f, 0f);
		array[3, 1] = new Vector3(375f, 0f, 0f);
		array[3, 2] = new Vector3(750f, 0f, 0f);
		array[3, 3] = new Vector3(1225f, 0f, 14f);
		if (isActive)
		{
			// A selected tab tweens forward to its position; unselected tabs play in reverse and
			// so also end at their table position.
			component2.to = array[trueNum, num - 1];
			componentInChildren.PlayForward();
			component3.fontSize = 70;
			component2.PlayForward();
			component.PlayForward();
			component.GetComponent<UISprite>().spriteName = "tub_on";
			// Depth 5 against 4 draws the selected tab over its neighbours.
			component.GetComponent<UISprite>().depth = 5;
		}
		else
		{
			component2.from = array[trueNum, num - 1];
			componentInChildren.PlayReverse();
			component3.fontSize = 48;
			component2.PlayReverse();
			component.PlayReverse();
			component.GetComponent<UISprite>().spriteName = "tub_off";
			component.GetComponent<UISprite>().depth = 4;
		}
	}

	public void OnInputCode()
	{
		// Input that is only whitespace counts as empty and keeps the OK button hidden.
		if (this.codeInput.value.Trim().Length > 0)
		{
			this.titleLabel.gameObject.SetActive(false);
			this.detailLabel.text = "[4C2408]これでいいですか？";
			this.okBtn.SetActive(true);
		}
		else
		{
			this.titleLabel.gameObject.SetActive(true);
			this.detailLabel.text = string.Empty;
			this.okBtn.SetActive(false);
		}
	}

	public void InputOkBtnClick()
	{
		// OK and close stay hidden until SearchFriendEnd runs. The code is sent untrimmed.
		this.detailLabel.text = "[4C2408]フレンドコードを送信中です・・・";
		this.okBtn.SetActive(false);
		this.closeBtn.SetActive(false);
		FriendDataCenter.SearchFriend(this.codeInput.value, new Action<FriendData>(this.SearchFriendEnd));
	}
}

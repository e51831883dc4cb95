/*
 * Presents-box window: Start and UpdateWindow clear the grid and rebuild it with one item per
 * present, then one per news entry from PlayerDataCenter, then reposition it. noticeWaiting lets
 * only one receive request run at a time.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プレゼントボックス（郵便局）
/// </summary>
public class PresentWindowManager : WindowBase
{
	/// <summary>プレゼントとお知らせの一覧</summary>
	public UIGrid grid;

	// 受け取り通信中
	private bool waiting;

	void Start()
	{
		UpdateWindow();
	}

	/// <summary>
	/// プレゼントとお知らせの一覧を作り直す
	/// </summary>
	public void UpdateWindow()
	{
		foreach (Transform child in grid.transform)
		{
			// Destroy takes effect only after this frame, so old items are hidden first and do not
			// show beside the new ones.
			child.gameObject.SetActive(false);
			Destroy(child.gameObject);
		}
		foreach (PresentData present in PlayerDataCenter.GetPresentList())
		{
			GameObject item = Instantiate(ResourceManager.Load(CommonConst.PREFAB_POST_PRESENT_ITEM)) as GameObject;
			item.transform.parent = grid.transform;
			item.transform.localScale = Vector3.one;
			item.GetComponent<PostPresentItem>().SetData(this, present);
		}
		List<NewsData> newsList = PlayerDataCenter.GetNewsList();
		// A null news list is treated as empty.
		for (int i = 0; newsList != null && i < newsList.Count; i++)
		{
			GameObject item = Instantiate(ResourceManager.Load(CommonConst.PREFAB_POST_NEWS_ITEM)) as GameObject;
			item.transform.parent = grid.transform;
			item.transform.localScale = Vector3.one;
			item.GetComponent<PostNewsItem>().SetData(i, newsList[i].Title, newsList[i].Url, newsList[i].DeliveryDate, newsList[i].IsRead, newsList[i].IsImportant);
		}
		grid.Reposition();
	}

	/// <summary>
	/// 受け取り通信中の通知（開始できなければfalse）
	/// </summary>
	public bool noticeWaiting(bool wait)
	{
		// Starting while already waiting returns false; clearing with wait false always succeeds.
		if (wait && waiting)
		{
			return false;
		}
		waiting = wait;
		return true;
	}

	protected override void DoUpdate()
	{
	}
}

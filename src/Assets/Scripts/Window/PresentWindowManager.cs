using UnityEngine;

/// <summary>
/// プレゼントボックス（郵便局）
/// </summary>
public class PresentWindowManager : WindowBase
{
	/// <summary>プレゼント一覧</summary>
	public UIGrid grid;

	// 受け取り通信中
	private bool waiting;

	void Start()
	{
		UpdateWindow();
	}

	/// <summary>
	/// プレゼント一覧を作り直す
	/// </summary>
	public void UpdateWindow()
	{
		foreach (Transform child in grid.transform)
		{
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
		grid.Reposition();
	}

	/// <summary>
	/// 受け取り通信中の通知（開始できなければfalse）
	/// </summary>
	public bool noticeWaiting(bool wait)
	{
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

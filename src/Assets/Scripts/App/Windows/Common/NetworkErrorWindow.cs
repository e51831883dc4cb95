using UnityEngine;

/// <summary>
/// Only shows the text passed to SetData. OkClick and DoUpdate are empty here.
/// </summary>
public class NetworkErrorWindow : WindowBase {
	public UILabel titleLabel;
	public UILabel detailLabel;
	
	/// <summary>
	/// 情報を渡す
	/// </summary>
	/// <param name="title">文章.</param>
	public void SetData( string title, string detail )
	{
		titleLabel.text = title;
		detailLabel.text = detail;
	}
	
	/// <summary>
	/// OKボタン
	/// </summary>
	public void OkClick()
	{
	}

	protected override void DoUpdate()
	{
	}
}

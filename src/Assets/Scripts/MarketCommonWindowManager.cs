using UnityEngine;

/// <summary>
/// マーケットウィンドウ
/// </summary>
public class MarketCommonWindowManager : WindowBase
{
	/// <summary>
	/// 部屋名表示用ラベル
	/// </summary>
	public UILabel titleLabel;

	/// <summary>
	/// 説明用ラベル
	/// </summary>
	public UILabel detailLabel;

	/// <summary>
	/// ボタン名用ラベル
	/// </summary>
	public UILabel btnLabel;

	/// <summary>
	/// UIテキスト設定
	/// </summary>
	/// <param name="title"></param>
	/// <param name="detail"></param>
	/// <param name="btnText"></param>
	public void SetText(string title, string detail, string btnText)
	{
		this.titleLabel.text = title;
		this.detailLabel.text = detail;
		this.btnLabel.text = btnText;
	}

    /// <summary>
    /// No per-frame work. The window only shows the text passed to SetText.
    /// </summary>
    protected override void DoUpdate()
    {
		
	}
}

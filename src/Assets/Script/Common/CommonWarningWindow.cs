using UnityEngine;

/// <summary>
/// 共通システムウインドウ
/// </summary>
public class CommonWarningWindow : WindowBase {
	/// <summary>タイトルラベル</summary>
	public UILabel titleLabel;
	/// <summary>つぶやきラベル</summary>
	public UILabel detailLabel;
	/// <summary>ボタンラベル</summary>
	public UILabel buttonLabel;
	/// <summary>バックに戻るボタン</summary>
	public GameObject closeBtn;
	/// <summary>OKボタン</summary>
	public GameObject okBtn;

	/// <summary>
	/// Window内データをセットする
	/// </summary>
	/// <param name="title">タイトル</param>
	/// <param name="detail">つぶやき</param>
	/// <param name="btnText">ボタンテキスト</param>
	public void SetData(string title, string detail, string btnText) {
		// Every label is overwritten. Pass an empty string to blank one.
		titleLabel.text = title;
		detailLabel.text = detail;
		buttonLabel.text = btnText;
	}

	/// <summary>
	/// 閉じるボタンの表示を切り替える
	/// </summary>
	/// <param name="flg">true:表示 false:非表示</param>
	public void ShowCloseBtn(bool flg) {
		closeBtn.SetActive(flg);
	}

	/// <summary>
	/// OKボタンの表示を切り替える
	/// </summary>
	/// <param name="flg">true:表示 false:非表示</param>
	public void ShowOkBtn(bool flg) {
		okBtn.SetActive(flg);
	}

	public void OkClick() {
		// The OK button only closes the window through WindowBase.
		CloseWindow();
	}

	/// <summary>
	/// Nothing to do each frame.
	/// </summary>
	protected override void DoUpdate() {

	}
}

/*
 * Drives a serial code window with three panels (input, success and failure), and each show step
 * leaves exactly one of them active. Typing goes through OnInputCode, which enables the OK button,
 * and InputOkBtnClick then picks success or failure and swaps the panels. Closing from the success
 * panel sets isSuccess, which OnFadeOutComplete reads to decide whether to create the settings
 * window again.
 */
using UnityEngine;

/// <summary>
/// シリアルコードウィンドウ
/// </summary>
public class InputCodeWindowManager : WindowBase
{
	[HeaderAttribute("シリアルコード入力")]
	public GameObject inputObj;
	public UIInput codeInput;
	public UILabel inputCodeLabel;
	public UILabel detailLabel;
	public UILabel titleLabel;
	public GameObject okBtn;
	public GameObject closeBtn;

	[HeaderAttribute("シリアルコード認証成功")]
	public GameObject SuccessObj;
	public UILabel presentLabel;

	[HeaderAttribute("シリアルコード認証失敗")]
	public GameObject FailureObj;
	public UILabel errorLabel;
	public UILabel errorInputCode;

	/// <summary>
	/// Set only by SuccessBtnClick; while it is false, closing this window returns to the settings
	/// window.
	/// </summary>
	private bool isSuccess;

	private void Awake()
	{
		// Cleared before ShowInput copies it into the label, so the window always opens with an
		// empty code.
		codeInput.value = string.Empty;
		ShowInput();
	}

	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	protected override void DoUpdate()
	{

	}
	/// <summary>
	/// 入力画面
	/// </summary>
	public void ShowInput()
	{
		inputCodeLabel.text = codeInput.value;
		detailLabel.text = string.Empty;
		titleLabel.gameObject.SetActive (true);
		// OK stays hidden until OnInputCode sees non-blank text.
		okBtn.SetActive (false);

		inputObj.SetActive(true);
		SuccessObj.SetActive(false);
		FailureObj.SetActive(false);

	}
	/// <summary>
	/// OKボタン
	/// </summary>
	public void InputOkBtnClick()
	{
		detailLabel.text = "シリアルコードを送信中です・・・";
		okBtn.SetActive (false);
		// Both buttons are hidden while the result is pending; Success shows close again, and on
		// the failure path FailureBtnClick shows it.
		closeBtn.SetActive (false);
		//input 0,1 random
		if (UnityEngine.Random.Range (0, 2) < 1) {
			Success ();
		} else {
			Failure ();
		}
	}
	/// <summary>
	/// 送信成功
	/// </summary>
	public void Success()
	{
		closeBtn.SetActive (true);
		presentLabel.text = string.Format (LocalizeManager.LoadText("OPTIONSERIALTEXT_5_HTML"), "○○通信5月号");
		inputObj.SetActive(false);
		SuccessObj.SetActive(true);
		FailureObj.SetActive(false);
	}
	/// <summary>
	/// 送信成功のボタンを押した時の処理
	/// </summary>
	public void SuccessBtnClick()
	{
		isSuccess = true;
		CloseWindow();
	}

	/// <summary>
	/// 失敗
	/// </summary>
	public void Failure()
	{
		errorInputCode.text = inputCodeLabel.text;
		errorLabel.text = LocalizeManager.LoadText("OPTIONSERIALTEXT_4_HTML");

		inputObj.SetActive(false);
		SuccessObj.SetActive(false);
		FailureObj.SetActive(true);
	}
	/// <summary>
	/// 失敗時の戻るボタン
	/// </summary>
	public void FailureBtnClick()
	{
		closeBtn.SetActive (true);
		ShowInput();
	}
	/// <summary>
	/// 窓が消えたあとの処理
	/// </summary>
	public override void OnFadeOutComplete()
	{
		if (!isSuccess) {
			CommonFunc.CreateWindow("Prefabs/Common/Window/SettingWindow", "SettingWindow", SoundManager.SeName.WindowOpen, false);
		}
		base.OnFadeOutComplete();
	}

	/// <summary>
	/// Inputにデータが入った時
	/// </summary>
	public void OnInputCode()
	{
		// Trim makes whitespace-only input count as empty, so "  " leaves OK hidden and the title
		// shown.
		if (codeInput.value.Trim().Length > 0) {
			detailLabel.text = "これでいいですか？";
			okBtn.SetActive (true);
			titleLabel.gameObject.SetActive (false);

		} else {
			detailLabel.text = string.Empty;
			okBtn.SetActive (false);
			titleLabel.gameObject.SetActive (true);

		}
	}
}

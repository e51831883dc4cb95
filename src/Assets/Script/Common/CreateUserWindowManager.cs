/*
 * Runs a user registration name dialog with an input panel and a failure panel. OnChangeName
 * filters characters as the user types and sets whether OK is enabled, and DoUpdate strips
 * surrogate characters every frame. OkClick locks the input, shows loading and calls Done after
 * 0.5 s. Done filters and validates the name, then either passes it to the callback set through
 * SetOnClickOK or shows the failure panel with an error prompt. onClickOK returns from the failure
 * panel to input, and the next edit restores the normal text color and prompt.
 */
using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// ログイン認証佳子・ユーザー登録のマネージャー
/// </summary>
public class CreateUserWindowManager : WindowBase {
	[SerializeField]
	/// <summary>
	/// ユーザー名を入力するUI
	/// </summary>
	private GameObject _input;

	[SerializeField]
	/// <summary>
	/// NGワードが入力された時に表示するUI
	/// </summary>
	private GameObject _failure;

	[SerializeField]
	/// <summary>
	/// ユーザー名がいてされるボックス
	/// </summary>
	private UIInput nameInput;
	[SerializeField]
	/// <summary>
	/// 決定ボタン
	/// </summary>
	private GameObject OkButton;

	[SerializeField]
	/// <summary>
	/// 決定ボタンのラベル
	/// </summary>
	private UILabel OkLabel;

	[SerializeField]
	/// <summary>
	/// つぶやき
	/// </summary>
	private UILabel Detail;

	[SerializeField]
	/// <summary>
	/// NGワードを表示するラベル
	/// </summary>
	private UILabel _failureText;

	/// <summary>
	/// 最初のつぶやき
	/// </summary>
	private string firstDetail;

	/// <summary>
	/// 決定ボタンが押された時の処理
	/// </summary>
	private Action<string> OnClickOk;

	/// <summary>
	/// 入力ワードが不正なのかを表す
	/// </summary>
	private bool _isWordOut;

	/// <summary>
	/// 入力できる最大文字数
	/// </summary>
	private readonly int INPUT_LENGTH = 10;

	/// <summary>
	/// 決定ボタンを押した時のアクション
	/// </summary>
	public void TransClick() {
		
	}

	/// <summary>
	/// The input collider is disabled before the name is checked. Only onClickOK enables it again.
	/// </summary>
	public void OkClick() {

		nameInput.GetComponent<BoxCollider>().enabled = false;
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f);
		
		if(nameInput.value.Trim().Length > 0) {
			print("-----------------------------------------------\n" +
				"新規ユーザー登録処理開始" + NetworkManager.GetNetworkDateTime().ToString("T"));
			OkButton.GetComponent<BoxCollider>().enabled = false;
			

			// Loading shown here is removed in Done only on failure. After a successful
			// validation, the callback has to deal with it.
			CommonFunc.CreateLoading(false);

			Invoke("Done", 0.5f);
		}
	}

	public void Awake() {
		// Clears the escape flag inherited from WindowBase for this dialog.
		enableEscBtnFlg = false;
		_input.SetActive(true);
		_failure.SetActive(false);
		// Fills in a default name. firstDetail keeps the original prompt so OnChangeName can put
		// it back after an error.
		nameInput.value = "ミステリーアイランド";
		firstDetail = Detail.text;
	}

	public void onClickInputName() {
		SoundManager.Instance.PlaySe(SoundManager.SeName.MoveBuilding);
	}

	public void SetOnClickOK(Action<string> f) {
		OnClickOk = f;
	}

	/// <summary>
	/// 入力が終了した時のアクション
	/// </summary>
	public void Done() {
		print("文字列チェック　NGワードチェック" + NetworkManager.GetNetworkDateTime().ToString("T"));
		string asciiCode = nameInput.value.Trim();
		// The text element count comes from the trimmed value before any character is filtered
		// out.
		StringInfo si = new StringInfo(asciiCode);

		string regularNameString = string.Empty;
		foreach(char c in asciiCode) {
			if(WordCheckManager.IsReglar(c)) {
				regularNameString += c;
			}
		}
		asciiCode = regularNameString;

		// A true result counts as a pass, since it is combined with the other checks by AND.
		bool identificationCheck = WordCheckManager.BadWordCheck(asciiCode);
		
		bool countCheck = (asciiCode.Length <= INPUT_LENGTH);
		// Passes only when the filtered length equals the number of text elements before
		// filtering. For example, if IsReglar drops one of three single-character elements, 2 != 3
		// and the check fails.
		bool surrogateCheck = (asciiCode.Length == si.LengthInTextElements);

		if(identificationCheck && countCheck && surrogateCheck) {
			Debug.Log(asciiCode + "で登録");
			// The callback must have been set with SetOnClickOK, because invoking a null delegate
			// throws.
			OnClickOk(asciiCode);
		} else {
			SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP);
			_input.SetActive(false);
			_failure.SetActive(true);
			_failureText.text = asciiCode;
			CommonFunc.DeleteLoading(false);
			_isWordOut = true;

			// When the length check passed, the failure came from the bad-word or surrogate check,
			// and both show the NG-word prompt. Only an over-long name gets the long-word prompt.
			if(countCheck) {
				
				Detail.text = LocalizeManager.LoadText("LOGINTEXT_10_LoginNameErrorNGword");
				nameInput.activeTextColor = Color.red;
				nameInput.UpdateLabel();
			} else {
				
				Detail.text = LocalizeManager.LoadText("LOGINTEXT_11_LoginNameErrorLongword");
				nameInput.activeTextColor = Color.red;
				nameInput.UpdateLabel();
			}
		}
	}

	/// <summary>
	/// NG処理がされた時のOKボタンのアクション
	/// </summary>
	public void onClickOK() {
		// Goes back to the input panel. The red text and error prompt stay until the next edit,
		// because _isWordOut is still true.
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f);
		_input.SetActive(true);
		_failure.SetActive(false);
		_failureText.text = string.Empty;
		nameInput.GetComponent<BoxCollider>().enabled = true;
	}

	protected override void DoUpdate() {
		// Runs every frame. When the value holds a multi-char text element, every surrogate char
		// is removed from it.
		StringInfo si = new StringInfo(nameInput.value);
		if(nameInput.value.Length != si.LengthInTextElements) {
			string regularNameString = string.Empty;
			foreach(char c in nameInput.value) {
				if(!Char.IsSurrogate(c)) {
					regularNameString += c;
				}
			}
			nameInput.value = regularNameString;
		}
		
	}

	public void OnChangeName() {

		// The first edit after a rejection restores black text and the original prompt.
		if(_isWordOut) {
			nameInput.activeTextColor = Color.black;
			Detail.text = firstDetail;
			nameInput.UpdateLabel();
			_isWordOut = false;
		}

		UIInput input = UIInput.current;
		string nameString = string.Empty;

		int kazu = 0;
		// Keeps only characters that IsReglar accepts, up to INPUT_LENGTH of them. For example, 12
		// accepted characters are cut to the first 10.
		foreach(char c in input.value) {
			if(WordCheckManager.IsReglar(c) && kazu < INPUT_LENGTH) {
				nameString += c;
				kazu += 1;
			}
		}
		input.value = nameString;


		string asciiCode = nameInput.value.Trim();
		// OK is enabled with the green sprite only when the trimmed name is not empty. A name made
		// only of whitespace disables it.
		if(asciiCode.Length > 0) {
			OkButton.GetComponent<BoxCollider>().enabled = true;
			OkButton.GetComponent<UISprite>().spriteName = "btt_L_base_gr";

		} else {
			OkButton.GetComponent<BoxCollider>().enabled = false;
			OkButton.GetComponent<UISprite>().spriteName = "btt_L_base_bk";
		}
	}
}

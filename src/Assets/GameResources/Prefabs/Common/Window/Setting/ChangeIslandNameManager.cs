/*
 * Lets the player rename their island: typed text is filtered on each change and validated again
 * on OK before the server is asked to change the name. Awake seeds the field with the current name
 * and shows the input panel, and DoUpdate enables OK only while the field is non-empty.
 * InputOkBtnClick filters the text, checks length and bad words, then calls RequestUserChangeName;
 * Success stores the name and closes, Failure shows the error panel. On fade-out the settings
 * window reopens unless the rename succeeded.
 */
using System.Globalization;
using UnityEngine;

public class ChangeIslandNameManager : WindowBase
{
	[Header("島の名前入力 ")]
	public GameObject inputObj;

	public UIInput nameInput;

	public UILabel inputNameLabel;

	public UILabel confirmLabel;

	public GameObject okBtn;

	public GameObject closeBtn;

	[Header("島の名前登録失敗")]
	public GameObject FailureObj;

	public UILabel errorLabel;

	public UILabel errorInputName;

	private bool isSuccess;

	/// <summary>
	/// Maximum UTF-16 characters after filtering, shared by onChange and InputOkBtnClick.
	/// </summary>
	private readonly int INPUT_LENGTH = 10;

	private void Awake()
	{
		this.nameInput.value = PlayerDataCenter.PlayerData.Name;
		this.ShowInput();
	}

	private void Start()
	{
	}

	protected override void DoUpdate()
	{
		if (this.nameInput.value.Length > 0)
		{
			this.okBtn.GetComponent<UISprite>().spriteName = "btt_L_base_gr";
			this.okBtn.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			this.okBtn.GetComponent<UISprite>().spriteName = "btt_L_base_bk";
			this.okBtn.GetComponent<BoxCollider>().enabled = false;
		}
	}

	public void ShowInput()
	{
		this.inputNameLabel.text = this.nameInput.value;
		this.confirmLabel.text = string.Empty;
		this.inputObj.SetActive(true);
		this.FailureObj.SetActive(false);
	}

	public void InputOkBtnClick()
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		CommonFunc.CreateLoading(false);
		if (this.inputNameLabel.text.Length > 0)
		{
			this.confirmLabel.text = LocalizeManager.LoadText("LOGINTEXT_9_LoginNameCheck");
			this.okBtn.SetActive(false);
			this.closeBtn.SetActive(false);
			// flag is true only when every char is its own text element; an emoji stored as two
			// chars gives Length 2 but LengthInTextElements 1, so such names get the NG-word
			// error.
			StringInfo stringInfo = new StringInfo(this.inputNameLabel.text);
			bool flag = this.inputNameLabel.text.Length == stringInfo.LengthInTextElements;
			string text = string.Empty;
			string text2 = this.inputNameLabel.text;
			// Characters failing IsReglar are dropped, and the filtered text is written back to
			// the label before the length check.
			for (int i = 0; i < text2.Length; i++)
			{
				char c = text2[i];
				if (WordCheckManager.IsReglar(c))
				{
					text += c;
				}
			}
			this.inputNameLabel.text = text;
			// Over 10 characters after filtering gives the long-word error and turns the field
			// text red.
			if (this.inputNameLabel.text.Length > this.INPUT_LENGTH)
			{
				CommonFunc.DeleteLoading(false);
				this.Failure("LOGINTEXT_11_LoginNameErrorLongword");
				this.nameInput.activeTextColor = Color.red;
				this.nameInput.UpdateLabel();
			}
			else if (WordCheckManager.BadWordCheck(this.inputNameLabel.text) && flag)
			{
				// Loading closes inside the callback; a server rejection shows the change-name
				// NG-word error.
				NetworkManager.RequestUserChangeName(this.inputNameLabel.text, delegate(bool b, string s)
				{
					CommonFunc.DeleteLoading(false);
					if (b)
					{
						this.Success();
					}
					else
					{
						this.Failure("OPTIONCHANGENAMETEXT_3_OptionChangeNameErrorNGword");
					}
				});
			}
			else
			{
				CommonFunc.DeleteLoading(false);
				this.Failure("LOGINTEXT_10_LoginNameErrorNGword");
				this.nameInput.activeTextColor = Color.red;
				this.nameInput.UpdateLabel();
			}
		}
		else
		{
			CommonFunc.DeleteLoading(false);
		}
	}

	/// <summary>
	/// Sets isSuccess before closing so OnFadeOutComplete skips reopening the settings window.
	/// </summary>
	public void Success()
	{
		CommonFunc.DeleteLoading(false);
		PlayerDataCenter.PlayerData.Name = this.inputNameLabel.text;
		this.isSuccess = true;
		this.CloseWindow();
	}

	/// <summary>
	/// Brings back the OK button hidden by InputOkBtnClick; the close button stays hidden until
	/// FailureBtnClick.
	/// </summary>
	public void Failure(string code)
	{
		this.errorInputName.text = this.inputNameLabel.text;
		this.errorInputName.color = Color.red;
		this.errorLabel.text = LocalizeManager.LoadText(code);
		this.inputObj.SetActive(false);
		this.FailureObj.SetActive(true);
		this.okBtn.SetActive(true);
	}

	public void FailureBtnClick()
	{
		this.ShowInput();
		this.closeBtn.SetActive(true);
	}

	/// <summary>
	/// Resets the red error color, then keeps only IsReglar characters up to 10, so a pasted
	/// 15-character string is cut to its first 10 allowed ones.
	/// </summary>
	public void onChange()
	{
		this.nameInput.activeTextColor = Color.black;
		this.nameInput.UpdateLabel();
		UIInput current = UIInput.current;
		string text = string.Empty;
		int num = 0;
		string value = current.value;
		for (int i = 0; i < value.Length; i++)
		{
			char c = value[i];
			if (WordCheckManager.IsReglar(c) && num < this.INPUT_LENGTH)
			{
				text += c;
				num++;
			}
		}
		current.value = text;
	}

	public override void OnFadeOutComplete()
	{
		if (!this.isSuccess)
		{
			CommonFunc.CreateWindow("Prefabs/Common/Window/SettingWindow", "SettingWindow", SoundManager.SeName.WindowOpen, false);
		}
		base.OnFadeOutComplete();
	}
}

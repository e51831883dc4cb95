/*
 * Issues and shows a data-migration code. First reuses a code cached in PlayerPrefs under
 * takeover_code as code and expiry joined by a comma while network time has not passed the expiry,
 * and otherwise shows the intro screen. Pressing OK turns off auto-save, event quest checks and
 * resume communication, and after 0.5 seconds Waiting saves user data, requests a new code, caches
 * it and shows it. Failures restore auto-save and return to First; closing restores all three
 * flags and reopens settings unless the last button was pressed.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public class HandOffWindowManager : WindowBase
{
	[Header("引き継ぎコード")]
	public GameObject firstWindow;

	public GameObject okBtn;

	public GameObject closeBtn;

	public UILabel _FirstText;

	public UIScrollView _firstScrollView;

	[Header("引き継ぎコード確認")]
	public GameObject SuccessObj;

	public UILabel handOffCodeLabel;

	public UILabel limitLabel;

	[Header("待機画面/Failure Window")]
	public GameObject _waitingWindow;

	[SerializeField]
	private GameObject _FailureButton;

	[SerializeField]
	private UILabel _FailureLabel;

	[Header("最後")]
	public GameObject _lastWindow;

	public UILabel _lastText;

	private bool isSuccess;

	private void Awake()
	{
		this.First();
		this._FirstText.text = "[4C2408FF]" + LocalizeManager.LoadText("DATAMIGRATIONTEXT_1_MainText");
		this._lastText.text = "[4C2408FF]" + LocalizeManager.LoadText("DATAMIGRATIONTEXT_12_MigrationInfoText");
		this._firstScrollView.contentPivot = UIWidget.Pivot.Top;
		this._firstScrollView.ResetPosition();
		this._firstScrollView.UpdatePosition();
	}

	private void Start()
	{
	}

	protected override void DoUpdate()
	{
	}

	public void First()
	{
		this._waitingWindow.SetActive(false);
		this._lastWindow.SetActive(false);
		if (!PlayerPrefs.HasKey("takeover_code"))
		{
			this.firstWindow.SetActive(true);
			this.SuccessObj.SetActive(false);
		}
		else
		{
			string @string = PlayerPrefs.GetString("takeover_code");
			string str = @string.Split(new char[]
			{
				','
			})[1];
			// The expiry text must match the pattern written in Waiting, otherwise ParseExact
			// throws.
			DateTime dateTime = DateTime.ParseExact(str, "yyyy年M月d日　H時m分s秒", CultureInfo.InvariantCulture);
			DateTime networkDateTime = NetworkManager.GetNetworkDateTime();
			// A cached code is reused up to and including its expiry instant.
			if (networkDateTime <= dateTime)
			{
				this.handOffCodeLabel.text = @string.Split(new char[]
				{
					','
				})[0];
				this.limitLabel.text = @string.Split(new char[]
				{
					','
				})[1];
				this.firstWindow.SetActive(false);
				this._waitingWindow.SetActive(false);
				this.Success();
			}
			else
			{
				this.firstWindow.SetActive(true);
				this.SuccessObj.SetActive(false);
			}
		}
	}

	public void InputOkBtnClick()
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		CommonFunc.IsAutoSave = false;
		SingletonMonoBehaviour<NetworkEventManager>.Instance.IsEventQuestCheck = false;
		SingletonMonoBehaviour<GameMain>.Instance.IsResumeCommunication = false;
		Debug.Log("Auto Save OFF");
		// Waiting runs 0.5 seconds later through Invoke by method name.
		base.Invoke("Waiting", 0.5f);
	}

	public void Waiting()
	{
		CommonFunc.CreateLoading(false);
		this.okBtn.SetActive(false);
		this.closeBtn.SetActive(false);
		this.firstWindow.SetActive(false);
		this._waitingWindow.SetActive(true);
		try
		{
			NetworkManager.RequestUserSave(0, delegate(bool isSaveSuccess, string message)
			{
				if (isSaveSuccess)
				{
					NetworkManager.RequestTakeoverCode(delegate(bool b, string s, DateTime d)
					{
						if (b)
						{
							// Written with the same pattern First parses; unpadded numbers match
							// its single-letter specifiers.
							string text = string.Format("{0}年{1}月{2}日　{3}時{4}分{5}秒", new object[]
							{
								d.Year,
								d.Month,
								d.Day,
								d.Hour,
								d.Minute,
								d.Second
							});
							this.limitLabel.text = text;
							this.handOffCodeLabel.text = s;
							Debug.Log("TakeOverCode issued\nLimitTime:" + text);
							// Stored as code, comma, expiry; First splits on the comma and reads
							// parts 0 and 1.
							PlayerPrefs.SetString("takeover_code", s + "," + text);
							PlayerPrefs.Save();
							this.Success();
							CommonFunc.IsAutoSave = true;
							Debug.Log("Auto Save Start");
						}
						else
						{
							Debug.LogError("引き継ぎコードの取得に失敗しました");
							CommonFunc.IsAutoSave = true;
							this.okBtn.SetActive(true);
							this.closeBtn.SetActive(true);
							this.First();
						}
						// Runs after both outcomes of the code request, closing the waiting panel
						// and restoring the event and resume flags.
						this._waitingWindow.SetActive(false);
						CommonFunc.DeleteLoading(false);
						SingletonMonoBehaviour<NetworkEventManager>.Instance.IsEventQuestCheck = true;
						SingletonMonoBehaviour<GameMain>.Instance.IsResumeCommunication = true;
					});
				}
				else
				{
					Debug.LogError("Data Save Failure");
					CommonFunc.DeleteLoading(false);
					CommonFunc.IsAutoSave = true;
					this.okBtn.SetActive(true);
					this.closeBtn.SetActive(true);
					this.First();
					SingletonMonoBehaviour<NetworkEventManager>.Instance.IsEventQuestCheck = true;
					SingletonMonoBehaviour<GameMain>.Instance.IsResumeCommunication = true;
				}
			});
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
			CommonFunc.DeleteLoading(false);
			CommonFunc.IsAutoSave = true;
			this.okBtn.SetActive(true);
			this.closeBtn.SetActive(true);
			this.First();
		}
	}

	public void Success()
	{
		this.closeBtn.SetActive(true);
		this.SuccessObj.SetActive(true);
	}

	public void Failure()
	{
		this._FailureButton.SetActive(true);
	}

	public void OnClickFailureButton()
	{
	}

	public void SuccessBtnClick()
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		base.Invoke("Last", 0.5f);
	}

	public void Last()
	{
		this.SuccessObj.SetActive(false);
		this._lastWindow.SetActive(true);
	}

	/// <summary>
	/// isSuccess is set only here, so only this path skips reopening the settings window.
	/// </summary>
	public void onClickLastButton()
	{
		this.isSuccess = true;
		this.CloseWindow();
	}

	/// <summary>
	/// Always restores the three flags that InputOkBtnClick turned off, so closing midway turns
	/// auto-save back on.
	/// </summary>
	public override void CloseWindow()
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		CommonFunc.IsAutoSave = true;
		SingletonMonoBehaviour<NetworkEventManager>.Instance.IsEventQuestCheck = true;
		SingletonMonoBehaviour<GameMain>.Instance.IsResumeCommunication = true;
		base.CloseWindow();
	}

	public override void OnFadeOutComplete()
	{
		if (!this.isSuccess)
		{
			CommonFunc.CreateWindow("Prefabs/Common/Window/SettingWindow", "SettingWindow", SoundManager.SeName.WindowOpen, false);
		}
		base.OnFadeOutComplete();
	}

	public void OnInputCode()
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
	}

	public void onClickCopyButton()
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		// Copies the code currently shown in the label.
		ClipBoard.ExportString(this.handOffCodeLabel.text);
	}
}

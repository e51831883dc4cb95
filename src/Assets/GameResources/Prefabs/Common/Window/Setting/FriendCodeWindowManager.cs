/*
 * Shows the player's friend code and offers share links carrying a localized invite text that
 * embeds it; closing the window reopens the settings window.
 */
using System.Text;
using UnityEngine;

public class FriendCodeWindowManager : WindowBase
{
	public UILabel friendCodeLabel;

	/// <summary>
	/// Overwritten in Start with NetworkManager.GetFriendCode.
	/// </summary>
	private string friendCode = "0123456789";

	private void Start()
	{
		this.SetFriendCode(NetworkManager.GetFriendCode());
	}

	protected override void DoUpdate()
	{
	}

	public override void OnFadeOutComplete()
	{
		CommonFunc.CreateWindow("Prefabs/Common/Window/SettingWindow", "SettingWindow", SoundManager.SeName.WindowOpen, false);
		base.OnFadeOutComplete();
	}

	private void SetFriendCode(string str)
	{
		this.friendCode = str;
		this.friendCodeLabel.text = str;
	}

	public void CopyBtnClick()
	{
	}

	public void FacebookClick()
	{
	}

	public void TwitterClick()
	{
		Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(string.Format(LocalizeManager.LoadText("INVITETEXT_3_InviteDefaultText"), this.friendCode)));
	}

	public void LineClick()
	{
		// This link passes Encoding.UTF8 to EscapeURL explicitly; the other share links use the
		// default.
		Application.OpenURL("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(string.Format(LocalizeManager.LoadText("INVITETEXT_3_InviteDefaultText"), this.friendCode), Encoding.UTF8));
	}

	public void MailClick()
	{
		Application.OpenURL("mailto:Title?subject=subject&body=" + WWW.EscapeURL(string.Format(LocalizeManager.LoadText("INVITETEXT_3_InviteDefaultText"), this.friendCode)));
	}
}

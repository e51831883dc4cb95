/*
 * Shows one dialogue line in the left (0) or right (1) bubble, chosen by param[0], and hides the
 * other bubble. Parameters: [1] character id, [2] expression, [3] sound effect name or empty, [4]
 * sound effect count, [5] text. For the id "Char90" it shows white text only, with no portrait or
 * name plate. Looking ahead at the next commands decides whether the continue arrow is drawn.
 * Completion uses the same tap flow as the prologue: ShowTextEnd marks typing done, NextPage
 * completes the text or finishes, and CloseWindow ends the command.
 */
using UnityEngine;
using System.Collections;

public class CommandShowMessage : Command
{
	public static readonly string Id = typeof(CommandShowMessage).Name.Replace(Tag, "");

	/// <summary>
	/// Side index, 0 or 1, used for every talk array.
	/// </summary>
	private int idx;
	private bool showTextEndflg     = false;
	/// <summary>
	/// Set only when the expression is "0".
	/// </summary>
	private string eyeSpriteName	= "";
	private bool showFukidashiEndFlg = true;

	public override void Exec()
	{
		talk.Status = TalkManager.StatusType.Wait;

		idx = int.Parse(param[0]);

		talk.talkObj[idx].transform.localScale = Vector3.one;

		// The arrow sprite is drawn only if another ShowMessage follows, directly or after one or
		// two MoveTo commands; the collider is enabled in both cases.
		if (talk.NextCommandName(1) == "ShowMessage" ||
			(talk.NextCommandName(1) == "MoveTo" && talk.NextCommandName(2) == "ShowMessage") ||
			(talk.NextCommandName(1) == "MoveTo" && talk.NextCommandName(2) == "MoveTo" && talk.NextCommandName(3) == "ShowMessage"))
		{
			talk.talkObj[idx].transform.FindChild("Arrow").gameObject.SetActive(true);
			var arrow = talk.talkObj[idx].transform.FindChild("Arrow").GetComponent<UISprite>();
			arrow.enabled = true;
			talk.closeBtn[idx].SetActive(false);

			var arrowCollider   = talk.charactorTween[idx].transform.FindChild("ArrowCollider");
			arrowCollider.gameObject.SetActive(true);
		}
		else
		{
			talk.talkObj[idx].transform.FindChild("Arrow").gameObject.SetActive(true);
			var arrow = talk.talkObj[idx].transform.FindChild("Arrow").GetComponent<UISprite>();
			arrow.enabled = false;

			var arrowCollider = talk.charactorTween[idx].transform.FindChild("ArrowCollider");
			arrowCollider.gameObject.SetActive(true);
		}

		// キャラセット
		if (param[1] != "Char90")
		{
			talk.talkObj[idx].transform.Find("TalkBg").gameObject.SetActive(true);
			talk.charaSprite[idx].gameObject.SetActive(true);
			talk.talkWindow[idx].transform.FindChild("AnchorBottom/NamePlate/Bg").gameObject.SetActive(true);

			// Two lookups: the character id gives a name key, and that key gives the display name.
			talk.nameLabel[idx].text = MasterDataCenter.getMasterCharaNameText[MasterDataCenter.getMasterChara[param[1]].Name].Name;
			talk.talkLabel[idx].text = "[4C2408]" + param[5].Replace("\\n", "\n");

			if (idx == 0)
			{
				talk.talkObj[1].SetActive(false);
			}
			else
			{
				talk.talkObj[0].SetActive(false);
			}

			if (!talk.talkObj[idx].activeSelf)
			{
				talk.talkObj[idx].SetActive(true);
				talk.talkObj[idx].transform.localScale = Vector3.one * 0.5f;
				iTween.ScaleTo(talk.talkObj[idx], iTween.Hash("x", 1.0f, "y", 1, "easeType", "easeOutQuad", "time", 0.2f));

				showFukidashiEndFlg = true;

				talk.talkLabelTween[idx].gameObject.SetActive(true);
				talk.talkLabel[idx].GetComponent<TypewriterEffect>().ResetToBeginning();
				EventDelegate.Set(talk.talkLabel[idx].GetComponent<TypewriterEffect>().onFinished,new EventDelegate.Callback(ShowTextEnd));
			}
			else
			{
				talk.talkLabelTween[idx].gameObject.SetActive(true);
				talk.talkLabel[idx].GetComponent<TypewriterEffect>().ResetToBeginning();
				EventDelegate.Set(talk.talkLabel[idx].GetComponent<TypewriterEffect>().onFinished,new EventDelegate.Callback(ShowTextEnd));
			}

			// Characters 4–5 of the id pick the atlas, so "Char01" loads "Atlas/Talk/chara01"; an
			// id shorter than six characters makes Substring throw.
			var masterchara = param[1].Substring(4, 2);
			var chara_expression = param[2];
			var expression_num = "0";

			// Only "0" through "4" pass through; any other value, such as "7", becomes "0". The
			// result is stored per side in TalkManager.
			if (chara_expression == "0")
			{
				expression_num = "0";
			}
			else if (chara_expression == "1")
			{
				expression_num = "1";
			}
			else if (chara_expression == "2")
			{
				expression_num = "2";
			}
			else if (chara_expression == "3")
			{
				expression_num = "3";
			}
			else if (chara_expression == "4")
			{
				expression_num = "4";
			}
			else
			{
				expression_num = "0";
			}

			TalkManager.chara_expression[idx] = expression_num;

			var resourceName = "Atlas/Talk/chara" + masterchara;

			var asset = (GameObject)ResourceManager.Load(resourceName, typeof(GameObject));
			var uiAtlas = asset.GetComponent<UIAtlas>();
			// The blink check uses the raw param[2] value, not the clamped one.
			if (chara_expression == "0")
			{
				eyeSpriteName = "chara" + masterchara + "_0";
				talk.talkEyeMove[idx].enabled = true;
				talk.talkEyeMove[idx].MoveEye(eyeSpriteName);
			}
			else
			{
				talk.talkEyeMove[idx].Stop();
				talk.talkEyeMove[idx].enabled = false;
			}
			talk.charaSprite[idx].atlas = uiAtlas;
			talk.charaSprite[idx].spriteName = "chara" + masterchara + "_" + expression_num;
		}
		else
		{
			// Narration branch: disables the pop tween, sets full scale, and hides the bubble
			// background, portrait and name plate.
			talk.talkObj[idx].SetActive(true);

			var script = talk.talkObj[idx].GetComponent<TweenScale>();
			script.enabled = false;
			talk.talkObj[idx].transform.localScale = Vector3.one;

			talk.talkObj[idx].transform.Find("TalkBg").gameObject.SetActive(false);
			talk.talkLabel[idx].text = "[FFFFFF]" + param[5].Replace("\\n", "\n");
			talk.charaSprite[idx].gameObject.SetActive(false);
			talk.talkWindow[idx].transform.FindChild("AnchorBottom/NamePlate/Bg").gameObject.SetActive(false);

			talk.talkLabelTween[idx].gameObject.SetActive(true);
			talk.talkLabel[idx].GetComponent<TypewriterEffect>().ResetToBeginning();
			EventDelegate.Set(talk.talkLabel[idx].GetComponent<TypewriterEffect>().onFinished,new EventDelegate.Callback(ShowTextEnd));
		}

		// se
		if (param[3] != string.Empty)
		{
			StartCoroutine(PlaySe());
		}
	}

	public void ShowFukidashiEnd()
	{
		showFukidashiEndFlg = true;

		talk.talkLabelTween[idx].gameObject.SetActive(true);
		talk.talkLabel[idx].GetComponent<TypewriterEffect>().ResetToBeginning();
		EventDelegate.Set(talk.talkLabel[idx].GetComponent<TypewriterEffect>().onFinished, new EventDelegate.Callback(ShowTextEnd));
	}

	public void ShowTextEnd()
	{
		showTextEndflg = true;
	}

	/// <summary>
	/// Clears the loop flag that PlaySe sets when the count is 0.
	/// </summary>
	public void NextPage()
	{
		EventManager.se_loop_flag = false;

		if (showTextEndflg && showFukidashiEndFlg)
		{
			var arrowCollider   = talk.charactorTween[idx].transform.FindChild("ArrowCollider");
			arrowCollider.gameObject.SetActive(false);
			if (!talk.closeBtn[idx].activeSelf)
			{
                SoundManager.Instance.PlaySe(SoundManager.SeName.Talk);
				talk.Status = TalkManager.StatusType.Command;
				Finish();
			}
		}
		else
		{
			if ( showFukidashiEndFlg )
			{
				showTextEndflg = true;
				talk.talkLabel[idx].GetComponent<TypewriterEffect>().Finish( );

			}
		}
	}
		

	/// <summary>
	/// Waits one second, then passes the sound effect to EventManager's static fields. Enum.Parse
	/// throws on an unknown name; counts of 99 or more are capped at 99, and 0 sets the loop flag.
	/// </summary>
	private IEnumerator PlaySe()
	{
		var seName = param[3];
		var count = int.Parse(param[4]);
		yield return new WaitForSeconds(1.0f);
		SoundManager.SeName se_name = (SoundManager.SeName)System.Enum.Parse(typeof(SoundManager.SeName), seName);
		if (count >= 99)
		{
			count = 99;
		}
		else if (count == 0)
		{
			EventManager.se_loop_flag = true;
		}
		EventManager.se_played_count = 0;
		EventManager.se_playing_count = count;
		EventManager.se_name = se_name;
		Debug.Log("Play SE : " + se_name);
	}

	/// <summary>
	/// Ends the command once typing is done; otherwise it completes the text through NextPage.
	/// </summary>
	public void CloseWindow()
	{
		if (showTextEndflg == false)
		{
			NextPage();
		}
		else
		{
            SoundManager.Instance.PlaySe(SoundManager.SeName.Talk);
			talk.Status = TalkManager.StatusType.Command;
			Finish();
		}
	}
}

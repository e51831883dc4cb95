/*
 * Plays a talk scenario row by row. LoadTalkData takes the MasterTalk rows for a number and sets
 * Status to Command. Each Update while Status is Command and rows remain then runs one row by
 * adding a Command component named after it, initialising it with the row's ':'-separated params
 * and executing it. Created commands are kept in Commands, and NextCommandName looks ahead in the
 * same rows.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 会話ウィンドウ（TalkWindow）のシナリオ再生
/// MasterTalkの行をCommandクラスで一つずつ実行する
/// </summary>
public class TalkManager : MonoBehaviour
{
	/// <summary>
	/// プログレス表示
	/// </summary>
	public enum StatusType
	{
		None,
		Command,
		Wait
	}

	/// <summary>
	/// 会話中のキャラの表情（左右）
	/// </summary>
	public static string[] chara_expression = { "0", "0" };

	// 左右の会話オブジェクト（0:左 1:右）
	public GameObject[] talkObj;
	public GameObject[] talkWindow;
	public GameObject[] closeBtn;
	public UILabel[] talkLabel;
	public UILabel[] nameLabel;
	public UISprite[] charaSprite;
	public TalkEyeMove[] talkEyeMove;
	public UITweener[] charactorTween;
	public UITweener[] charaPlateTween;
	public UITweener[] talkLabelTween;

	public StatusType Status { get; set; }

	public List<Command> Commands
	{
		get { return commands; }
	}
	private List<Command> commands = new List<Command>();

	private List<MasterTalk> talkList = new List<MasterTalk>();
	private int commandIdx;

	/// <summary>
	/// 会話データを読み込み再生を始める
	/// </summary>
	/// <param name="no">会話No</param>
	public void LoadTalkData(string no)
	{
		Debug.Log("-------Talk Load : " + no + "------");
		talkList = MasterDataCenter.getMasterTalk[no];
		commandIdx = 0;
		Status = StatusType.Command;
	}

	/// <summary>
	/// 今のコマンドからcount先のコマンド名（無ければ空）
	/// </summary>
	public string NextCommandName(int count)
	{
		// commandIdx already points past the row being run, so count 1 gives the next row: after
		// row 0 runs, commandIdx is 1 and idx is 1.
		int idx = commandIdx - 1 + count;
		return idx < talkList.Count ? talkList[idx].Command : string.Empty;
	}

	void Update()
	{
		if (Status != StatusType.Command || commandIdx >= talkList.Count)
		{
			return;
		}
		MasterTalk talk = talkList[commandIdx++];
		var command = (Command)gameObject.AddComponent(System.Type.GetType(Command.Tag + talk.Command));
		commands.Add(command);
		command.Init(this, talk.Param.Split(':'));
		command.Exec();
	}
}

/*
 * Loads a text resource of tips, keeps the second comma-separated field of each usable line, and
 * shows a random tip on a label, picking again every five seconds from DoUpdate; it also sets a
 * title label and a progress bar value between 0 and 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TipMessageWindow : WindowBase {

    private string tipsFile = "MasterText/MasterStartTipsText";

	[SerializeField]
    private UIProgressBar _progressBar;
	[SerializeField]
	private UILabel _tipMessage;
	[SerializeField]
	private UILabel _titleMessage;

	private bool[] _tipFlags;
	private int size;
	private string[] _tipMessages;
	private float _timer = 0;
	private float _timeSpan = 5;

	#region Start/Update

	/// <summary>
	/// Use this for initialization
	/// </summary>
	private void Start () {
		enableEscBtnFlg = false;
		TextAsset txt = ResourceManager.Load<TextAsset>(tipsFile);
		string text = System.Text.Encoding.UTF8.GetString(txt.bytes);
		string[] array = text.Split ("\n" [0]);
		List<string> list = new List<string> ();
		for (int i = 0; i < array.Length; i++) {
			// Carriage returns are dropped and a literal backslash followed by n becomes a real
			// line break, so a line that began with that sequence now starts with a newline and is
			// skipped by the check below.
			array [i] = array [i].Replace ("\r", string.Empty);
			array [i] = array [i].Replace ("\n", string.Empty);
			array [i] = array [i].Replace ("\\n", "\n");
			if (array [i].Length == 0 || array [i].ToCharArray()[0] == '\n' || array [i].ToCharArray()[0] == '/')
				continue;
			if (array [i].ToCharArray() [0] == '#')
				continue;
			list.Add (array [i].Split ("," [0])[1]);
		}
		_tipMessages = list.ToArray ();
		size = _tipMessages.Length;
		_tipFlags = Enumerable.Repeat(false, size).ToArray();
		NextTipMessage();
	}

	public void SetTitle(string title)
	{
		_titleMessage.text = title;
	}
	
	public void updateProgress(float percent)
	{
		if (percent >= 0.0f && percent <= 1.0f) {
			_progressBar.value = percent;
		}
	}

	protected override void DoUpdate () {
		_timer += Time.deltaTime;
		if( _timer >= _timeSpan ){
			NextTipMessage();
			_timer = 0;
		}
	}

	#endregion Start/Update


	#region Others

	public void NextTipMessage()
	{
		int index = UnityEngine.Random.Range(0, size);
		// A tip already shown is not shown again; the label keeps its current text until a later
		// pick lands on an unshown tip.
		if (_tipFlags [index] == false) {
			this._tipMessage.text = _tipMessages [index];
			_tipFlags [index] = true;
		}

	}

	#endregion
}

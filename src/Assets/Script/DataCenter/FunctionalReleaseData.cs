using UnityEngine;

/// <summary>
/// Plain record without JsonOptIn; it starts unreleased with an empty bundle ID and a null function
/// name.
/// </summary>
public class FunctionalReleaseData {
	int _id;
	string _func;

	bool _release;
	string _bundle_ID = string.Empty;

	public FunctionalReleaseData() {
		Released = false;
	}

	/// <summary>
	/// ID.
	/// </summary>
	public int ID {
		get { return _id; }
		set { _id = value; }
	}


	/// <summary>
	/// プレリリース時にどの機能かを分かりやすくしておく
	/// </summary>
	/// <value>The name of the function.</value>
	public string FunctionName {
		get { return _func; }
		set { _func = value; }
	}

	/// <summary>
	/// バンドルID.
	/// </summary>
	/// <value>The bundle ID.</value>
	public string Bundle_ID {
		get { return _bundle_ID; }
		set { _bundle_ID = value; }
	}

	/// <summary>
	/// リリースされているかどうか
	/// </summary>
	/// <value><c>true</c> if released; otherwise, <c>false</c>.</value>
	public bool Released {
		get { return _release; }
		set { _release = value; }
	}
}

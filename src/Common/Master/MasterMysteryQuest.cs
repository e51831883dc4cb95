using UnityEngine;

/// <summary>
/// ミステリークエスト
/// </summary>
public class MasterMysteryQuest : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMysteryQuest()
	{
	}
	
	/// <summary>
	/// クエストID
	/// </summary>
	public string QuestId {
		get {
			return data["quest_id"];
		}
		set {
			data["quest_id"] = value ;
		}
	}
	
	/// <summary>
	/// クエスト初回開始イベントID
	/// </summary>
	public string StartEvent1stId {
		get {
			// StartEvent1stId is a separate column from StartEventId, and this class does not
			// choose between them.
			return data["start_event__1st_id"];
		}
		set {
			data["start_event__1st_id"] = value ;
		}
	}
	
	/// <summary>
	/// クエスト開始イベントID
	/// </summary>
	public string StartEventId {
		get {
			return data["start_event_id"];
		}
		set {
			data["start_event_id"] = value ;
		}
	}
	
	/// <summary>
	/// クエスト成功イベントID
	/// </summary>
	public string SuccessEventId {
		get {
			return data["success_event_id"];
		}
		set {
			data["success_event_id"] = value ;
		}
	}
	
	/// <summary>
	/// クエスト失敗イベントID
	/// </summary>
	public string FailEventId {
		get {
			return data["fail_event_id"];
		}
		set {
			data["fail_event_id"] = value ;
		}
	}
	
	/// <summary>
	/// ミニゲームバンドルID
	/// </summary>
	public string MinigameBundleId {
		get {
			// Holds a bundle id as text; matching it to MasterMiniGameBundle.BundleId requires an
			// identical string.
			return data["minigame_bundle_id"];
		}
		set {
			data["minigame_bundle_id"] = value ;
		}
	}
	
	/// <summary>
	/// クールタイム間隔
	/// </summary>
	public string CoolTime {
		get {
			// CoolTime is text. Its unit is not fixed here, and the caller must parse it.
			return data["cool_time"];
		}
		set {
			data["cool_time"] = value ;
		}
	}
}

using UnityEngine;

/// <summary>
/// ピクチャーブック
/// </summary>
public class MasterPictureBookSpecial : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterPictureBookSpecial()
	{
	}
	
	/// <summary>
	/// プライマリID
	/// </summary>
	public string Id {
		get {
			return data["id"];
		}
		set {
			data["id"] = value ;
		}
	}
	
	/// <summary>
	/// 画像
	/// </summary>
	public string Image {
		get {
			return data["image"];
		}
		set {
			data["image"] = value ;
		}
	}
	
	/// <summary>
	/// キャラクターID
	/// </summary>
	public string CharId {
		get {
			return data["char_id"];
		}
		set {
			data["char_id"] = value ;
		}
	}
	
	/// <summary>
	/// 表示項目ソート番号
	/// </summary>
	public string DispNo {
		get {
			// DispNo is a string, so sorting on it directly puts "10" before "2"; parse it before
			// ordering.
			return data["disp_no"];
		}
		set {
			data["disp_no"] = value ;
		}
	}
	
	/// <summary>
	/// キャラクター説明テキスト
	/// </summary>
	public string TextId {
		get {
			return data["text_id"];
		}
		set {
			data["text_id"] = value ;
		}
	}
	
	/// <summary>
	/// キャラ所持開放クエスト
	/// </summary>
	public string QuestId {
		get {
			// QuestId is text; an empty value is returned as is, not treated here as having no
			// quest.
			return data["quest_id"];
		}
		set {
			data["quest_id"] = value ;
		}
	}
}

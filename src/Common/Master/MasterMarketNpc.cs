using UnityEngine;

/// <summary>
/// NPCマスタ
/// </summary>
public class MasterMarketNpc : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMarketNpc()
	{
	}
	
	/// <summary>
	/// NpcID
	/// </summary>
	public string NpcId {
		get {
			return data["npc_id"];
		}
		set {
			data["npc_id"] = value ;
		}
	}
	
	/// <summary>
	/// 手紙名
	/// </summary>
	public string LetterName {
		get {
			// LetterName is returned exactly as stored.
			return data["letter_name"];
		}
		set {
			data["letter_name"] = value ;
		}
	}
	
	/// <summary>
	/// 好きなアイテム1
	/// </summary>
	public string LikeItem1 {
		get {
			// Like and hate slots use keys with no underscore before the digit (like_item1),
			// unlike the sub_id_N style.
			return data["like_item1"];
		}
		set {
			data["like_item1"] = value ;
		}
	}
	
	/// <summary>
	/// 好きなアイテム2
	/// </summary>
	public string LikeItem2 {
		get {
			return data["like_item2"];
		}
		set {
			data["like_item2"] = value ;
		}
	}
	
	/// <summary>
	/// 好きなアイテム3
	/// </summary>
	public string LikeItem3 {
		get {
			return data["like_item3"];
		}
		set {
			data["like_item3"] = value ;
		}
	}
	
	/// <summary>
	/// 好きなアイテム4
	/// </summary>
	public string LikeItem4 {
		get {
			return data["like_item4"];
		}
		set {
			data["like_item4"] = value ;
		}
	}
	
	/// <summary>
	/// 好きなアイテム5
	/// </summary>
	public string LikeItem5 {
		get {
			return data["like_item5"];
		}
		set {
			data["like_item5"] = value ;
		}
	}
	
	/// <summary>
	/// 嫌いなアイテム1
	/// </summary>
	public string HateItem1 {
		get {
			// The like and hate lists are independent columns, and nothing here stops one item id
			// from appearing in both.
			return data["hate_item1"];
		}
		set {
			data["hate_item1"] = value ;
		}
	}
	
	/// <summary>
	/// 嫌いなアイテム2
	/// </summary>
	public string HateItem2 {
		get {
			return data["hate_item2"];
		}
		set {
			data["hate_item2"] = value ;
		}
	}
	
	/// <summary>
	///嫌いなアイテム3
	/// </summary>
	public string HateItem3 {
		get {
			return data["hate_item3"];
		}
		set {
			data["hate_item3"] = value ;
		}
	}
	
	/// <summary>
	///嫌いなアイテム4
	/// </summary>
	public string HateItem4 {
		get {
			return data["hate_item4"];
		}
		set {
			data["hate_item4"] = value ;
		}
	}
	
	/// <summary>
	/// 嫌いなアイテム5
	/// </summary>
	public string HateItem5 {
		get {
			return data["hate_item5"];
		}
		set {
			data["hate_item5"] = value ;
		}
	}
}

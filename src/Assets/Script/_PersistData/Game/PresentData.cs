/*
 * Holds one gift entry: its ID, kind, the item and amount granted, title, detail text, expiry date
 * text, and a numeric type that defaults to 0. All values are set once in the constructor and
 * exposed read-only, so a changed gift needs a new instance.
 */
using Pathfinding.Serialization.JsonFx;

[JsonOptIn]
public class PresentData {
	#region フィールド

	[JsonMember] private string _id;
	[JsonMember] private string title;
	[JsonMember] private string detail;
	[JsonMember] private CommonConst.PresentKind presentKind;
	[JsonMember] private string itemId;
	[JsonMember] private int amount;
	[JsonMember] private string limitDate;
	[JsonMember] private int type;

	#endregion

	/// <summary>
	/// The argument order differs from the field order: kind, item and amount come before title and
	/// detail.
	/// </summary>
	public PresentData(string id, CommonConst.PresentKind kind, string itemId, int amount, string title, string detail, string limitDate, int type = 0) {
		this._id = id;
		this.presentKind = kind;
		this.itemId = itemId;
		this.amount = amount;
		this.title = title;
		this.detail = detail;
		this.limitDate = limitDate;
		this.type = type;
	}

	public string id {
		get {
			return _id;
		}
	}
	public string Title {
		get {
			return title;
		}
	}

	public string Detail {
		get {
			return detail;
		}
	}

	public CommonConst.PresentKind PresentKind {
		get {
			return presentKind;
		}
	}

	public string ItemId {
		get {
			return itemId;
		}
	}

	public int Amount {
		get {
			return amount;
		}
	}

	public string LimitDate {
		get {
			return limitDate;
		}
	}

	public int Type {		
		get {
			return type;
		}
	}


}

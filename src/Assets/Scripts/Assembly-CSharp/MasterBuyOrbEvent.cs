/*
 * Wraps one event orb sale row; each property reads or writes one string column of the inherited
 * data map.
 */
using UnityEngine;

public class MasterBuyOrbEvent : MasterData{
	public MasterBuyOrbEvent(){
	}

	public string SellId{
		get{
			return data["sell_id"];
		}
		set{
			data["sell_id"] = value;
		}
	}

	public string EventId{
		get{
			return data["event_id"];
		}
		set{
			data["event_id"] = value;
		}
	}

	public string PayOrb{
		get{
			return data["pay_orb"];
		}
		set{
			data["pay_orb"] = value;
		}
	}

	public string Price{
		get{
			return data["price"];
		}
		set{
			data["price"] = value;
		}
	}

	public string Banner{
		get{
			return data["banner"];
		}
		set{
			data["banner"] = value;
		}
	}

	public string BuyScreen{
		get{
			return data["buy_screen"];
		}
		set{
			data["buy_screen"] = value;
		}
	}

	public string BonusItemId{
		get{
			return data["bonus_item_id"];
		}
		set{
			data["bonus_item_id"] = value;
		}
	}
	
	public string BonusItemNum{
		get{
			return data["bonus_item_num"];
		}
		set{
			data["bonus_item_num"] = value;
		}
	}
	/// <summary>
	/// Stored as text, so any limit check must parse it first.
	/// </summary>
	public string BuyLimitCount{
		get{
			return data["buy_limit_count"];
		}
		set{
			data["buy_limit_count"] = value;
		}
	}

	public string ProductIdAndroid{
		get{
			return data["product_id_android"];
		}
		set{
			data["product_id_android"] = value;
		}
	}

	public string ProductIdIOS{
		get{
			return data["product_id_ios"];
		}
		set{
			data["product_id_ios"] = value;
		}
	}

	/// <summary>
	/// Reads and writes product_id_android, the same column as ProductIdAndroid. Setting either one
	/// changes both, and ProductIdIOS is never reached through this property.
	/// </summary>
	public string ProductId{
		get{
			return data["product_id_android"];
		}
		set{
			data["product_id_android"] = value;
		}
	}
}

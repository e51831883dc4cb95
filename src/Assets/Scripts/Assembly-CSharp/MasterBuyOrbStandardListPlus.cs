/*
 * Wraps one orb sale row with the same columns as MasterBuyOrbStandardList plus standard_sell_id,
 * all stored as strings in the inherited data map.
 */
using UnityEngine;

public class MasterBuyOrbStandardListPlus : MasterData {
	public MasterBuyOrbStandardListPlus(){
	}

	public string SellId{
		get{
			return data["sell_id"];
		}
		set{
			data["sell_id"] = value;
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

	public string IconSet{
		get{
			return data["icon_set"];
		}
		set{
			data["icon_set"] = value;
		}
	}

	public string DispPos{
		get{
			return data["disp_pos"];
		}
		set{
			data["disp_pos"] = value;
		}
	}

	public string FreeOrb{
		get{
			return data["free_orb"];
		}
		set{
			data["free_orb"] = value;
		}
	}
	
	/// <summary>
	/// Holds the standard_sell_id value as raw text; nothing here looks up the row it names.
	/// </summary>
	public string StandardSellId{
		get{
			return data["standard_sell_id"];
		}
		set{
			data["standard_sell_id"] = value;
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
	/// Shares the product_id_android column with ProductIdAndroid; ProductIdIOS is only reached
	/// through its own property.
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

/*
 * Exposes one decoration row's columns as unparsed strings: item id, release flag, prefab and icon
 * names, trade flag, buy gold, exp, area, size and an orb-to-gold factor. Each getter indexes the
 * dictionary directly, so a column absent from the row throws KeyNotFoundException instead of
 * yielding a default.
 */
using UnityEngine;

public class MasterDecoration : MasterData {
	
	public MasterDecoration () : base(){
	}
	

	public string ItemId {
		get { return data["item_id"]; }		
		set { data["item_id"] = value; }
	}
	
	public string IsRelease{
		get { return data["is_release"]; }
		set { data["is_release"] = value; }
	}
	
	public string PrefabName{
		get { return data["prefab_name"]; }
		set { data["prefab_name"] = value; }
	}
	
	public string IconName{
		get { return data["icon_name"]; }
		set { data["icon_name"] = value; }
	}

	public string IsTrade{
		get { return data["is_trade"]; }
		set { data["is_trade"] = value; }
	}
	
	public string BuyGold{
		get { return data["buy_gold"]; }
		set { data["buy_gold"] = value; }
	}

	public string Exp{
		get { return data["exp"]; }
		set { data["exp"] = value; }
	}

	public string Area{
		get { return data["area"]; }
		set { data["area"] = value; }
	}

	public string Size{
		get { return data ["size"]; }
		set { data ["size"] = value; }
	}

	public string ChangeOrbToGoldFactor{
		get { return data ["change_orb_to_gold_factor"]; }
		set { data ["change_orb_to_gold_factor"] = value; }
	}
}

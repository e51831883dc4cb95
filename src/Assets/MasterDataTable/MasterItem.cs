/*
 * Represents one item row, the widest table here. It covers ids and prefab and icon names, item
 * kind and kind, level, mystery progress, time and num, sell, buy, trade and release values, four
 * materials, orb factors, and drop and hit rates. All columns are strings. Time and Num alone fall
 * back to a default when their column is absent; every other getter throws KeyNotFoundException.
 * setData is overridden but only forwards to the base, so rows load exactly as in MasterData.
 */
using UnityEngine;

public class MasterItem : MasterData {
	
	public MasterItem () : base(){
	}

	public string ItemId {
		get { return data["item_id"]; }		
		set { data["item_id"] = value; }
	}
	
	public string PrefabName{
		get { return data["prefab_name"]; }
		set { data["prefab_name"] = value; }
	}
	
	public string IconName{
		get { return data["icon_name"]; }
		set { data["icon_name"] = value; }
	}

	public string ItemKind{
		get {return data["item_kind"];}
		set {data["item_kind"]=value;}
	}

	public string Kind{
		get { return data["kind"]; }
		set { data["kind"] = value; }
	}

	public string Lv{
		get { return data["lv"]; }
		set { data["lv"] = value; }
	}

	public string MysteryProgress{
		get { return data["mystery_progress"]; }
		set { data["mystery_progress"] = value; }
	}

	/// <summary>
	/// Returns 0 as a string when the row has no time column. An empty cell is returned as is,
	/// since only a missing key triggers the default.
	/// </summary>
	public string Time{
		get { if(data.ContainsKey("time")) return (data["time"]); return "0";}
		set { data["time"] = value;}
	}

	/// <summary>
	/// Defaults to 1 as a string when num is absent; like Time, a present but empty cell is
	/// returned unchanged.
	/// </summary>
	public string Num{
		get { if(data.ContainsKey("num")) return (data["num"]); return "1";}
		set { data["num"] = value;}
	}

	public string Exp{
		get { return data["exp"]; }
		set { data["exp"] = value;}
	}

	public string IsSell{
		get { return data["is_sell"]; }
		set { data["is_sell"] = value; }
	}
	
	public string SellGold{
		get { return data["sell_gold"]; }
		set { data["sell_gold"] = value; }
	}

	public string IsBuy{
		get { return data["is_buy"]; }
		set { data["is_buy"] = value; }
	}
	
	public string BuyGold{
		get { return data["buy_gold"]; }
		set { data["buy_gold"] = value; }
	}

	public string IsTrade{
		get { return data["is_trade"]; }
		set { data["is_trade"] = value; }
	}
	
	public string IsRelease{
		get { return data["is_release"]; }
		set { data["is_release"] = value; }
	}

	/// <summary>
	/// MaterialId1 to MaterialId4 pair with MaterialNum1 to MaterialNum4 by number.
	/// </summary>
	public string MaterialId1{
		get { return data["material_id1"]; }
		set { data["material_id1"] = value; }
	}
	
	public string MaterialId2{
		get { return data["material_id2"]; }
		set { data["material_id2"] = value; }
	}
	
	public string MaterialId3{
		get { return data["material_id3"]; }
		set { data["material_id3"] = value; }
	}
	
	public string MaterialId4{
		get { return data["material_id4"]; }
		set { data["material_id4"] = value; }
	}
	
	public string MaterialNum1{
		get { return data["material_num1"]; }
		set { data["material_num1"] = value; }
	}
	
	public string MaterialNum2 {
		get { return data["material_num2"]; }
		set { data["material_num2"] = value; }
	}
	
	public string MaterialNum3{
		get { return data["material_num3"]; }
		set { data["material_num3"] = value; }
	}
	
	public string MaterialNum4{
		get { return data["material_num4"]; }
		set { data["material_num4"] = value; }
	}
	
	/// <summary>
	/// The orb-related columns, material_orb, time_orb_factor, order_orb and
	/// change_orb_to_gold_factor, are returned unparsed, so any factor arithmetic happens after a
	/// parse elsewhere.
	/// </summary>
	public string MaterialOrb{
		get { return data["material_orb"]; }
		set { data["material_orb"] = value; }
	}

	public string TimeOrbFactor{
		get { return data["time_orb_factor"]; }
		set { data["time_orb_factor"] = value; }
	}

	public string OrderOrb{
		get { return data["order_orb"]; }
		set { data["order_orb"] = value; }
	}

	public string ChangeOrbToGoldFactor{
		get { return data["change_orb_to_gold_factor"]; }
		set { data["change_orb_to_gold_factor"] = value; }
	}

	public string RareDropRate{
		get { return data["rare_drop_rate"]; }
		set { data["rare_drop_rate"] = value;}
	}

	public string HitRate{
		get { return data["hit_rate"]; }
		set { data["hit_rate"] = value;}
	}

	/// <summary>
	/// Calls base.setData only, so a fresh dictionary replaces the old one, just as for the other
	/// rows.
	/// </summary>
	public override void setData (string[] keys, string[] values){
		base.setData (keys, values);
	}
}

/*
 * Describes one fish row: number, id, sprite, bronze, silver and gold values, a size range, reward
 * item and count, a recommended item, three exp values and an area. The medal and success values
 * are parsed with int.Parse on read and written back through ToString, while the rest stay raw
 * strings.
 */
using UnityEngine;

public class MasterFish : MasterData {
	
	public MasterFish () : base(){
	}
	
	public string No {
		get { return data["no"]; }		
		set { data["no"] = value; }
	}

	public string Id{
		get { return data["id"]; }
		set { data["id"] = value;}
	}

	public string SpriteName{
		get { return data["sprite_name"]; }
		set { data["sprite_name"] = value; }
	}
	
	/// <summary>
	/// An empty or non-numeric cell makes this and the other int getters throw FormatException.
	/// </summary>
	public int bronze{
		get { return int.Parse(data["bronze"]); }
		set { data["bronze"] = value.ToString(); }
	}

	public int silver{
		get { return int.Parse(data["silver"]); }
		set { data["silver"] = value.ToString(); }
	}

	public int gold{
		get { return int.Parse(data["gold"]); }
		set { data["gold"] = value.ToString(); }
	}

	/// <summary>
	/// MinSize and MaxSize stay strings, and no check that one is below the other is made here.
	/// </summary>
	public string MinSize{
		get { return data["min_size"]; }
		set { data["min_size"] = value; }
	}

	public string MaxSize{
		get { return data["max_size"]; }
		set { data["max_size"] = value; }
	}

	/// <summary>
	/// The success properties use differently named columns: bronze_success reads nostamp2,
	/// silver_success reads bronze2, and gold_success reads silver2.
	/// </summary>
	public int bronze_success{
		get { return int.Parse(data["nostamp2"]); }
		set { data["nostamp2"] = value.ToString(); }
	}
	
	public int silver_success{
		get { return int.Parse(data["bronze2"]); }
		set { data["bronze2"] = value.ToString(); }
	}
	
	public int gold_success{
		get { return int.Parse(data["silver2"]); }
		set { data["silver2"] = value.ToString(); }
	}

	public string ItemId{
		get { return data["item_id"]; }
		set { data["item_id"] = value; }
	}

	public string ItemCount{
		get { return data["item_count"]; }
		set { data["item_count"] = value; }
	}

	public string RecommendItem{
		get { return data["recommend_item"]; }
		set { data["recommend_item"] = value; }
	}

	/// <summary>
	/// ExpA, ExpB and ExpC map to exp_a, exp_b and exp_c as unparsed strings.
	/// </summary>
	public string ExpA{
		get { return data["exp_a"]; }
		set { data["exp_a"] = value; }
	}

	public string ExpB{
		get { return data["exp_b"]; }
		set { data["exp_b"] = value; }
	}

	public string ExpC{
		get { return data["exp_c"]; }
		set { data["exp_c"] = value; }
	}

	public string Area{
		get { return data["area"]; }
		set { data["area"] = value; }
	}

}

/*
 * Describes one workshop row: an item id plus eleven item columns, item1 through item11, each a
 * plain string over the inherited data map. Nothing is parsed or validated, and each setter
 * replaces only its own column.
 */
using UnityEngine;

public class MasterWorkShop : MasterData
{
	public string ItemId{
		set { data["item_id"] = value; }
		get { return data["item_id"]; }
	}

	/// <summary>
	/// These keys have no underscore before the digit (item1), unlike item_id here and the _1 style
	/// used in other tables.
	/// </summary>
	public string Item1{
		set{data["item1"] = value;}
		get{return data["item1"];}
	}
	
	public string Item2{
		set{data["item2"] = value;}
		get{return data["item2"];}
	}

	public string Item3{
		set{data["item3"] = value;}
		get{return data["item3"];}
	}

	public string Item4{
		set{data["item4"] = value;}
		get{return data["item4"];}
	}

	public string Item5{
		set{data["item5"] = value;}
		get{return data["item5"];}
	}

	public string Item6{
		set{data["item6"] = value;}
		get{return data["item6"];}
	}

	public string Item7{
		set{data["item7"] = value;}
		get{return data["item7"];}
	}

	public string Item8{
		set{data["item8"] = value;}
		get{return data["item8"];}
	}
	
	public string Item9{
		set{data["item9"] = value;}
		get{return data["item9"];}
	}

	public string Item10{
		set{data["item10"] = value;}
		get{return data["item10"];}
	}

	public string Item11{
		set{data["item11"] = value;}
		get{return data["item11"];}
	}

	
}

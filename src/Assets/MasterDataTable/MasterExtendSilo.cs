/*
 * Describes one silo expansion level: the level, an amount and up to three material ids, each
 * paired with a count. Values are the raw strings from the row dictionary, so code that parses
 * them must cope with empty cells.
 */
using UnityEngine;

public class MasterExtendSilo : MasterData {
	
	public MasterExtendSilo():base(){}
	
	public string Lv{
		get {return data["lv"];}
		set {data["lv"] =value;}
	}
	
	public string Amount{
		get {return data["amount"];}
		set {data["amount"] =value;}
	}

	public string Material1{
		get {return data["material1"];}
		set {data["material1"] =value;}
	}	
	
	public string MaterialCount1{
		get {return data["material_count1"];}
		set {data["material_count1"] =value;}
	}
	
	public string Material2{
		get {return data["material2"];}
		set {data["material2"] =value;}
	}	
	
	public string MaterialCount2{
		get {return data["material_count2"];}
		set {data["material_count2"] =value;}
	}
	
	public string Material3{
		get {return data["material3"];}
		set {data["material3"] =value;}
	}	
	
	public string MaterialCount3{
		get {return data["material_count3"];}
		set {data["material_count3"] =value;}
	}
}

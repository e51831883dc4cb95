/*
 * Describes one step of an area extension. It holds the area and step, the extended area, three
 * materials with counts, a function id, x and y values, an atlas and sprite name, and a message
 * id. Columns are returned as stored strings, and only Localize_ID maps a null or empty cell to a
 * fallback.
 */
using UnityEngine;

public class MasterExtendArea : MasterData {
	
	public MasterExtendArea():base(){}

	public string Area{
		get {return data["area"];}
		set {data["area"] =value;}
	}

	public string Step{
		get {return data["step"];}
		set {data["step"] =value;}
	}
	
	public string ExtendArea{
		get {return data["extend_area"];}
		set {data["extend_area"] =value;}
	}
	
	/// <summary>
	/// Material1 to Material3 pair with MaterialCount1 to MaterialCount3 by number.
	/// </summary>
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

	public string FunctionId{
		get {return data["function_id"];}
		set {data["function_id"] =value;}
	}
	
	public string X{
		get {return data["x"];}
		set {data["x"] =value;}
	}
	
	public string Y{
		get {return data["y"];}
		set {data["y"] =value;}
	}

	public string AtlasName{
		get {return data["atlas_name"];}
		set {data["atlas_name"] =value;}
	}
	
	public string SpriteName{
		get {return data["sprite_name"];}
		set {data["sprite_name"] =value;}
	}

	/// <summary>
	/// Reads message_id and turns a null or empty cell into string.Empty. A missing key still
	/// throws, because the indexer runs before the check.
	/// </summary>
	public string Localize_ID{
		get { if(!string.IsNullOrEmpty(data["message_id"])) return (data["message_id"]);return string.Empty; }
		set { data["message_id"] = value; }
	}
}

/*
 * Holds one row of a character positioning table whose columns come in two sets: a plain one and
 * one prefixed q_. The secondary flag switches the main getters (area_id, point types, x
 * positions, direction and action pattern) to the q_ set, while the q_-named properties always
 * address the q_ columns. Numeric columns go through int.Parse, so an empty or non-numeric cell
 * throws FormatException on read.
 */
using UnityEngine;

public class MasterCharaPosition : MasterData {

	/// <summary>
	/// False after construction; when true, the unprefixed getters read q_ columns instead, for
	/// example pos_x1 returns int.Parse of q_pos_x1.
	/// </summary>
	public bool secondary;
	
	public MasterCharaPosition () : base(){
		secondary=false;
	}
	
	public int meter_id {
		get { return int.Parse(data["meter_id"]); }
		set { data["meter_id"] = value.ToString(); }
	}

	public string area_id {
		get { return secondary ? data["q_area_id"] : data["area_id"]; }
		// Setters of the switching properties always write the unprefixed column whatever
		// secondary holds, so with secondary true a value set here is not what the getter returns.
		set { data["area_id"] = value; }
	}
	
	public int point_type1 {
		get {return secondary ? int.Parse(data["q_point_type1"]) : int.Parse(data["point_type1"]);}
		set { data["point_type1"] = value.ToString(); }
	}

	public int pos_x1{
		get { return secondary ? int.Parse(data["q_pos_x1"]) : int.Parse(data["pos_x1"]); }
		set { data["pos_x1"] = value.ToString(); }
	}
	
	public int point_type2 {
		get {return secondary ? int.Parse(data["q_point_type2"]) : int.Parse(data["point_type2"]);}
		set { data["point_type2"] = value.ToString(); }
	}
	
	public int pos_x2{
		get { return secondary ? int.Parse(data["q_pos_x2"]) : int.Parse(data["pos_x2"]); }
		set { data["pos_x2"] = value.ToString(); }
	}


	public int direction{
		get { return secondary ? int.Parse(data["q_direction"]) : int.Parse(data["direction"]); }
		set { data["direction"] = value.ToString(); }
	}

	/// <summary>
	/// Only this getter reaches q_action_pattern; no separate q_ property exists for it.
	/// </summary>
	public int action_pattern{
		get { return secondary ? int.Parse(data["q_action_pattern"]) : int.Parse(data["action_pattern"]); }
		set { data["action_pattern"] = value.ToString(); }
	}

	public string q_area_id {
		get { return data["q_area_id"]; }
		set { data["q_area_id"] = value; }
	}

	public int q_point_type1 {
		get { return int.Parse(data["q_point_type1"]); }
		set { data["q_point_type1"] = value.ToString(); }
	}

	public int q_pos_x1{
		get { return int.Parse(data["q_pos_x1"]); }
		set { data["q_pos_x1"] = value.ToString(); }
	}
	
	public int q_point_type2 {
		get { return int.Parse(data["q_point_type2"]); }
		set { data["q_point_type2"] = value.ToString(); }
	}
	
	public int q_pos_x2{
		get { return int.Parse(data["q_pos_x2"]); }
		set { data["q_pos_x2"] = value.ToString(); }
	}

	
	public int q_direction{
		get { return int.Parse(data["q_direction"]); }
		set { data["q_direction"] = value.ToString(); }
	}


	/// <summary>
	/// Kept in a field rather than in data, so setData leaves it untouched and it is not tied to
	/// any table column.
	/// </summary>
	private int _offset;
	public int offset{
		get { return _offset;}
		set { _offset = value;}
	}
}

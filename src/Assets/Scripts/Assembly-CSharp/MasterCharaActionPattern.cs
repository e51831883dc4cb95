/*
 * Wraps one character action pattern row. Numeric columns are parsed to int on each read, and five
 * yes/no columns are turned into a bool array.
 */
using UnityEngine;

public class MasterCharaActionPattern : MasterData{
	public MasterCharaActionPattern(){
	}

	public int action_id{
		get {
			return int.Parse (data ["action_id"]);
		}
		set {
			data["action_id"] = value.ToString ();
		}
	}

	public int range{
		get {
			return int.Parse (data ["range"]);
		}
		set {
			data["range"] = value.ToString ();
		}
	}
	/// <summary>
	/// Read-only. It builds a new array on every read, in the order wait, stand, walk, joy, ask,
	/// and only the exact text "1" counts as true.
	/// </summary>
	public bool[] action_flag{
		get {
			bool[] flags = new bool[5];
			flags[0] = (data["wait"]=="1")?true:false;
			flags[1] = (data["stand"]=="1")?true:false;
			flags[2] = (data["walk"]=="1")?true:false;
			flags[3] = (data["joy"]=="1")?true:false;
			flags[4] = (data["ask"]=="1")?true:false;
			return flags;
		}
	}


	public int time{
		get {
			return int.Parse (data ["time"]);
		}
		set {
			data["time"] = value.ToString ();
		}
	}


	/// <summary>
	/// Maps to the direction_id column.
	/// </summary>
	public int direciton_id{
		get {
			return int.Parse (data ["direction_id"]);
		}
		set {
			data["direction_id"] = value.ToString ();
		}
	}
}

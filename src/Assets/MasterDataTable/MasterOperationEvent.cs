/*
 * Holds one operation event row: its id, a boost id, a character id with x and y position, a
 * lottery type and five item slots. Each slot has an id, a count and a point value. Every getter
 * returns the stored string and throws KeyNotFoundException if the column is absent.
 */
using UnityEngine;

public class MasterOperationEvent : MasterData {
	
	public MasterOperationEvent () : base(){
	}

	public string OperationEventID{
		get { return data["operation_event_id"]; }
		set { data["operation_event_id"] = value; }
	}
	
	public string BoostID{
		get { return data["boost_id"]; }
		set { data["boost_id"] = value; }
	}
	
	public string CharID{
		get { return data["char_id"]; }
		set { data["char_id"] = value; }
	}
	
	/// <summary>
	/// PosX and PosY read the columns char_pos_x and char_pos_y.
	/// </summary>
	public string PosX{
		get {return data["char_pos_x"]; }
		set {data["char_pos_x"] = value; }
	}
	
	public string PosY{
		get { return data["char_pos_y"]; }
		set { data["char_pos_y"] = value; }
	}
	
	public string LotteryType{
		get { return data["lottery_type"]; }
		set { data["lottery_type"] = value; }
	}
	
	/// <summary>
	/// Column names put the slot number right after item, so ItemID1 reads item1_id, and ItemNum3
	/// below reads item3_num.
	/// </summary>
	public string ItemID1{
		get { return data["item1_id"]; }
		set { data["item1_id"] = value; }
	}
	
	public string ItemID2 {
		get { return data["item2_id"]; }
		set { data["item2_id"] = value; }
	}
	
	public string ItemID3 {
		get { return data["item3_id"]; }
		set { data["item3_id"] = value; }
	}
	
	public string ItemID4{
		get { return data["item4_id"]; }
		set { data["item4_id"] = value; }
	}
	
	public string ItemID5{
		get { return data["item5_id"]; }
		set { data["item5_id"] = value; }
	}
	
	/// <summary>
	/// ItemNum1 to ItemNum5 give the count for the matching ItemID slot, still as unparsed strings.
	/// </summary>
	public string ItemNum1{
		get { return data["item1_num"]; }
		set { data["item1_num"] = value; }
	}
	
	public string ItemNum2{
		get { return data["item2_num"]; }
		set { data["item2_num"] = value; }
	}
	
	public string ItemNum3 {
		get { return data["item3_num"]; }
		set { data["item3_num"] = value; }
	}
	
	public string ItemNum4 {
		get { return data["item4_num"]; }
		set { data["item4_num"] = value; }
	}
	
	public string ItemNum5 {
		get { return data["item5_num"]; }
		set { data["item5_num"] = value; }
	}
	
	/// <summary>
	/// ItemPoint1 to ItemPoint5 read item1_point to item5_point, completing the id, count and point
	/// triple for each slot.
	/// </summary>
	public string ItemPoint1 {
		get { return data["item1_point"]; }
		set { data["item1_point"] = value; }
	}
	
	public string ItemPoint2 {
		get { return data["item2_point"]; }
		set { data["item2_point"] = value; }
	}
	
	public string ItemPoint3 {
		get { return data["item3_point"]; }
		set { data["item3_point"] = value; }
	}
	
	public string ItemPoint4 {
		get { return data["item4_point"]; }
		set { data["item4_point"] = value; }
	}
	
	public string ItemPoint5 {
		get { return data["item5_point"]; }
		set { data["item5_point"] = value; }
	}
	
}

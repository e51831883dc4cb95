/*
 * Pairs a quest id with its board text in one row, both kept as raw strings in the row dictionary.
 */
using UnityEngine;

public class MasterEventQuestBoardText : MasterData {
	
	public MasterEventQuestBoardText () : base(){
	}
	
	public string QuestID {
		get { return data["quest_id"]; }		
		set { data["quest_id"] = value; }
	}
	
	public string Board{
		get { return data["board"]; }
		set { data["board"] = value; }
	}

}

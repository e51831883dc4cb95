/*
 * Typed accessors for one quest's board text row, read from and written to the inherited data
 * table.
 */
using UnityEngine;

public class MasterKeyQuestBoardText : MasterData {

	public MasterKeyQuestBoardText() {

	}

	public string QuestId
	{
		get { return this.data["quest_id"]; }
		set { this.data["quest_id"] = value; }
	}

	public string Board
	{
		get { return this.data["board"]; }
		set { this.data["board"] = value; }
	}

}

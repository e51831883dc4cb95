/*
 * Tracks one random quest slot through a cycle. Assigning QuestId sets NORMAL, RemoveQuest moves
 * the slot to COOL_TIME and stamps the current time, and CoolTimeEnd returns it to NONE. EndQuest
 * clears the slot outright.
 */
using Pathfinding.Serialization.JsonFx;

[JsonOptIn]
public class RandomQuestStatus
{
	#region フィールド

	[JsonMember] private string questId;                   // クエストの依頼ID
	[JsonMember] private CommonConst.QuestStatus questStatus;           // クエスト状態
	[JsonMember] private int waitStartTime;                // 待機開始時刻

	#endregion

	public RandomQuestStatus()
	{
		this.questId = null;
		this.questStatus = CommonConst.QuestStatus.NONE;
		this.waitStartTime = 0;
	}

	public CommonConst.QuestStatus QuestStatus
	{
		get {
			return questStatus;
		}
	}

	public string QuestId
	{
		get {
			return questId;
		}
		// Any assignment, including null, sets the status to NORMAL.
		set {
			questId = value;
			questStatus = CommonConst.QuestStatus.NORMAL;
		}
	}

	public void CoolTimeEnd()
	{
		// Leaves WaitStartTime at the old stamp; only EndQuest zeroes it.
		questStatus = CommonConst.QuestStatus.NONE;
	}


	public void EndQuest()
	{
		this.questId = null;
		this.questStatus = CommonConst.QuestStatus.NONE;
		this.waitStartTime = 0;
	}
	
	//報酬受取済
	public void RemoveQuest(){
		this.questStatus = CommonConst.QuestStatus.COOL_TIME;
		this.waitStartTime = CommonFunc.GetNowTime();
		this.questId = null;
	}

	public int WaitStartTime
	{
		get {
			return waitStartTime;
		}
	}
}

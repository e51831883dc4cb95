/*
 * Describes the quest event list response. The envelope wraps a data object holding a next request
 * time and an array of events, and each event has schedule strings, a last quest id and type/value
 * parameter pairs. Every scalar field is a string, including numbers, booleans and date-times, so
 * consumers parse them themselves.
 */
using UnityEngine;

/// コネクト用ソース

/*
[get]http://localhost/Pandora/quest/list?server_id=&client_id=&hash=&session_id=
*/
[System.Serializable]
public class ResponseNetworkQuestEventsParam{
	
	/// <summary>
	/// Names the kind of parameter; the sample shows keys such as yen, place, all and chapter, each
	/// with its own value format.
	/// </summary>
	public	string	type;
	/// <summary>
	/// Held as text: booleans appear as "true" or "false" and numbers as digit strings, e.g. a yen
	/// value of "500", so readers convert according to type.
	/// </summary>
	public	string	value;
	
}

[System.Serializable]
public class ResponseNetworkQuestEvents{
	
	/*
	[{"id":"1","type":"1","event_id":"1","comment":"\u60c5\u5831\u30a4\u30d9\u30f3\u30c8\u4f53\u9a13\uff01","start_date_time"
	:"2014-09-01 00:00:00","end_date_time":"2014-09-08 00:00:00","last_quest_id":"100","admin_user_id":"2","deleted":"0","created_at":"2014-09-23 19:07:33","updated_at":"2014-09-23 19:20:55","event_params":[]},
	
	{"id":"5","type":"1","event_id":"3","comment":"\u3084",
	"start_date_time":"2014-09-17 00:00:00","end_date_time":"2014-09-24 00:00:00",
	"last_quest_id":"100",
	"admin_user_id":"2","deleted":"0","created_at":"2014-09-25 18:44:26","updated_at":"2014-09-25 18:44:26",
	"event_params":[{"type":"trailer","value":"1"},{"type":"all","value":"false"},{"type":"place_all","value":"false"},{"type":"create_user","value":"false"},{"type":"substract_lifemax","value":"true"},{"type":"yen","value":"500"},{"type":"place","value":"rabbit_001"},{"type":"chapter","value":"0"},{"type":"main","value":"1"},{"type":"sub","value":"5"}]},
	
	{"id":"6","type":"1","event_id":"4","comment":"\u632f\u308a\u5206\u5f0f\uff01\uff21\uff21",
	"start_date_time":"2014-09-25 13:00:00","end_date_time":"2014-09-26 00:00:00",
	"last_quest_id":"100",
	"admin_user_id":"2","deleted":"0","created_at":"2014-09-25 18:47:30","updated_at":"2014-09-25 18:47:30",
	"event_params":[{"type":"all","value":"true"},{"type":"place_all","value":"true"},{"type":"create_user","value":"true"},{"type":"substract_lifemax","value":"false"}]},
	
	{"id":"7","type":"1","event_id":"5","comment":"\u631811\u306f\u7d4c\u9a13\uff21\u30dc\u30fc\u30ca\u30b91",
	"start_date_time":"2014-09-25 13:30:00","end_date_time":"2014-09-26 00:00:00","last_quest_id":"100","admin_user_id":"2","deleted":"0","created_at":"2014-09-25 19:20:07","updated_at":"2014-09-25 19:20:07","event_params":[{"type":"all","value":"false"},{"type":"place_all","value":"true"},{"type":"create_user","value":"false"},{"type":"substract_lifemax","value":"false"},{"type":"yen","value":"132501"},{"type":"place","value":"rabbit_001"}]},
	
	{"id":"8","type":"1","event_id":"17","comment":"\u60c5\u5831\uff11",
	"start_date_time":"2014-10-01 21:00:00","end_date_time":"2014-10-08 00:00:00",
	"last_quest_id":"100","admin_user_id":"2","deleted":"0","created_at":"2014-10-07 16:32:22","updated_at":"2014-10-07 16:32:22",
	"event_params":[{"type":"all","value":"true"},{"type":"place_all","value":"true"},{"type":"create_user","value":"false"},{"type":"substract_lifemax","value":"false"}]},
	
	{"id":"454","type":"1","event_id":"13","comment":"\u30b0\u30eb\u30b0\u30eb\u5019\u88731",
	"start_date_time":"2014-11-04 17:40:00","end_date_time":"2014-11-04 17:50:00","last_quest_id":"","admin_user_id":"","deleted":"0","created_at":"2014-10-22 19:55:55","updated_at":"2014-10-22 19:55:55","event_params":[{"type":"yen","value":"1"}]},
	
	{"id":"455","type":"1","event_id":"20",
	"comment":"\u60c5\u5831\uff11-1","start_date_time":"2014-10-24 00:00:00","end_date_time":"2014-10-24 23:59:00",
	"last_quest_id":"",
	"admin_user_id":"","deleted":"0","created_at":"2014-10-24 16:24:36","updated_at":"2014-10-24 16:24:36",
	"event_params":[{"type":"all","value":"true"},{"type":"place_all","value":"true"},{"type":"create_user","value":"false"},{"type":"substract_lifemax","value":"false"}]},
	
	{"id":"456","type":"1","event_id":"21","comment":"\u60c5\u5831\uff11-2",
	"start_date_time":"2014-10-24 00:00:00","end_date_time":"2014-10-24 23:59:00",
	"last_quest_id":"","admin_user_id":"","deleted":"0","created_at":"2014-10-24 16:43:17","updated_at":"2014-10-24 16:43:17",
	"event_params":[{"type":"yen","value":"10000"}]}],"next_request_time":"1414600848"}
	*/
	private	string	id;
	public	string	type;
	public	string	event_id;
	public	string	comment;
	/// <summary>
	/// Start and end keep the yyyy-MM-dd HH:mm:ss layout seen in the sample and are left unparsed
	/// here.
	/// </summary>
	public	string	start_date_time;
	public	string	end_date_time;
	/// <summary>
	/// Can be an empty string, as later sample entries show, so callers cannot assume it parses.
	/// </summary>
	public	string	last_quest_id;

	/// <summary>
	/// These fields are private, like id, so no other class can read them.
	/// </summary>
	private	string	admin_user_id;
	private	string	deleted;
	private	string	created_at;
	private	string	updated_at;
	
	/// <summary>
	/// Can be an empty array, as the first sample event shows.
	/// </summary>
	public ResponseNetworkQuestEventsParam[] event_params;
	
}


[System.Serializable]
public class NetworkQuestData{
	
	/// <summary>
	/// Kept as the raw string from the payload; the sample holds a ten-digit number.
	/// </summary>
	public	string	next_request_time;
	public	ResponseNetworkQuestEvents[]	events;
	
}


[System.Serializable]
public	class	ResponseObjectNetworkQuestList : ResponseObject{
	/// <summary>
	/// Holds the events next to the inherited status fields.
	/// </summary>
	public	NetworkQuestData	data;
}

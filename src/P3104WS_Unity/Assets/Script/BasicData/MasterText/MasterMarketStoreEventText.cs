/*
 * Typed accessors for one market store event row: its ID, event text and detail text, each under a
 * fixed key.
 */
using UnityEngine;

public class MasterMarketStoreEventText : MasterData
{
	
	public MasterMarketStoreEventText()
	{
	}

	public string Id
	{
		get { return this.data["id"]; }
		set { this.data["id"] = value; }
	}

	public string EventText
	{
		get { return data["event_text"]; }
		set { data["event_text"] = value; }
	}

	public string DetailText
	{
		get { return data["detail_text"]; }
		set { data["detail_text"] = value; }
	}
}

/*
 * Holds one friend's public details. Level, island name and the two ids are fixed by a constructor
 * and are read-only afterwards; the two-argument constructor leaves ClientId and ServerId null.
 * The icon URL, the other id, like count, favorite flag and progress can be set after construction
 * and start as null, 0 or false.
 */
using UnityEngine;


public class FriendData
{
	public FriendData (int playerLv, string islandName)
	{
		this.playerLv = playerLv;
		this.islandName = islandName;
	}
	
	/// <summary>
	/// Use this overload when both ids are known; they cannot be set later.
	/// </summary>
	public FriendData (int playerLv, string islandName, string cid, string sid)
	{
		this.playerLv = playerLv;
		this.islandName = islandName;
		this.client_id = cid;
		this.server_id = sid;
	}
	
	
	private int playerLv;
	
	public int PlayerLv {
		get {
			return this.playerLv;
		}
	}

	private string islandName;
	
	public string IslandName {
		get {
			return this.islandName;
		}
	}

	private string client_id;
	
	public string ClientId {
		get {
			return this.client_id;
		}
	}

	private string server_id;
	
	public string ServerId {
		get {
			return this.server_id;
		}
	}
	
	private string facebook_icon;
	
	public string FacebookIconUrl {
		get {
			return this.facebook_icon;
		}
		set {
			this.facebook_icon = value;
		}
	}
	
	private string facebook_id;
	
	public string FacebookId {
		get 
		{
			return this.facebook_id;
		}
		
		set 
		{
			this.facebook_id = value;
		}
	}
	
	private int like_count;
	
	public int LikeCount {
		get {
			return this.like_count;
		}
		
		set {
			this.like_count = value;
		}
	}
	
	private bool _favorite;
	
	public bool Favorite {
		get {
			return this._favorite;
		}
		set {
			this._favorite = value;
		}
	}
	
	private int mysteryProgress;
	
	public int MysteryProgress {
		get {
			return this.mysteryProgress;
		}
		set {
			this.mysteryProgress = value;
		}
	}
}

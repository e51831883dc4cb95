/// <summary>
/// Holds identifiers for one tree: client, server, stage and area IDs, plus an optional helper ID
/// and helper Facebook icon. ClientId and ServerId can only be set through the six-argument
/// SetData.
/// </summary>
public class TreeStatus{
	string client_id;
	string server_id;
	string stage_id;
	string area_id;
	string helper_id;
	string helper_facebook_icon;

	public TreeStatus(){
	}

	public void SetData(string client_id,string server_id,string stage_id,string area_id,string helper_id="",string helper_facebook_icon=""){
		this.client_id = client_id;
		this.server_id = server_id;
		this.stage_id = stage_id;
		this.area_id = area_id;
		this.helper_id = helper_id;
		this.helper_facebook_icon = helper_facebook_icon;
	}
	/// <summary>
	/// Leaves the client and server IDs unchanged. Like the longer overload, it overwrites the
	/// helper fields with empty strings when they are omitted.
	/// </summary>
	public void SetData(string stage_id,string area_id,string helper_id="",string helper_facebook_icon=""){
		this.stage_id = stage_id;
		this.area_id = area_id;
		this.helper_id = helper_id;
		this.helper_facebook_icon = helper_facebook_icon;
	}

	public string ClientId{
		get{
			return this.client_id;
		}
	}
	public string ServerId{
		get{
			return this.server_id;
		}
	}
	public string StageId{
		get{
			return this.stage_id;
		}
		set{
			this.stage_id = value;
		}
	}
	public string AreaId{
		get{
			return this.area_id;
		}
		set{
			this.area_id = value;
		}
	}
	public string HelperId{
		get{
			return this.helper_id;
		}
		set{
			this.helper_id = value;
		}
	}
	public string HelperFacebookIcon{
		get{
			return this.helper_facebook_icon;
		}
		set{
			this.helper_facebook_icon = value;
		}
	}
}

/*
 * Lists condition columns keyed by bundle id: mystery progress, level, a character id, a resident
 * quest and a resident friend level. All values are raw strings, and a missing column throws
 * KeyNotFoundException.
 */
using UnityEngine;

public class MasterFunctionReleaseBundleCondition : MasterData 
{
	public MasterFunctionReleaseBundleCondition () : base(){
	}
	
	
	public string BundleId{
		get {return data["bundle_id"];}
		set {data["bundle_id"]=value;}
	}
	
	public string MysteryProgress{
		get {return data["mystery_progress"];}
		set {data["mystery_progress"]=value;}
	}

	public string Level{
		get {return data["level"];}
		set {data["level"]=value;}
	}

	public string CharId{
		get{return data ["char_id"];}
		set{data["char_id"] = value;}
	}

	public string ResidentQuest{
		get {return data["resident_quest"];}
		set {data["resident_quest"] = value;}
	}

	public string ResidentFriendLv{
		get {return data["resident_friend_lv"];}
		set {data["resident_friend_lv"] = value;}
	}
}

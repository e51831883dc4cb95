/*
 * Holds one function release row: a release id, its type, and the bundle and event ids it carries,
 * all as raw strings.
 */
using UnityEngine;

public class MasterFunctionRelease : MasterData 
{
	public MasterFunctionRelease () : base(){
	}
	
	public string releaseId{
		get {return data["release_id"];}
		set {data["release_id"]= value;}
	}
	
	public string ReleaseType{
		get {return data["release_type"];}
		set {data["release_type"]=value;}
	}
	
	public string bundleId{
		get {return data["bundle_id"];}
		set {data["bundle_id"]=value;}
	}
	
	public string EventId{
		get {return data["event_id"];}
		set {data["event_id"]=value;}
	}
}

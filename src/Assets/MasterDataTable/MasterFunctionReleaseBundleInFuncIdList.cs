/*
 * Maps a bundle id to a colon-separated list of function release ids, available either as the raw
 * string or split into a list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class MasterFunctionReleaseBundleInFuncIdList : MasterData
{
	public MasterFunctionReleaseBundleInFuncIdList () : base()
	{
	}

	public string BundleId
	{
		get {return data["bundle_id"];}
		set {data["bundle_id"]=value;}
	}

	public string FunctionReleaseIdList
	{
		get {return data["function_release_id_list"];}
		set {data["function_release_id_list"]=value;}
	}
	
	/// <summary>
	/// Returns a new list on each call, so changing it leaves the row untouched. For example,
	/// 3:7:12 gives three entries, and an empty cell gives one empty string.
	/// </summary>
	public List<string> FunctionReleaseIdListData{
		get {
			List<string> result = new List<string>();
			result.AddRange (data ["function_release_id_list"].Split (':'));
			return result;
		}
	}



}

/*
 * Wraps the cut-down calls. The request, shown and self calls first save the player's data and
 * reach the server only if that save succeeds; a failed save logs an error and reports false
 * without sending. The list calls share one helper that passes null for the player's own island or
 * a FriendData for a friend's. Execution goes straight to NetworkManager with no prior save.
 * Results always arrive through the caller's callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class NetworkIslandDataCenter {

	public static void RequestCutDownRequest(TreeStatus t, Action<bool> _onFinish)
	{
		PlayerDataCenter.SavePlayerData (3,(bool bp)=>{
			
			if (bp) {
				
				NetworkManager.RequestCutDownRequest(
					t,
					(bool b) => {
						
						_onFinish(b);
					}
				);
				
			} else {
				
				Debug.LogError("RequestCutDownRequest SavePlayerData Failed.");
				
				_onFinish(false);
				
			}

		});
		
		
	}

	public static void RequestCutDownShown(TreeStatus t, Action<bool> _onFinish)
	{
		PlayerDataCenter.SavePlayerData (3,(bool bp)=>{
			
			if (bp) {
				
				NetworkManager.RequestCutDownShown(
					t,
					(bool b) => {

						_onFinish(b);
					}
					);
				
			} else {
				
				Debug.LogError("RequestCutDownShown SavePlayerData Failed.");
				
				_onFinish(false);
				
			}

		});

	}
	
	public static void RequestCutDownSelf(TreeStatus t, Action<bool> _onFinish)
	{
		PlayerDataCenter.SavePlayerData (3,(bool bp)=>{
			
			if (bp) {
				
				NetworkManager.RequestCutDownSelf(
					t,
					(bool b) => {
						
						_onFinish(b);
					}
					);
				
			} else {
				
				Debug.LogError("RequestCutDownSelf SavePlayerData Failed.");
				
				_onFinish(false);
				
			}

		});
		
	}
	
	public static void RequestIslandCutDownListMine(Action<bool, List<TreeStatus> > _onFinish)
	{
		RequestIslandCutDownListDetail (null, _onFinish);
		
	}
	
	public static void RequestIslandCutDownListFriend(FriendData f, Action<bool, List<TreeStatus> > _onFinish)
	{
		RequestIslandCutDownListDetail (f, _onFinish);
		
	}
	
	private static void RequestIslandCutDownListDetail(FriendData f, Action<bool, List<TreeStatus> > _onFinish)
	{
		NetworkManager.RequestCutDownList (
			f,
			(bool b,List<TreeStatus> l) => {
				
				// The list is forwarded even on failure, so callers must check the flag before
				// using it.
				if (b) {

				} else {
					Debug.LogError("LoadTreeStatus Failed.");
				}
				
				_onFinish (b, l);
			}
			);
		
	}
	
	public static void RequestCutDownExecute(FriendData f, TreeStatus t, Action<bool> _onFinish)
	{
		NetworkManager.RequestCutDownExecute (f, t, _onFinish);
	}

}

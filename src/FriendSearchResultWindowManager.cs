/*
 * Shows one friend found by code: island name, level, a favorite marker and an icon loaded from a
 * URL when one is given. Its buttons either visit that friend's island through a scene change or
 * add the friend as a favorite.
 */
using System;
using UnityEngine;

public class FriendSearchResultWindowManager : WindowBase
{
	public UILabel islandNameLabel;

	public UITexture icon;

	public UILabel lvLabel;

	public GameObject favoriteIcon;

	private FriendData friendData;

	public void SetData(FriendData data)
	{
		this.friendData = data;
		this.islandNameLabel.text = this.friendData.IslandName;
		this.lvLabel.text = this.friendData.PlayerLv.ToString();
		if (this.friendData.LikeCount == 1)
		{
			// The marker is only ever switched on here; otherwise it keeps its prefab state.
			this.favoriteIcon.SetActive(true);
		}
		if (!string.IsNullOrEmpty(this.friendData.FacebookIconUrl))
		{
			FriendDataCenter.GetFacebookIcon(this.friendData.FacebookIconUrl, new Action<bool, Texture2D>(this.AttachIcon));
		}
	}

	public void AttachIcon(bool flg, Texture2D tex)
	{
		if (flg)
		{
			// On a failed load the previous texture stays.
			this.icon.mainTexture = tex;
		}
	}

	public void GoIslandClick()
	{
		if (!CommonFunc.TouchEventCheck("6010300002", true, true, true))
		{
			return;
		}
		CommonFunc.islandKind = CommonConst.IslandKind.FRIEND_ISLAND;
		// These static fields carry the friend into the AreaHome scene.
		CommonFunc.visitFriendData = this.friendData;
		CommonFunc.SceneChange("AreaHome");
	}

	public void FavoriteClick()
	{
		// An existing favorite is ignored; a failed add is only logged.
		if (this.friendData.Favorite)
		{
			return;
		}
		FriendDataCenter.AddFriend(this.friendData, delegate(bool b)
		{
			if (!b)
			{
				Debug.LogError("Friend Add Error");
			}
		});
	}

	protected override void DoUpdate()
	{
	}
}

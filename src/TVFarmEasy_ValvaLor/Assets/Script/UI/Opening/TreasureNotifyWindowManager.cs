using UnityEngine;

/// <summary>
/// Offers opening a treasure for a number of orbs set by SetData; closing instead resets the
/// current island's treasure data, removes the treasure and saves the player data.
/// </summary>
public class TreasureNotifyWindowManager : WindowBase {
	public UISprite btnSprite;
	public UILabel orbCountLabel;
	public GameObject btnOrb;

	private GameObject treasureObject;
	private int orbCount;

	public void SetData(GameObject treasureObject, int orbCount) {
		this.treasureObject = treasureObject;
		this.orbCount = orbCount;
		orbCountLabel.text = orbCount.ToString();
	}

	public void UseOrbClick() {
		// The button's collider is switched off first so repeated taps do nothing; the early
		// return below leaves it off.
		btnOrb.GetComponent<BoxCollider>().enabled = false;
		if (orbCount > 0) {
			int itemCount = PlayerDataCenter.PlayerItemData.GetStorageItemCount();
			if (itemCount >= 9999) {
				Debug.LogWarning("倉庫の保持数限界");
				return;
			}
		}
		// With enough orbs the cost is spent, the UI refreshed, and the treasure opened and
		// destroyed; otherwise the orb purchase window opens and this window is destroyed.
		if (PlayerDataCenter.PlayerData.Orb >= orbCount) {
			SoundManager.Instance.PlaySe(SoundManager.SeName.Ok,1,1);
			PlayerDataCenter.PlayerData.UseOrb(orbCount);
			CommonFunc.UpdateUI();
			CommonFunc.OpenTreasure();
			Destroy(treasureObject);
			Destroy(gameObject);
		} else {
			CommonFunc.CreateBuyWindow(CommonConst.BuyKind.ORB);
			Destroy(gameObject);
		}
	}
	
	public override void CloseWindow() {
		if (CommonFunc.islandKind == CommonConst.IslandKind.MY_ISLAND) {
			PlayerDataCenter.TreasureData.ResetMyIslandTreasure();
		} else {
			PlayerDataCenter.TreasureData.ResetFriendIslandTreasure();
		}
		treasureObject.GetComponent<TreasureController>().RemoveTreasure();
		PlayerDataCenter.SavePlayerData(PlayerDataCenter.SaveType.UPDATE, (b) => {
			Debug.Log("RequestUserSave : " + (b ? "Success" : "Failed"));
		});
		base.CloseWindow();
	}

	protected override void DoUpdate () {
	}
}

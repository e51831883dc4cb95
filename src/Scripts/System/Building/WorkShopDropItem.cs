/*
 * Represents one pending item dropped by a workshop. SetData must run first to store the workshop
 * and item ids and set the icon. A tap adds the master-data quantity to storage. On success it may
 * grant one rare item, removes the entry from the workshop's drop list, spawns exp and item
 * effects, and destroys itself.
 */
using UnityEngine;

public class WorkShopDropItem : MonoBehaviour
{
	private string workShopId;
	private string itemId;
	public void SetData( string workShopId, string itemId )
	{
		this.workShopId = workShopId;
		this.itemId = itemId;
		CommonFunc.SetItemTexture( this.transform.FindChild("Icon").GetComponent<UISprite>(), itemId );
	}

	public void OnClickEvent()
	{
		//ストレージを確保できるかチェック
		if( CommonFunc.AddItem(itemId, int.Parse( MasterDataCenter.getMasterItem[itemId].Num ) ) ){
			SoundManager.Instance.PlaySe(SoundManager.SeName.GetItem, 1, 1);
			//デイリー素材チェック
			string rareItemId = CommonFunc.RareDropCheck( itemId );
			if( rareItemId != null ){
				CommonFunc.AddItem( rareItemId, 1, false );
				CommonFunc.CreateEffectItem(this.gameObject, rareItemId, 1 );
			}

			PlayerDataCenter.GetWorkShopData( workShopId ).RemoveDropItem( itemId );
			CommonFunc.CreateExpStar( this.gameObject, int.Parse( MasterDataCenter.getMasterItem[itemId].Exp ), true );
			CommonFunc.CreateEffectItem(this.gameObject, itemId, int.Parse( MasterDataCenter.getMasterItem[itemId].Num ), false );
			DestroyObject( this.gameObject );
		}else{
			//ストレージ溢れ警告表示
			if( CommonFunc.UIWindow == null ){
				CommonFunc.CreateStorageFullWindow();
			}
		}
	}
}

/*
 * Controls one farm plot in the home area, addressed by the areaNo and partitionNo given to
 * SetPosition. Dragging the item named "2000000011" over a completed crop harvests it, and
 * dragging a seed over an empty plot plants it. CropSeed records the crop and its start time in
 * the "AreaHome" stage data, and SetCrop instantiates the crop prefab and keeps its CropManager.
 * Harvesting clears that record and nulls cropObj and cropManager, which is how the rest of the
 * class tells an empty plot. Clicks open a seed balloon or a growth gauge, and a long tap hands
 * the plot to MoveObject and TouchEventManager.MoveCrop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FieldRidgeManager : MonoBehaviour
{

	[SerializeField]
	private GameObject frame;

	/// <summary>
	/// cropObj and cropManager are non-null only while a crop is planted here. Every branch below
	/// uses null to mean an empty plot.
	/// </summary>
	private GameObject cropObj;
	private CropManager cropManager;
	private string areaNo;
	private int partitionNo;
	
	/// <summary>
	/// longTapFlg is set when a move starts and cleared only in MoveEnd. While it is set, clicks
	/// are ignored and a second move cannot start.
	/// </summary>
	private bool longTapFlg;
	private bool moveFlg;
	
	void Start()
	{
	}

	
	public string AreaNo {
		get { return areaNo; }
	}
	
	public int PartitionNo {
		get { return partitionNo; }
	}

	public CropManager CropManager {
		get { return cropManager; }
	}
	
	///
	/// 畑エフェクト生成
	///
	private IEnumerator CreateEffectItem(string cropId, int cropCount,bool rareFlg = false)
	{
		
		CommonFunc.CreateEffectItem(gameObject, cropId, cropCount ,rareFlg);
		yield return null;
	}

	///
	/// 畑にホバー時に処理
	///
	private void DragItemHover(GameObject hoverItem)
	{
		
		//ドラッグされたアイテムがそこだったら対象の作物を収穫する。
		if ( hoverItem.name == "2000000011" && cropManager != null )
		{
			
			if(CommonFunc.getUIController().menuOpenFlg || CommonFunc.getUIController().shopMenuOpenFlg) { //メニュー・ショップが生成されていたらしない
				return;
			}
			if (CommonFunc.TouchEventCheck("6010200018", true, true, false) == false)
				return;
			
			//カリンさんチュートリアル中はタッチ禁止
			if (CommonFunc.TutorialNo == "3015100012")
				return;
			
			//チュートリアル中は収穫できない
			if (CommonFunc.TutorialNo == "3015100011") 
				return;

			// Only fully grown crops are harvested. If AddItem fails, a storage-full window opens
			// unless another UI window is already showing.
			if (cropManager.CropGrowStatus == CommonConst.CropGrowStatus.COMPLETE)
			{
				
				// The harvested quantity is the master item's Num string parsed as an int.
				if (CommonFunc.AddItem(cropManager.CropId, int.Parse(MasterDataCenter.getMasterItem[cropManager.CropId].Num), true))
				{
					if(transform.FindChild("EffectRipple") != null)
					{
						Destroy(transform.FindChild("EffectRipple").gameObject);
					}
					SoundManager.Instance.PlaySe(SoundManager.SeName.Harvest);
					cropManager.SickleHover();
					string addItemNo = cropManager.CropId;
					
					//レアドロップの確認をする
					string dropItem = CommonFunc.RareDropCheck(addItemNo);
					if(dropItem != null)
					{
						CommonFunc.AddItem(dropItem,1);
						StartCoroutine(CreateEffectItem(dropItem, 1 ,true));
					}
					
					//経験値生成
					CommonFunc.CreateExpStar(gameObject, int.Parse(MasterDataCenter.getMasterItem[addItemNo].Exp), true);
					StartCoroutine(CreateEffectItem(addItemNo, int.Parse(MasterDataCenter.getMasterItem[cropManager.CropId].Num)));

					// Clearing CropId to empty makes SetCrop skip this plot on the next load.
					PlayerDataCenter.StageData("AreaHome").GetAreaData(areaNo.ToString()).GetGround(partitionNo).CropId = string.Empty;

					cropObj = null;
					cropManager = null;
					TouchEventManager.MouseUpCheckSkipFlg = true;

				} else if(CommonFunc.UIWindow == null){
					CommonFunc.CreateStorageFullWindow(false);
				}
			}

		//ドラッグされたアイテムが作物かつ中身がなかったら栽培する
		} else if (hoverItem.name == "Seed" && cropManager == null) {


			//重複しているタッチはスルー
			if(CommonFunc.actionObject == null || CommonFunc.actionObject == gameObject) 
			{
				CommonFunc.actionObject = null;
				string cropId = hoverItem.GetComponent<SelectItem>().ItemId;

				//在庫が0以上だったら栽培
				if(PlayerDataCenter.PlayerItemData.GetItemCount(cropId) >= 1)
				{
					CropSeed(cropId);

					//チュートリアル用にイベントを呼ぶ
					if(CommonFunc.TutorialNo != null &&  CommonFunc.TutorialNo == "3015100011")
					{
						if(transform.FindChild("EffectRipple") != null)
						{
							Destroy(transform.FindChild("EffectRipple").gameObject);
						}
						CommonFunc.AddTutorialAction(1);
					}

				//在庫が0だったら
				} else if(CommonFunc.UIWindow == null){
					//それが全てのタマネギ農地にかぶってないか確認
					bool flg = false;
					Dictionary<string, AreaData> areaList = PlayerDataCenter.StageData("AreaHome").GetAreaDataList();
					foreach (string areaNo in areaList.Keys) {
						AreaData data = areaList[areaNo];
						Ground ground = null;
						for (int i = 0; i < 3; i++) {
							ground = data.GetGround(i);
							if(ground.CropId == cropId)
							{
								flg = true;
								break;
							}
						}
					}


					//重複していなかったら
					if(!flg)
					{
						// Granting one seed before CropSeed removes one leaves the stock
						// unchanged, and the plant sound is suppressed.
						CommonFunc.AddItem(cropId,1);
						CommonFunc.StartEvent("3070100001");
						CropSeed(cropId,false);
					}
					//重複していたら
					else
					{
						string str = LocalizeManager.LoadText("FARMINGTEXT_1_FarmingErrorTitle");
						string text = LocalizeManager.LoadText("FARMINGTEXT_2_FarmingErrorText");
						string buttonText = LocalizeManager.LoadText("FARMINGTEXT_3_FarmingUseOrbButton");
						// The notify window gets this plot and cropId through
						// SetGroundActionCallBack, and CallBackNotify plants with sound.
						var obj =  CommonFunc.CreateNotifyWindow(str,text,buttonText,new List<string>(){cropId},new List<int>(){1},CommonConst.BuyKind.ITEM, 0f, CommonConst.NotifyKind.MATERIAL);			
						obj.GetComponent<CommonNotifyWindowManager>().SetGroundActionCallBack(this.gameObject, cropId);
					}
					
				}
			}
		}
	}

	///
	/// はてなから作物を栽培するにコールバックを飛ばす
	///
	public void CallBackNotify(string itemId)
	{
		CropSeed(itemId);
	}

	///
	/// 作物を栽培する
	///
	public void CropSeed(string cropId,bool isSound = true)
	{
		if (isSound) {
			SoundManager.Instance.PlaySe(SoundManager.SeName.Plant);
		}

		// The seed is removed first. When its count reaches 0, the dragged item is cleared so it
		// cannot be dropped again.
		PlayerDataCenter.PlayerItemData.RemoveItem(cropId, 1);
		
		if(PlayerDataCenter.PlayerItemData.GetItemList[cropId] <= 0) 
		{
			CommonFunc.SetDragItem(null);
		}
		
		int nowTime = CommonFunc.GetNowTime();
		PlayerDataCenter.StageData("AreaHome").GetAreaData(areaNo).GetGround(partitionNo).CropId = cropId;
		PlayerDataCenter.StageData("AreaHome").GetAreaData(areaNo).GetGround(partitionNo).GrowStartTime = nowTime;
		
		SetCrop(cropId, nowTime);
		// The end time is the current time plus the master item's Time. For example, 1000 + "600"
		// gives 1600, which is passed to CropUpdatePushTime.
		int growEndTime = nowTime + int.Parse(MasterDataCenter.getMasterItem[cropId].Time);
		PlayerDataCenter.CropUpdatePushTime(growEndTime);
		CommonFunc.AddAchieve(CommonConst.AchieveAction.PLANT,1);

		CommonFunc.UpdateQuest(); //クエスト進捗確認

	}
	
	///
	/// 管理するグローバル変数を更新
	///
	public void SetPosition(string areaNo, int partitionNo)
	{
		this.areaNo = areaNo;
		this.partitionNo = partitionNo;
		
		//作物は手前から収穫していくので、Zを引く
		transform.SetLocalPositionZ( -(3800) + (-100*(partitionNo)));
	}
	
	// ロングタップした時
	private void OnLongTapEvent()
	{
		//前衛基地があるとき
		if (PlayerDataCenter.PlayerData.MysteryProgress <= 6) return;
		//ショートストーリーでは建物を動かせない
		if (CommonFunc.islandKind != CommonFunc.IslandKind.FIELD) {
			return;
		} 

		// The flag stops repeated long-tap events during one hold from starting a second move.
		if (longTapFlg == false) {
			SoundManager.Instance.PlaySe(SoundManager.SeName.MoveBuilding);
			longTapFlg = true;
			TouchEventManager.MouseUpCheckSkipFlg = true;
			TouchEventManager.DragFlg = true;
			
			MoveObject moveObj = CommonFunc.SetMoveObjectUI(gameObject);
			moveObj.GetComponent<MoveObject>().SetData(false, CommonConst.ShopKind.CROP, CommonConst.MoveType.GROUND, "FieldRidge",1);
			//建物情報をセット
			moveObj.GetComponent<MoveObject>().SetBuildData(true, areaNo, partitionNo);
			
			name = "MoveCrop";
			StartCoroutine(CommonFunc.GetSceneRootTran().GetComponent<TouchEventManager>().MoveCrop());
		}
	}
	
	// ロングタップした終了処理
	private void OnLongTapEventEnd()
	{
	}
	
	// ロングタップした時移動しているとき(直接スワイプも)
	private void OnLogTapMove() {
		if (moveFlg) {
			return;
		}
	}
	
	// 必ず呼ばれる
	private void MoveEnd() {
		// Resetting here re-enables clicks and further long taps after a move.
		longTapFlg = false;
	}
	
	// つかみ時
	private void OnDownEvent()
	{
		if (longTapFlg) {
		}
	}
	
	private void OnClickEvent()
	{
		if (CommonFunc.TouchEventCheck("6010200018", true, true, true) == false )return;
		
		//作物の移動中は無効
		if(longTapFlg == false) {
			// Grown crops are harvested by drag, so a click on one does nothing.
			if(cropManager != null && cropManager.CropGrowStatus == CommonConst.CropGrowStatus.COMPLETE) return;

			if(cropManager == null) {
				//まだはじめていなかったら処理しない
				if(cropManager == null && (CommonFunc.TutorialNo != null && CommonFunc.TutorialNo != "3015100011") ) return;

				//栽培チュートリアルだったら全てのアイコンを消す
				if(cropManager == null  && (CommonFunc.TutorialNo != null && CommonFunc.TutorialNo == "3015100011")) 
				{
					// This local transform hides the component's own transform inside this block.
					Transform transform = CommonFunc.GetSceneRootTran().FindChild("GroundObject");
					foreach(Transform trans in transform)
					{
						if(trans.FindChild("Hand") != null)
						{
							Destroy(trans.FindChild("Hand").gameObject);
						}
					}
				}
				
				SoundManager.Instance.PlaySe(SoundManager.SeName.ActionMenuOpen);
				CommonFunc.ChangeSceneSelectObject(frame,gameObject); //別の場所が選択されていたらフレームを非表示にする
				GameObject balloonObj =  Instantiate(ResourceManager.Load("Prefabs/Common/UI/SelectItemBalloon")) as GameObject;

				balloonObj.GetComponent<SelectItemBalloon>().SetData(gameObject,0, new Vector3(0, 20, -30));
				balloonObj.name = "SelectSeed";
				CommonFunc.actionObject = gameObject;
				
				if(cropManager != null)
				{
					cropManager.Selected();
				}
				
			} else if(cropManager != null){ //作物が生えていたら情報ウインドウ
				
				//作物収穫のチュートリアルだったら進める
				if( (CommonFunc.TutorialNo != null && CommonFunc.TutorialNo != "3015100012" ) ) return;
				
				if(CommonFunc.TutorialNo != null && CommonFunc.TutorialNo == "3015100012") 
				{
					if(transform.FindChild("Hand") != null)
					{
						Destroy(transform.FindChild("Hand").gameObject);

					} else {
						return;
					}
				}
				
				SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);
				CommonFunc.ChangeSceneSelectObject(frame,gameObject); //別の場所が選択されていたらフレームを非表示にする
				var balloon = CommonFunc.CreateWaitTimeGauge(transform, new Vector3(-300f,200f,-30f));
				balloon.SetCropData(this,cropManager.CropId,cropManager.PlantTime,cropManager.GrowTime);
				//モノリス用にオーブの設定
				balloon.UpdateCropOrbLabel();
				
				if(cropManager != null)
				{
					cropManager.Selected();
				}	
				
			}
		}
	}
	
	///
	/// 畑の場所の現在の作物を設定する（ロード時に仕様）
	///
	public void SetCrop(string itemId,int startTime)
	{
		// A null or empty itemId does nothing, so loading an empty plot leaves cropManager null.
		if(itemId != null && itemId != string.Empty ) //中身が違いますEmptyだったら
		{
			
			//作物の絵をPrefabから検索
			string itemPrefab =  MasterDataCenter.getMasterItem[itemId].PrefabName;
			
			// The prefab comes from "Prefabs/Crop/" plus the master PrefabName. It is placed 38
			// units below the plot and given that prefab name.
			cropObj =  Instantiate(ResourceManager.Load("Prefabs/Crop/" + itemPrefab)) as GameObject;
			cropObj.transform.parent = transform;
			cropObj.transform.localScale = Vector3.one;
			
			cropObj.transform.localPosition = new Vector3(0, -38, 0);
			
			cropManager = cropObj.GetComponent<CropManager>();
			cropObj.name = itemPrefab;
			
			cropManager.SetPosition( areaNo, partitionNo, startTime);
		}
	}

	/// <summary>
	/// 選択を解除する
	/// </summary>
	public void UnSelected()
	{
		if(cropManager != null) {	
			cropManager.UnSelected();
		}
	}


}

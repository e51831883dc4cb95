/*
 * Shows which required items, gold or pieces the player lacks, and totals the orbs needed to cover
 * the shortfall. SetData must run before UseOrbClick, because it stores the lists and orbCount
 * that UseOrbClick spends. Paying with orbs deducts orbs, adds the missing items, tells the caller
 * chosen by callBackType, and closes with isCancel false. Closing without paying sends a cancel
 * message for shop purchases. After the fade, OnFadeOutComplete runs either the cancel callbacks
 * or the use-orb callbacks, depending on isCancel. isClick stops a second close or payment once
 * one has begun.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonNotifyWindowManager : WindowBase
{
		/// <summary>
		/// Chooses whom UseOrbClick notifies and what the close methods clean up. It stays NONE
		/// unless a Set…CallBack method runs.
		/// </summary>
		private enum CallbackType
		{
				NONE,
				GROUND_ACTION,
				WORK_SHOP,
				QUEST,
				BUY_ITEM
		}

		public UILabel titleLabel;
		public UILabel detailLabel;
		public UILabel btnLabel;
		public UISprite btnSprite;
		public UILabel orbCountLabel;
		public GameObject btnOrb;
		public UIGrid grid;

		private CommonConst.BuyKind buyKind;
		private List<string> itemIdList;
		private List<int> itemCountList;
		private System.Action cancelCallBack2;
		private System.Action<string> cancelCallBack;
		private string cancelParam;
		private System.Action useOrbCallBack2;
		private System.Action<string> useOrbCallBack;
		private string useOrbParam;
		/// <summary>
		/// True unless UseOrbClick succeeded. It decides which callback set OnFadeOutComplete runs.
		/// </summary>
		private bool isCancel = true;
		private bool isClick;
		private CallbackType callBackType;
		private GameObject callBackObject;
		private string callBackItemId;
		private string workShopId;
		private string createItemId;
		private int orbCount;
		/// <summary>
		/// Set before the close that follows a successful payment, so that close skips the cancel
		/// message and the analytics event.
		/// </summary>
		private bool isUseOrb;

		/// <summary>
		/// Only the first call acts. For shop purchases closed without paying, the owner object
		/// gets CallBackNotifyCancel.
		/// </summary>
		public override void CloseWindow ()
		{
				if (isClick) {
						return;
				}

				isClick = true;
				if (!isUseOrb) {
						if (callBackType == CallbackType.BUY_ITEM) {
								// キャンセルを送信
								callBackObject.SendMessage ("CallBackNotifyCancel", callBackItemId, SendMessageOptions.DontRequireReceiver);
						}
				}
				
				//ワークショップの場合の処理
				if (callBackType == CallbackType.WORK_SHOP) {
						CommonFunc.harvestBalloon = null;
				}

				if (!isUseOrb) {
						// Analytics are sent only when the window closes without orbs being used.
						SingletonMonoBehaviour<AnalysisManager>.Instance.Advertising ("CLOSE_SHORT_MATERIAL");
				}
				base.CloseWindow ();
		}

		/// <summary>
		/// Has no isClick guard, because UseOrbClick calls it after setting isClick.
		/// </summary>
		public override void CloseWindowNoSe ()
		{
				if (!isUseOrb) {
						if (callBackType == CallbackType.BUY_ITEM) {
								// キャンセルを送信
								callBackObject.SendMessage ("CallBackNotifyCancel", callBackItemId, SendMessageOptions.DontRequireReceiver);
						}
				}

				//ワークショップの場合の処理
				if (callBackType == CallbackType.WORK_SHOP) {
						CommonFunc.harvestBalloon = null;
				}

				base.CloseWindowNoSe ();
		}

		public override void OnFadeOutComplete ()
		{		
				// For workshop notices the harvest balloon cleared on close is pointed at the UI
				// root's WorkWindow again, if one exists.
				if (callBackType == CallbackType.WORK_SHOP) {
						Transform tran = CommonFunc.GetUIRoot ().transform.FindChild ("WorkWindow");
						if (tran != null) {
								CommonFunc.harvestBalloon = tran.gameObject;
						}
				}
				// The string callback wins over the parameterless one; at most one cancel callback
				// runs.
				if (isCancel && cancelCallBack != null) {
						// A callback whose method is named CreatePeopleQuestWindow is not invoked
						// directly. CommonFunc.CreatePeopleQuestWindow is called with two false
						// flags instead.
						if (cancelCallBack.Method.Name == "CreatePeopleQuestWindow") {
								CommonFunc.CreatePeopleQuestWindow (cancelParam, false, false);
						} else {
								cancelCallBack (cancelParam);
						}
				} else if (isCancel && cancelCallBack2 != null) {
						if (cancelCallBack2.Method.Name == "CreatePeopleQuestWindow") {
								CommonFunc.CreatePeopleQuestWindow (string.Empty, false, false);
						} else {
								cancelCallBack2 ();
						}
				}
		
				// Use-orb callbacks run only after a successful payment, with the string form
				// again taking precedence.
				if (!isCancel && useOrbCallBack != null) {
						useOrbCallBack (useOrbParam);
				} else if (!isCancel && useOrbCallBack2 != null) {
						useOrbCallBack2 ();
				}

				base.OnFadeOutComplete ();
		}

		public void SetWorkShopCallBack (string workShopId, string createItemId)
		{
				callBackType = CallbackType.WORK_SHOP;
				this.workShopId = workShopId;
				this.createItemId = createItemId;
		}

		public void SetGroundActionCallBack (GameObject obj, string itemId)
		{
				callBackType = CallbackType.GROUND_ACTION;
				callBackObject = obj;
				callBackItemId = itemId;
		}

		//ショップで作成時にcallbackが必要な時
		public void SetShopItemCallBack (GameObject obj, string itemId)
		{
				callBackType = CallbackType.BUY_ITEM;
				callBackObject = obj;
				callBackItemId = itemId;
		}

		public void SetCancelCallBack (System.Action callback)
		{
				cancelCallBack2 = callback;
		}

		public void SetUseOrbCallBack (System.Action callback)
		{
				useOrbCallBack2 = callback;
		}

		public void SetCancelCallBack (System.Action<string> callback, string param)
		{
				cancelCallBack = callback;
				cancelParam = param;
		}

		public void SetUseOrbCallBack (System.Action<string> callback, string param)
		{
				useOrbCallBack = callback;
				useOrbParam = param;
		}

		/// <summary>
		/// Creates one NotifyItem per shortfall and sums the orb price into orbCount, which
		/// UseOrbClick later charges.
		/// </summary>
		public void SetData (string title, string detail, string btnText, List<string> itemIdList, List<int> itemCountList, CommonConst.BuyKind buyKind, float factor, CommonConst.NotifyKind notifyKind)
		{
				this.buyKind = buyKind;
				this.itemIdList = itemIdList;
				this.itemCountList = itemCountList;
				titleLabel.text = title;
				detailLabel.text = detail;
				btnLabel.text = btnText;
			
				int orbCount = 0;
				PlayerItemData itemData = PlayerDataCenter.PlayerItemData;
				for (int i = 0; i < itemIdList.Count; i++) {
						// For item purchases, items the player already holds enough of get no row
						// and add no cost.
						if (buyKind == CommonConst.BuyKind.ITEM && itemData.GetItemCount (itemIdList [i]) >= itemCountList [i]) {
								continue;
						}
					
						GameObject page = Instantiate (ResourceManager.Load ("Prefabs/Common/Window/NotifyItem")) as GameObject;
						page.transform.parent = grid.gameObject.transform;
						page.transform.localScale = Vector3.one;
				
						// These two ids are compared with the orb balance. They are tested before
						// buyKind, so they take this branch for any kind.
						if (itemIdList [i] == "2000000000" || itemIdList [i] == "2000000001") {
								CommonFunc.SetItemTexture (page.transform.FindChild ("Icon").GetComponent<UISprite> (), itemIdList [i]);
								page.transform.FindChild ("Count").GetComponent<UILabel> ().text = "[FF4600]"
								+ PlayerDataCenter.PlayerData.Orb + "[4C2408]/" + itemCountList [i];

								// Example: 5 needed and 2 held give a shortfall of 3, priced at 3
								// times the per-unit orb cost. A surplus clamps to 0 and costs
								// nothing.
								int num = itemCountList [i] - PlayerDataCenter.PlayerData.Orb;
								if (num < 0) {
										num = 0;
								}
								orbCount += CommonFunc.CalcOrbToBuyItem (itemIdList [i], notifyKind) * num;
						} else if (buyKind == CommonConst.BuyKind.ITEM) {
								CommonFunc.SetItemTexture (page.transform.FindChild ("Icon").GetComponent<UISprite> (), itemIdList [i]);
								page.transform.FindChild ("Count").GetComponent<UILabel> ().text = "[FF4600]"
								+ itemData.GetItemCount (itemIdList [i]) + "[4C2408]/" + itemCountList [i];

								int num = itemCountList [i] - itemData.GetItemCount (itemIdList [i]);
								if (num < 0) {
										num = 0;
								}
								orbCount += CommonFunc.CalcOrbToBuyItem (itemIdList [i], notifyKind) * num;
						} else if (buyKind == CommonConst.BuyKind.GOLD) {
								CommonFunc.SetItemTexture (page.transform.FindChild ("Icon").GetComponent<UISprite> (), "ic_gold");
								page.transform.FindChild ("Count").GetComponent<UILabel> ().text = "[4C2408]"
								+ (itemCountList [i] - PlayerDataCenter.PlayerData.Gold);

								// The gold shortfall is converted to orbs by CalcOrbToFillGold
								// using the caller's factor.
								int num = itemCountList [i] - PlayerDataCenter.PlayerData.Gold;
								orbCount += CommonFunc.CalcOrbToFillGold (num, factor);
						} else if (buyKind == CommonConst.BuyKind.PIECE) {
								CommonFunc.SetItemTexture (page.transform.FindChild ("Icon").GetComponent<UISprite> (), "ic_negai");
								page.transform.FindChild ("Count").GetComponent<UILabel> ().text = "[FF4600]"
								+ PlayerDataCenter.PlayerItemData.GetItemCount ("2025002901") +
								"[4C2408]/" + itemCountList [i];
						}

		
				}
				this.orbCount = orbCount;
				orbCountLabel.text = this.orbCount.ToString ();
				grid.Reposition ();
		}

		public void UseBtnActive ()
		{
				btnOrb.GetComponent<BoxCollider> ().enabled = true;

		}

		/// <summary>
		/// Pays the orb total from SetData and hands the player the shortfall, or opens the orb
		/// shop when the balance is too low.
		/// </summary>
		public void UseOrbClick ()
		{
				if (isClick) {
						return;
				}
				// Disabled at once against repeated taps. Only UseBtnActive enables it again.
				btnOrb.GetComponent<BoxCollider> ().enabled = false;
			
				PlayerItemData itemData = PlayerDataCenter.PlayerItemData;
				if (PlayerDataCenter.PlayerData.Orb >= orbCount) {
						isClick = true;
						SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
						PlayerDataCenter.PlayerData.UseOrb (orbCount);
						if (buyKind == CommonConst.BuyKind.ITEM) {
								for (int i = 0; i < itemIdList.Count; i++) {
										// The shortfall is recomputed at click time, clamped at 0,
										// so items gained since SetData reduce what is added.
										int num = itemCountList [i] - itemData.GetItemCount (itemIdList [i]);
										if (num < 0) {
												num = 0;
										}
										CommonFunc.AddItem (itemIdList [i], num, false);
								}
						} else if (buyKind == CommonConst.BuyKind.GOLD) {
								if (orbCount > 0) {
										PlayerDataCenter.PlayerData.AddGold (-PlayerDataCenter.PlayerData.Gold);
								} else {
										PlayerDataCenter.PlayerData.AddGold (itemCountList [0] - PlayerDataCenter.PlayerData.Gold);
								}
						}
						CommonFunc.UpdateUI ();
						// Cleared before the close so that OnFadeOutComplete runs the use-orb
						// callbacks instead of the cancel ones.
						isCancel = false;

						// Ground actions and shop purchases are told by SendMessage to the stored
						// object. Workshop notices go through the scene root's SceneBase.
						if (callBackType == CallbackType.GROUND_ACTION) {
								callBackObject.SendMessage ("CallBackNotify", callBackItemId, SendMessageOptions.DontRequireReceiver);
						} else if (callBackType == CallbackType.WORK_SHOP) {
								CommonFunc.GetSceneRootTran ().GetComponent<SceneBase> ().CallBackWorkShopNotify (workShopId, createItemId);
						} else if (callBackType == CallbackType.BUY_ITEM) {//ショップでアイテムを作成する
								callBackObject.SendMessage ("CallBackBuyItem", callBackItemId, SendMessageOptions.DontRequireReceiver);
						}
						isUseOrb = true;
						CloseWindowNoSe ();
				} else {
						// isClick stays false, but the button collider remains disabled until
						// UseBtnActive runs.
						CommonFunc.CreateBuyWindow (CommonConst.BuyKind.ORB);
				}
		}

		protected override void DoUpdate ()
		{

		}
}

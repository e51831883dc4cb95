using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// What the player holds, in the storage and the silo: the buildings (StorageController, SiloController) and the UI's clover button
	// open CommonStorageWindowManager pages with StorageWindowManager / SiloWindowManager listing the items.
	// Extending the storage, the silo (their windows' extend button) and the area (the extend mark, ExtendAreaController) through
	// ExtendWindowManager: materials, or orbs for the missing ones; levels and the open ground raised, GroundManager.OpenArea, saved.
	[Collection("Player")]
	public class StorageTests : GameTest
	{

		public StorageTests() : base(GameWorld.NewPlayer())
		{
			CommonFunc.AddItem("2010011005", 7);	// a crop: the silo
			CommonFunc.AddItem("2024030002", 3);	// a material: the storage (and what the first area extension takes)
		}

		static Transform Page(string name) => CommonFunc.GetUIRoot().transform.Find("CommonScrollWindow/Scroll View/" + name);

		// The items listed on a page: item id → the count shown.
		static Dictionary<string, string> Listed(Transform page) => page.Find("Window/Contents/Scroll View").Cast<Transform>()
			.ToDictionary(t => t.GetComponent<ItemTip>().ItemId, t => t.Find("Count").GetComponent<UILabel>().text);

		static void Close(Transform page)
		{
			Assert.True(NGUIHost.Click(page.Find("Window/BtnClose").gameObject));
			Assert.True(Player.RunUntil(() => CommonFunc.GetUIRoot().transform.Find("CommonScrollWindow") == null, 2f));
		}

		[Fact]
		public void TheStorageBuildingListsTheMaterialsAndTheSiloBuildingTheCrops()
		{
			GameWorld.Tap(GameObject.Find("Building/storage_01"), new Vector3(0f, 200f, 0f));
			Transform storage = Page("StorageWindow");
			Assert.Equal(new Dictionary<string, string> { { "2024030002", "3" } }, Listed(storage));
			Assert.Equal("3/" + PlayerDataCenter.PlayerItemData.StorageMax, storage.Find("Window/Gauge/Count").GetComponent<UILabel>().text);
			Assert.False(storage.Find("Window/Menu").gameObject.activeSelf);
			// the tab of rarer things opens later in the story: the list stays
			Assert.True(NGUIHost.Click(storage.Find("Window/Contents/Tabs/BtnTab2").gameObject));
			Player.Run(0.2f);
			Assert.Equal(new[] { "2024030002" }, Listed(storage).Keys);
			Close(storage);

			GameWorld.Tap(GameObject.Find("Building/silo_01"), new Vector3(0f, 200f, 0f));
			Transform silo = Page("SiloWindow");
			Assert.Equal(new Dictionary<string, string> { { "2010011005", "7" } }, Listed(silo));
			Assert.Equal("7/" + PlayerDataCenter.PlayerItemData.SiloMax, silo.Find("Window/Gauge/Count").GetComponent<UILabel>().text);
			Close(silo);
		}

		[Fact]
		public void TheCloverButtonOpensTheSiloWithTheStoragePageBesideIt()
		{
			Assert.True(NGUIHost.Click(CommonFunc.GetUIRoot().transform.Find("Anchor_BottomRight/BtnClover").gameObject));
			Player.Run(0.5f);
			Transform silo = Page("SiloWindow"), storage = Page("StorageWindow");
			Assert.Equal(new[] { "SiloWindow", "StorageWindow" }, silo.parent.Cast<Transform>().Select(t => t.name));
			Assert.Equal(new[] { "2010011005" }, Listed(silo).Keys);
			Assert.Equal(new[] { "2024030002" }, Listed(storage).Keys);
			Assert.False(silo.Find("Window/Menu/BtnLeft").gameObject.activeSelf);
			Assert.False(storage.Find("Window/Menu/BtnRight").gameObject.activeSelf);

			Assert.True(NGUIHost.Click(silo.Find("Window/Menu/BtnRight").gameObject));
			Assert.Same(storage.gameObject, silo.parent.GetComponent<UICenterOnChild>().centeredObject);
			Close(storage);
		}

		static Transform ExtendWindow => CommonFunc.GetUIRoot().transform.Find("ExtendWindow");

		[Fact]
		public void ExtendingTheAreaSpendsTheMaterialsOpensTwoPlotsAndIsSaved()
		{
			PlayerDataCenter.PlayerData.MysteryProgress = 7;
			PlayerDataCenter.PlayerData.Lv = 5;
			GameObject mark = GameObject.Find("GroundObject/Extend/R_ExtendAera");
			Transform closed = CommonFunc.GetSceneRootTran().Find("CloseRight/CloseR06");
			Assert.NotNull(closed);
			mark.SendMessage("OnClickEvent");	// a tap on the sign at the edge
			Player.Run(0.5f);
			Transform item = ExtendWindow.Find("Window/Grid").GetChild(0);
			Assert.Equal("2024030002", item.Find("ExtendItem").GetComponent<ItemTip>().ItemId);
			Assert.Equal("[4C2408]3/3", item.Find("Count").GetComponent<UILabel>().text);
			Assert.True(NGUIHost.Click(ExtendWindow.Find("Window/BtnOk").gameObject));
			Assert.True(Player.RunUntil(() => ExtendWindow == null && closed == null, 5f));

			StageData home = PlayerDataCenter.StageData("AreaHome");
			Assert.Equal("R07", home.RightOpenArea);
			Assert.True(home.GetAreaData("R06").IsOpen && home.GetAreaData("R07").IsOpen);
			Assert.Equal(0, PlayerDataCenter.PlayerItemData.GetItemCount("2024030002"));
			Assert.Equal(1, PlayerDataCenter.GetAchieveData(((int)CommonConst.AchieveAction.EXTEND_AREA).ToString()).Count);
			Assert.Equal(float.Parse(MasterDataCenter.getMasterExtendArea["AreaHomeR08"].X), mark.transform.localPosition.x);	// the sign moves on to the next plots
			PlayerDataCore saved = GameServerHost.Wait<PlayerDataCore>(cb => NetworkManager.RequestUserLoad((ok, core) => cb(core)));
			Assert.Equal("R07", saved.stageDataList["AreaHome"].RightOpenArea);
		}

		[Fact]
		public void DuringTheTutorialTheExtendWindowStaysOpenOnCloseAndItsOkStillExtends()
		{
			PlayerDataCenter.PlayerData.MysteryProgress = 7;
			PlayerDataCenter.PlayerData.Lv = 5;
			CommonFunc.StartTutorial(CommonConstSystem.TUTORIAL_EXTEND_AREA);
			Assert.True(NGUIHost.Click(CommonFunc.GetUIRoot().transform.Find("TutorialWindow/Window/Button/BtnOk").gameObject));
			Player.Run(0.5f);
			GameObject.Find("GroundObject/Extend/R_ExtendAera").SendMessage("OnClickEvent");
			Player.Run(0.5f);
			Assert.True(NGUIHost.Click(ExtendWindow.Find("Window/BtnClose").gameObject));
			Player.Run(0.5f);
			Assert.NotNull(ExtendWindow);
			Assert.True(NGUIHost.Click(ExtendWindow.Find("Window/BtnOk").gameObject));
			Assert.True(Player.RunUntil(() => ExtendWindow == null, 5f));
			Assert.Equal("R07", PlayerDataCenter.StageData("AreaHome").RightOpenArea);
		}

		[Fact]
		public void TheStorageIsExtendedFromItsWindowWithOrbsForTheMissingMaterials()
		{
			PlayerDataCenter.PlayerData.FreeOrb = 500;
			CommonFunc.AddItem("2026010001", 4);	// 4 of 4; none of the second material (2 needed)
			GameWorld.Tap(GameObject.Find("Building/storage_01"), new Vector3(0f, 200f, 0f));
			Assert.True(NGUIHost.Click(Page("StorageWindow").Find("Window/Contents/BtnExtend").gameObject));
			Assert.True(Player.RunUntil(() => ExtendWindow != null, 2f));

			Transform grid = ExtendWindow.Find("Window/Grid"), ok = ExtendWindow.Find("Window/BtnOk");
			Assert.False(NGUIHost.Click(ok.gameObject));	// a material is missing
			GameObject orb = grid.GetChild(1).Find("UseOrb").gameObject;
			int price = int.Parse(orb.transform.Find("OrbCount").GetComponent<UILabel>().text);
			Assert.Equal(CommonFunc.CalcOrbToBuyItem("2024020001", CommonConst.NotifyKind.MATERIAL) * 2, price);
			Assert.True(NGUIHost.Click(orb));
			Assert.Equal(500 - price, PlayerDataCenter.PlayerData.Orb);
			Assert.True(NGUIHost.Click(ok.gameObject));
			Assert.True(Player.RunUntil(() => ExtendWindow == null, 5f));

			Assert.Equal(2, PlayerDataCenter.PlayerItemData.StorageLv);
			Assert.Equal(75, PlayerDataCenter.PlayerItemData.StorageMax);
			Assert.Equal(0, PlayerDataCenter.PlayerItemData.GetItemCount("2026010001") + PlayerDataCenter.PlayerItemData.GetItemCount("2024020001"));
			Assert.Equal("2000000202", PlayerDataCenter.StageData("AreaHome").GetAreaData("R03").BuildingId);
			Assert.NotNull(GameObject.Find("Building/storage_02"));
			Assert.Null(GameObject.Find("Building/storage_01"));
			Assert.Equal(2, GameServerHost.Wait<PlayerDataCore>(cb => NetworkManager.RequestUserLoad((ok2, core) => cb(core))).playerItemData.StorageLv);
		}

		[Fact]
		public void ASiloAtItsLastLevelAndTheGroundAtItsEndCannotBeExtended()
		{
			for (int i = 1; i < 6; i++) PlayerDataCenter.PlayerItemData.UpdateSiloLv();
			GameWorld.Tap(GameObject.Find("Building/silo_01"), new Vector3(0f, 200f, 0f));
			Assert.False(NGUIHost.Click(Page("SiloWindow").Find("Window/Contents/BtnExtend").gameObject));

			CommonFunc.CreateExtendWindow(ExtendWindowManager.WindowType.SILO);
			Assert.Equal("これ以上拡張できません", ExtendWindow.Find("Window/Detail").GetComponent<UILabel>().text);
			Assert.False(NGUIHost.Click(ExtendWindow.Find("Window/BtnOk").gameObject));
			Assert.Equal(6, PlayerDataCenter.PlayerItemData.SiloLv);

			GameWorld.OpenArea("AreaMine");	// the mine's ground ends at R07: the closed ground past it says so when tapped
			Transform end = CommonFunc.GetSceneRootTran().Find("CloseRight/CloseR08");
			Assert.NotNull(end.GetComponent<ExtendEnd>());
			end.SendMessage("OnClickEvent");
			Assert.Equal("これ以上は広げられません。", end.Find("PopMessage(Clone)/Message").GetComponent<UILabel>().text);
			Assert.True(Player.RunUntil(() => end.childCount == 0, 3f));
		}
	}
}

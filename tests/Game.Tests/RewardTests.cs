using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Treasure chests, the wish bottle, the picture book and its achievement rewards, the level up, the boost events;
	// each from the object on the island or the UI that starts it, then the refusals their code checks.
	[Collection("Player")]
	public class RewardTests : GameTest
	{

		public RewardTests() : base(GameWorld.NewPlayer())
		{
			PlayerDataCenter.PlayerData.MysteryProgress = 7;
		}

		// What the player holds of each kind of treasure prize.
		static int[] Holdings() => new[] { PlayerDataCenter.PlayerData.Gold, PlayerDataCenter.PlayerData.Orb }
			.Concat(new[] { "2010011002", "2021020004", CommonConst.ITEM_PIECE }.Select(PlayerDataCenter.PlayerItemData.GetItemCount)).ToArray();

		static GameObject Chest => GameObject.Find("GroundObject/Treasure");

		static string Label(Transform t, string path) => t.Find(path).GetComponent<UILabel>().text;

		static void Close(string window)
		{
			Assert.True(NGUIHost.Click(UI(window + "/Window/BtnClose")));
			Assert.True(Player.RunUntil(() => UI(window) == null, 2f));
		}

		// The chest's prize is drawn from MasterTreasure: exactly one of its rows has been added.
		static void AssertOpened(int[] before)
		{
			Player.Step();
			Assert.Null(Chest);
			int[] gained = Holdings().Zip(before, (a, b) => a - b).ToArray();
			Assert.Contains(MasterDataCenter.getMasterTreasure["1"], t => gained.SequenceEqual(new[] { "2000000002", "2000000001", "2010011002", "2021020004", CommonConst.ITEM_PIECE }
				.Select(id => id == t.ItemId ? int.Parse(t.Count) : 0)));
			Transform effect = UI("TreasureOpen")?.transform;
			Player.Run(2f);
			Input.QueueMouseClick(Vector3.zero);
			Assert.True(Player.RunUntil(() => effect == null && CommonFunc.gameState == CommonFunc.GameState.NORMAL, 3f));
		}

		[Fact]
		public void AChestFallsOnTheIslandAndTheFirstOneOfTheDayOpensFree()
		{
			GameWorld.OpenArea("AreaHome");
			int[] before = Holdings();
			Chest.SendMessage("OnClickEvent");
			AssertOpened(before);
			Assert.Equal(1, PlayerDataCenter.TreasureData.TodayMyIslandGetTreasureCount);

			// the next falls half an hour later; after the server's reset time (04:00) the day's count starts again
			GameWorld.OpenArea("AreaHome");
			Assert.Null(Chest);
			host.Later(TimeSpan.FromMinutes(31));
			GameWorld.OpenArea("AreaHome");
			Assert.NotNull(Chest);
			host.Later(TimeSpan.FromDays(1));
			GameWorld.OpenArea("AreaHome");
			Assert.Equal(0, PlayerDataCenter.TreasureData.TodayMyIslandGetTreasureCount);
			before = Holdings();
			Chest.SendMessage("OnClickEvent");
			AssertOpened(before);
		}

		[Fact]
		public void AfterTheDaysFreeChestTheNextOnesCostOrbsOrAreLeft()
		{
			GameWorld.OpenArea("AreaHome");
			int[] before = Holdings();
			Chest.SendMessage("OnClickEvent");
			AssertOpened(before);
			host.Later(TimeSpan.FromMinutes(31));
			GameWorld.OpenArea("AreaHome");

			// no orbs: the offer leads to the orb shop and the chest stays
			PlayerData player = PlayerDataCenter.PlayerData;
			player.UseOrb(player.Orb);
			Chest.SendMessage("OnClickEvent");
			Transform offer = UI("TreasureNotifiWindow").transform;
			Assert.Equal("2", offer.Find("Window/BtnOrb/OrbCount").GetComponent<UILabel>().text);
			Assert.True(NGUIHost.Click(offer.Find("Window/BtnOrb").gameObject));
			Player.Step();
			Assert.NotNull(UI("OrbWindow"));
			Assert.NotNull(Chest);
			Close("OrbWindow");

			// two orbs open it
			player.AddFreeOrb(2);
			before = Holdings();
			before[1] -= 2;
			Chest.SendMessage("OnClickEvent");
			Assert.True(NGUIHost.Click(UI("TreasureNotifiWindow/Window/BtnOrb")));
			Player.Step();
			AssertOpened(before);
			Assert.Equal(2, PlayerDataCenter.TreasureData.TodayMyIslandGetTreasureCount);

			// declined: the chest goes and the next one falls half an hour later
			host.Later(TimeSpan.FromMinutes(31));
			GameWorld.OpenArea("AreaHome");
			Chest.SendMessage("OnClickEvent");
			Assert.True(NGUIHost.Click(UI("TreasureNotifiWindow/Window/BtnClose")));
			Assert.True(Player.RunUntil(() => Chest == null, 5f));
			Assert.Equal(2, PlayerDataCenter.TreasureData.TodayMyIslandGetTreasureCount);
			GameWorld.OpenArea("AreaHome");
			Assert.Null(Chest);
		}

		// An event of the server's (type as NetworkEventManager.NetworkEventType), open from an hour ago for some days; the game has it after
		// its next look at the server's events (at most ten minutes later).
		void ServerEvent(int type, string eventId, params (string, string)[] parameters)
		{
			var e = new GameServer.Server.Event { Type = type, EventId = eventId, Comment = "島のお祭り", Start = host.Server.Now.AddHours(-1), End = host.Server.Now.AddDays(3) };
			foreach (var (key, value) in parameters) e.Params[key] = value;
			host.Server.Events.Add(e);
			host.Later(TimeSpan.FromMinutes(11));
			Assert.True(Player.RunUntil(() => NetworkEventManager.Instance.GetNetworkQuestComment(eventId) == e.Comment, 3f));
		}

		static EffectWishBottle Bottle() => (EffectWishBottle)UnityEngine.Object.FindObjectOfType(typeof(EffectWishBottle));

		// What the player holds of each kind of bottle reward.
		static int[] BottleHoldings() => new[] { PlayerDataCenter.PlayerData.Gold, PlayerDataCenter.PlayerData.FreeOrb }
			.Concat(new[] { CommonConst.ITEM_PIECE, "2023010002" }.Select(PlayerDataCenter.PlayerItemData.GetItemCount)).ToArray();

		// A tap on the floating bottle opens it; at the end of its animation (the animation's event) the letter comes out.
		static Transform OpenBottle()
		{
			EffectWishBottle bottle = null;
			Assert.True(Player.RunUntil(() => (bottle = Bottle()) != null, 3f));
			Input.QueueMouseClick(CommonFunc.GetMainCamera().GetComponent<Camera>().WorldToScreenPoint(bottle.transform.position));
			Player.Run(0.1f);
			Assert.Same(CommonFunc.GetUIRoot().transform, bottle.transform.parent);
			bottle.GetComponentInChildren<WishBottleAnimeNotification>().OpenLetter();
			return UI("WishWindow").transform;
		}

		[Fact]
		public void ABottleEventsBottleFloatsOnTheBeachAndItsLetterBringsAReward()
		{
			ServerEvent(7, "7000000001");
			GameWorld.OpenArea("AreaBeach");
			int[] before = BottleHoldings();
			Transform letter = OpenBottle();
			Assert.Equal("しおりの手紙", letter.Find("Window/Title").GetComponent<UILabel>().text);
			Assert.True(Player.RunUntil(() => !letter.Find("Window/Item").gameObject.activeSelf, 5f));
			int[] gained = BottleHoldings().Zip(before, (a, b) => a - b).ToArray();
			Assert.Contains(MasterDataCenter.getMasterBottleReward.Values, r => gained.SequenceEqual(new[] { "2000000002", "2000000001", CommonConst.ITEM_PIECE, "2023010002" }
				.Select(id => id == r.ItemID ? r.Num : 0)));
			Assert.Equal("02", PlayerPrefs.GetString(EventQuestManager.SAVE_BOOKMARK));
			Assert.True(NGUIHost.Click(letter.Find("Window/BtnClose").gameObject));
			Assert.True(Player.RunUntil(() => UI("WishWindow") == null, 2f));

			// one bottle a day: the next floats after 15:00 of a later day, with the next letter of the story
			GameWorld.OpenArea("AreaBeach");
			Player.Run(1.5f);
			Assert.Null(Bottle());
			host.Later(host.Server.Now.Date.AddDays(1).AddHours(16) - host.Server.Now);
			GameWorld.OpenArea("AreaBeach");
			Assert.Equal("続きの手紙", OpenBottle().Find("Window/Title").GetComponent<UILabel>().text);
		}

		[Fact]
		public void ABoostEventShowsItsIconAndWindowAndRaisesTheExperienceGivenWhileItLasts()
		{
			ServerEvent(5, "5000000001", ("1", "2"), ("2", "1.5"));
			GameObject icon = CommonFunc.GetSceneRootTran().Find("GroundObject/BoostEvent").gameObject;
			Assert.True(Player.RunUntil(() => icon.activeSelf, 3f));
			icon.SendMessage("OnClickEvent");
			Transform window = UI("BoostEventWindow/Window").transform;
			Assert.Equal("ブーストキャンペーン", window.Find("Title").GetComponent<UILabel>().text);
			Assert.Equal("依頼のゴールドが増えます\n依頼の経験値が増えます\n", window.Find("Detail").GetComponent<UILabel>().text);

			PlayerData player = PlayerDataCenter.PlayerData;
			int exp = player.NowExp;
			CommonFunc.CreateExpStar(icon, 10, true);
			Assert.Equal(exp + 15, player.NowExp);
			Assert.Equal(CommonConst.COLOR_BOOST + "+15", UI("ExpStar/Value").GetComponent<UILabel>().text);

			// over: the icon goes and experience is given as it is
			host.Later(TimeSpan.FromDays(4));
			Assert.True(Player.RunUntil(() => !icon.activeSelf, 2f));
			exp = player.NowExp;
			CommonFunc.CreateExpStar(GameObject.Find("Building/Signpost"), 10, true);
			Assert.Equal(exp + 10, player.NowExp);

			// a boost of the farm's growth, named so by the server, is no boost of the quests' experience
			ServerEvent(5, "5000000002", ("HarvestExp", "2"));
			Assert.True(Player.RunUntil(() => icon.activeSelf, 3f));
			exp = player.NowExp;
			CommonFunc.CreateExpStar(GameObject.Find("Building/Signpost"), 10, true);
			Assert.Equal(exp + 10, player.NowExp);
		}


		[Fact]
		public void ThePictureBookShowsThePeopleTheirAlbumTheFishAndTheAchievementsWhoseRewardIsTakenOnce()
		{
			// Char01 lives in a house and has done two of the people's quests (the first picture of the album); the player has planted five times
			NpcData char01 = PlayerDataCenter.NpcList["Char01"];
			char01.IsHouse = true;
			char01.PeopleQuestProgress = 2;
			CommonFunc.AddAchieve(CommonConst.AchieveAction.PLANT, 5);
			Assert.True(UI("Anchor_TopCenter/Achieve").activeSelf);
			Assert.Equal(MasterDataCenter.getMasterAchievementText["ach00_1"].Title, UI("Anchor_TopCenter/Achieve/Title").GetComponent<UILabel>().text);

			GameObject.Find("Building/home_01_01").SendMessage("OnClickEvent");
			Transform window = UI("CollectingWindow/Window").transform;
			Transform people = window.Find("CollectingPage/PeoplePage");
			Assert.True(Player.RunUntil(() => people.childCount == MasterDataCenter.getMasterChara.Values.Count(c => c.IsPictureBookDisp == "1"), 2f));
			Assert.Equal(MasterDataCenter.getMasterCharaNameText["Char01"].Name, Label(people.GetChild(0), "Name"));
			Assert.False(people.GetChild(1).Find("BtnAlbum").gameObject.activeSelf);	// Char02 has no house yet
			Assert.False(window.Find("CollectingPage/BtnLeft").gameObject.activeSelf);
			Assert.True(NGUIHost.Click(window.Find("CollectingPage/BtnRight").gameObject));
			Assert.Equal("1", people.GetComponent<UICenterOnChild>().centeredObject.name);
			Player.Step();
			Assert.True(window.Find("CollectingPage/BtnLeft").gameObject.activeSelf);

			// the album: the picture of the quest done is open (and new), the next is not
			Assert.True(people.GetChild(0).Find("BtnAlbum/New").gameObject.activeSelf);
			Assert.True(NGUIHost.Click(people.GetChild(0).Find("BtnAlbum").gameObject));
			Transform album = UI("CollectingSpecialWndow/Window/Grid").transform;
			Assert.Equal(MasterDataCenter.getMasterPictureBookSpecial["Char01"].Count, album.childCount);
			Assert.True(album.GetChild(0).Find("New").gameObject.activeSelf);
			Assert.Equal(1, char01.LookSpecialCount);
			Close("CollectingSpecialWndow");

			// the fish: the page turns on the centered one
			Assert.True(NGUIHost.Click(window.Find("Tabs/3Fish/Tab").gameObject));
			Transform fish = window.Find("CollectingPage/FishPage");
			Assert.True(Player.RunUntil(() => fish.childCount == MasterDataCenter.getMasterFish.Count, 2f));
			Player.Step();
			Assert.True(NGUIHost.Click(window.Find("CollectingPage/BtnRight").gameObject));
			Assert.Equal("1", fish.GetComponent<UICenterOnChild>().centeredObject.name);

			// the achievements: planting's first stage is reached, its orb is taken once
			Assert.True(NGUIHost.Click(window.Find("Tabs/2Achieve/Tab").gameObject));
			Transform achievements = window.Find("AchievePage/Scroll View");
			Assert.True(Player.RunUntil(() => achievements.childCount == MasterDataCenter.getMasterAchievement.Count, 3f));
			Transform plant = achievements.Cast<Transform>().Single(t => Label(t, "Name") == MasterDataCenter.getMasterAchievementText["ach00_2"].Title);
			Assert.True(plant.Find("Excl").gameObject.activeSelf);
			Assert.Equal("btt_getitem", plant.Find("BtnGet").GetComponent<UISprite>().spriteName);
			PlayerData player = PlayerDataCenter.PlayerData;
			int orb = player.FreeOrb;
			Assert.True(NGUIHost.Click(plant.Find("BtnGet").gameObject));
			Assert.Equal(orb + 1, player.FreeOrb);
			Assert.NotNull(UI("AchieveNpcLetterWindow"));
			Assert.True(Player.RunUntil(() => plant.Find("BtnGet").GetComponent<UISprite>().spriteName == "btt_getitem_bk" && plant.Find("BtnGet").GetComponent<BoxCollider>().enabled, 3f));
			Assert.True(NGUIHost.Click(plant.Find("BtnGet").gameObject));
			Player.Run(0.5f);
			Assert.Equal(orb + 1, player.FreeOrb);
			Assert.Equal(1, PlayerDataCenter.GetAchieveData(((int)CommonConst.AchieveAction.PLANT).ToString()).GetCount);
		}

		[Fact]
		public void ExperienceAcrossALineOpensTheLevelUpWindowWithItsRewardsAndTheNewlyOpenedItems()
		{
			PlayerData player = PlayerDataCenter.PlayerData;
			player.AddExp(int.Parse(MasterDataCenter.getMasterLevelUp["4"].ExpLine) - player.NowExp);
			player.ShowLv = player.Lv;
			int orb = player.FreeOrb, piece = PlayerDataCenter.PlayerItemData.GetItemCount(CommonConst.ITEM_PIECE);

			CommonFunc.CreateExpStar(GameObject.Find("Building/Signpost"), int.Parse(MasterDataCenter.getMasterLevelUp["5"].ExpLine) - player.NowExp + 10, false);
			Transform window = UI("LvUpWindow").transform;
			Assert.Equal(5, player.Lv);
			Assert.Equal(orb + 1, player.FreeOrb);
			Assert.Equal(piece + 5, PlayerDataCenter.PlayerItemData.GetItemCount(CommonConst.ITEM_PIECE));
			Assert.Equal("レベル5になりました！\nできることが増えたよ。", window.Find("Window/Detail").GetComponent<UILabel>().text);
			Assert.Equal(new[] { "2000000001", CommonConst.ITEM_PIECE, "2024030003", "2023010005", "2024002902", "2026010003", "2028010001", "2030001001" },
				window.Find("Window/Grid").Cast<Transform>().Select(t => t.GetComponent<ItemTip>().ItemId));

			// OK counts only once the gauge has filled and the window has come out
			NGUIHost.Click(window.Find("Window/BtnOk").gameObject);
			Player.Run(0.5f);
			Assert.NotNull(UI("LvUpWindow"));
			Assert.True(Player.RunUntil(() => window.Find("LvUpAnim").gameObject.activeSelf, 10f));
			Assert.Equal(5, player.ShowLv);
			Assert.Equal("5", UI("Anchor_TopCenter/ExpGauge/Lv").GetComponent<UILabel>().text);
			Assert.True(NGUIHost.Click(window.Find("Window/BtnOk").gameObject));
			Assert.True(Player.RunUntil(() => UI("LvUpWindow") == null, 3f));
			Assert.False(player.LvUpFlg);
		}
	}
}

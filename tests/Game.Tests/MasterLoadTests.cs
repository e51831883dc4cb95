/*
 * Runs the real boot load on a fresh GameMain, then checks the result. No exception may be logged,
 * every master table must be filled, and sample rows and a localized text must hold known values.
 * It then checks the default player that SetPlayerDefaultData builds: the home stage's areas and
 * buildings, the NPCs, achievements and silo, each against its table.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The boot's master data step: GameMain loads every table of Resources/Master and Resources/MasterText through
	// ResourceManager, one a frame, into MasterDataCenter; SetPlayerDefaultData then builds the new player from them.
	[Collection("Player")]
	public class MasterLoadTests
	{
		public MasterLoadTests()
		{
			Player.Reset();
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
		}

		[Fact]
		public void EveryTableLoadsAndTheDefaultPlayerIsBuiltFromThem()
		{
			GameMain gameMain = new GameObject("GameMain").AddComponent<GameMain>();
			GameWorld.LoadMasterData(gameMain);
			Assert.Empty(Player.Exceptions);
			// Reflection finds each public static property, so a table added to MasterDataCenter
			// is checked here too. Each value must cast to ICollection, or the cast throws; the
			// table's name is the failure message.
			foreach (PropertyInfo table in typeof(MasterDataCenter).GetProperties(BindingFlags.Public | BindingFlags.Static))
			{
				Assert.True(((ICollection)table.GetValue(null)).Count > 0, table.Name);
			}
			Assert.All(MasterDataCenter.getMasterWeather, day => Assert.Equal(4, day.Count));
			// MasterArea.txt starts with a '/' line and a blank line: only its six rows are areas
			Assert.Equal(CommonConst.SCENE_LIST, MasterDataCenter.getMasterArea.Keys.ToArray());
			Assert.Equal(((int)CommonConst.ItemKindKey.SEED).ToString(), MasterDataCenter.getMasterItem["2010011005"].ItemKind);
			Assert.Equal("Prologue", MasterDataCenter.getMasterTalk["3070100003"][0].Command);
			Assert.Equal("ダウンロード中", LocalizeManager.LoadText("LOGINTEXT_25_LoginDownloadText"));

			// Init comes before SetPlayerDefaultData, so the defaults are written into freshly
			// initialized player data.
			PlayerDataCenter.Init();
			gameMain.SetPlayerDefaultData();

			StageData home = PlayerDataCenter.StageData("AreaHome");
			// The home stage's right edge is copied from its master area row, and at the start R05
			// is open while R06 is still shut.
			Assert.Equal(MasterDataCenter.getMasterArea["AreaHome"].RightOpenArea, home.RightOpenArea);
			Assert.True(home.GetAreaData("R05").IsOpen);
			Assert.False(home.GetAreaData("R06").IsOpen);
			Assert.Equal("2000000101", home.GetAreaData("L01").BuildingId);
			Assert.Equal("2010011005", home.GetAreaData("R04").GetGround(2).CropId);
			Assert.Equal(14, PlayerDataCenter.NpcList.Count);
			Assert.Equal("AreaTown", PlayerDataCenter.NpcList["Char04"].NowArea);
			// The player's list holds one achievement entry more than the master table has rows.
			Assert.Equal(MasterDataCenter.getMasterAchievement.Count + 1, PlayerDataCenter.GetAchieveList().Count);
			// The starting silo capacity is the Amount of extend-silo row "1", and the silo starts
			// with no items.
			Assert.Equal(int.Parse(MasterDataCenter.getMasterExtendSilo["1"].Amount), PlayerDataCenter.PlayerItemData.SiloMax);
			Assert.Equal(0, PlayerDataCenter.PlayerItemData.GetSiloItemCount());
		}
	}
}

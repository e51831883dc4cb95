using System;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The client's own NetworkManager against the stand-in server: one test per job, then the rules behind them.
	[Collection("Player")]
	public class NetworkTests : GameTest
	{
		public NetworkTests() : base(new GameServerHost()) { }

		[Fact]
		public void NewUserLogsInSavesAndLoadsItsDataUnchanged()
		{
			GameServerHost.AddUser("Aki");
			Assert.True(NetworkManager.HasClientIdRegisted());
			Assert.False(string.IsNullOrEmpty(NetworkManager.GetFriendCode()));

			Assert.NotNull(GameServerHost.Wait<ResponseObjectUserCommon>(cb => NetworkManager.RequestUserLogin((ok, res) => cb(res))));
			PlayerDataCenter.PlayerData.Gold = 1234;
			PlayerDataCenter.PlayerData.AddFreeOrb(7);
			string saved = JsonWriter.Serialize(PlayerDataCenter.GetPlayerDataCore());
			Assert.True(GameServerHost.Wait<bool>(cb => NetworkManager.RequestUserSave(0, (ok, message) => cb(ok))));

			PlayerDataCore loaded = GameServerHost.Wait<PlayerDataCore>(cb => NetworkManager.RequestUserLoad((ok, core) => cb(core)));
			Assert.Equal(saved, JsonWriter.Serialize(loaded));
		}

		[Fact]
		public void TakeoverCodeIssuedOnOneInstallIsExecutedOnAnother()
		{
			GameServerHost.AddUser("Aki");
			string friendCode = NetworkManager.GetFriendCode();
			var (issued, code, limit) = GameServerHost.Wait<(bool, string, DateTime)>(cb => NetworkManager.RequestTakeoverCode((ok, c, d) => cb((ok, c, d))));
			Assert.True(issued);
			Assert.Equal(10, code.Length);
			Assert.True(limit > NetworkManager.GetNetworkDateTime());

			host.NewInstall();
			var (answered, result, user) = GameServerHost.Wait<(bool, int, ResponseObjectUserCommon)>(cb => NetworkManager.RequestTakeoverExecute(code, (ok, i, res) => cb((ok, i, res))));
			Assert.True(answered);
			Assert.Equal(1, result);
			Assert.Equal(friendCode, user.data.friend_code);
		}

		[Fact]
		public void WrongTakeoverCodeGetsTheMismatchCodesTheClientShows()
		{
			int unknown = GameServerHost.Wait<int>(cb => NetworkManager.RequestTakeoverExecute("ABCDEFGHJK", (ok, i, res) => cb(i)));
			int tooShort = GameServerHost.Wait<int>(cb => NetworkManager.RequestTakeoverExecute("ABC", (ok, i, res) => cb(i)));

			Assert.Equal(CommonConst.TAKEOVER_NOT_MATCH, unknown);
			Assert.Equal(CommonConst.TAKEOVER_DIGIT_NOT_MATCH, tooShort);
			Assert.Equal("HK001(-17)", NetworkCommon.CreateOtoiawaseErrorCode(NetworkCommon.NetworkOtoiawaseErrorType.UserHikitsugi, 1, unknown));
		}

		[Fact]
		public void ExpiredTakeoverCodeIsRefused()
		{
			GameServerHost.AddUser("Aki");
			string code = GameServerHost.Wait<string>(cb => NetworkManager.RequestTakeoverCode((ok, c, d) => cb(c)));
			host.Server.Shift = TimeSpan.FromDays(8);

			host.NewInstall();
			Assert.Equal(CommonConst.TAKEOVER_EXPIRATION, GameServerHost.Wait<int>(cb => NetworkManager.RequestTakeoverExecute(code, (ok, i, res) => cb(i))));
		}

		[Fact]
		public void UserFindsAnotherByFriendCodeAddsAndRemovesThem()
		{
			GameServerHost.AddUser("Aki");
			string akiCode = NetworkManager.GetFriendCode();
			host.NewInstall();
			GameServerHost.AddUser("Ren");

			FriendData aki = GameServerHost.Wait<FriendData>(cb => NetworkManager.RequestFriendSearch(akiCode, cb));
			Assert.Equal("Aki", aki.IslandName);
			Assert.True(GameServerHost.Wait<bool>(cb => NetworkManager.RequestFriendAdd(aki, cb)));
			FriendData[] list = GameServerHost.Wait<FriendData[]>(cb => NetworkManager.RequestFriendList((ok, l) => cb(l)));
			Assert.Equal(aki.ClientId, Assert.Single(list).ClientId);
			Assert.Same(list, NetworkManager.FriendDataArray);

			Assert.True(GameServerHost.Wait<bool>(cb => NetworkManager.RequestFriendRemove(aki, cb)));
			Assert.Empty(GameServerHost.Wait<FriendData[]>(cb => NetworkManager.RequestFriendList((ok, l) => cb(l))));
			Assert.Null(GameServerHost.Wait<FriendData>(cb => NetworkManager.RequestFriendSearch("000000000", cb)));
		}

		[Fact]
		public void PresentIsListedAndReceivedOnce()
		{
			GameServerHost.AddUser("Aki");
			Assert.True(GameServerHost.Wait<bool>(cb => NetworkManager.RequestPresentTutorial(cb)));

			PresentData present = Assert.Single(GameServerHost.Wait<System.Collections.Generic.List<PresentData>>(cb => NetworkManager.UpdatePresentList((ok, l) => cb(l))));
			Assert.Equal(CommonConst.PresentKind.ORB, present.PresentKind);
			Assert.True(NetworkCommon.ParseDate(present.LimitDate) > NetworkManager.GetNetworkDateTime());

			Assert.True(GameServerHost.Wait<bool>(cb => NetworkManager.RequestPresentRecive(new[] { present.id }, cb)));
			Assert.Empty(GameServerHost.Wait<System.Collections.Generic.List<PresentData>>(cb => NetworkManager.UpdatePresentList((ok, l) => cb(l))));
			Assert.False(GameServerHost.Wait<bool>(cb => NetworkManager.RequestPresentRecive(new[] { present.id }, cb)));
		}

		[Fact]
		public void UnreachableServerShowsTheErrorWindowWhoseRetrySendsAgain()
		{
			new GameObject("UI Root");
			GameServerHost.AddUser("Aki");
			NetworkManager.ServerRoot = "http://127.0.0.1:1/Pandora/";
			bool loaded = false;
			NetworkManager.RequestUserLoad((ok, core) => loaded = true);
			Player.Run(2f);

			var window = (NetworkMessageWindow)UnityEngine.Object.FindObjectOfType(typeof(NetworkMessageWindow));
			Assert.NotNull(window);
			Assert.False(loaded);
			Assert.True(NetworkManager._isWaiting);

			NetworkManager.ServerRoot = host.Server.Root;
			window.OnClickRetry();
			Assert.True(Player.RunUntil(() => loaded, 5f));
			Assert.False(NetworkManager._isWaiting);
		}

		[Fact]
		public void ServerTimeAdvancesWithTheFrames()
		{
			GameServerHost.Wait<bool>(cb => NetworkManager.UpdateNetworkSystem(cb));
			Assert.NotNull(NetworkManager.URLHelp);
			DateTime before = NetworkManager.GetNetworkDateTime();

			Player.Run(30f);

			Assert.Equal(30, (NetworkManager.GetNetworkDateTime() - before).TotalSeconds, 0);
		}

		[Fact]
		public void LocalSaveIsReadBackAfterARestartAndUploaded()
		{
			GameServerHost.AddUser("Aki");
			PlayerDataCenter.PlayerData.Gold = 4321;
			PlayerDataCenter.LocalSavePlayerData();

			Player.Reset();
			PlayerDataCenter.Init();
			Assert.True(PlayerPrefs.HasKey("PlayerPrefis_LocalSave"));
			PlayerDataCenter.LocalLoadPlayerData();
			Assert.True(GameServerHost.Wait<bool>(cb => NetworkManager.RequestUserSave(0, (ok, message) => cb(ok))));
			PlayerDataCenter.DeleteLocalData();

			PlayerDataCore loaded = GameServerHost.Wait<PlayerDataCore>(cb => NetworkManager.RequestUserLoad((ok, core) => cb(core)));
			Assert.Equal(4321, loaded.playerData.Gold);
			Assert.False(PlayerPrefs.HasKey("PlayerPrefis_LocalSave"));
		}
	}
}

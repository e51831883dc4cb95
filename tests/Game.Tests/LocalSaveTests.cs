/*
 * Checks the pause save and its cipher. Player data is saved with LocalSavePlayerData under
 * PREFS_KEY_LOCAL_SAVE as Base64 and restored with LocalLoadPlayerData. The stored bytes must not
 * show the player's name or the "playerData" key.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The local save (on pause) keeps the player data AES-encrypted in PlayerPrefs and loads it back.
	[Collection("Player")]
	public class LocalSaveTests
	{
		public LocalSaveTests()
		{
			Player.Reset();
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
		}

		[Fact]
		public void LocalSaveIsEncryptedAndLoadsBack()
		{
			PlayerDataCenter.Init();
			PlayerDataCenter.PlayerData.Name = "ミステリー島";
			PlayerDataCenter.LocalSavePlayerData();

			// Decoding the Base64 prefs string gives the raw stored bytes, which both checks then
			// search as UTF-8 text.
			byte[] saved = Convert.FromBase64String(PlayerPrefs.GetString(CommonConst.PREFS_KEY_LOCAL_SAVE));
			Assert.DoesNotContain("ミステリー島", Encoding.UTF8.GetString(saved));
			Assert.DoesNotContain("playerData", Encoding.UTF8.GetString(saved));

			// The name is changed in memory first, so the next assertion can pass only if the load
			// took the value from the save.
			PlayerDataCenter.PlayerData.Name = "別の島";
			PlayerDataCenter.LocalLoadPlayerData();
			Assert.Equal("ミステリー島", PlayerDataCenter.PlayerData.Name);
		}

		[Fact]
		public void EachSaveOfTheSameDataIsEncryptedDifferently()
		{
			byte[] data = Encoding.UTF8.GetBytes("{\"name\":\"島\"}");
			byte[] first = CrypterAES.EncryptBinary(data), second = CrypterAES.EncryptBinary(data);

			// Encrypting the same input twice gives different bytes, yet each result still
			// decrypts to the input.
			Assert.NotEqual(first, second);
			Assert.Equal(data, CrypterAES.Decrypt(first));
			Assert.Equal(data, CrypterAES.Decrypt(second));
		}
	}
}

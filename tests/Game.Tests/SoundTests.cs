using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The BGM under the setting window's switch (PlayerPrefs "Bgm", 0 = off): what SettingsTests does not see, a BGM asked for while the
	// setting is off (an area change) stays silent, and a new BGM cross-fades with the one playing (SoundBgm).
	[Collection("Player")]
	public class SoundTests
	{
		readonly SoundBgm bgm;

		public SoundTests()
		{
			Player.Reset();
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
			bgm = new GameObject("GameMain").AddComponent<SoundBgm>();
		}

		[Fact]
		public void BgmSoundsOnlyWhileTheBgmSettingIsOn()
		{
			PlayerDataCenter.Bgm = 0;
			SoundManager.Instance.PlayBGM(SoundManager.BgmName.AreaHome);
			Assert.Null(bgm.CurrentAudioSource);

			PlayerDataCenter.Bgm = 1;
			SoundManager.Instance.PlayBGM(SoundManager.BgmName.AreaHome);
			Assert.True(bgm.CurrentAudioSource.isPlaying);
			Assert.Equal("AreaHome", bgm.CurrentAudioSource.clip.name);
		}

		[Fact]
		public void ANewBgmFadesInWhileTheOldOneFadesOut()
		{
			PlayerDataCenter.Bgm = 1;
			SoundManager.Instance.PlayBGM(SoundManager.BgmName.AreaHome);
			AudioSource home = bgm.CurrentAudioSource;
			Player.Run(bgm.TimeToFade + 0.1f);

			SoundManager.Instance.PlayBGM(SoundManager.BgmName.AreaForest);
			AudioSource forest = bgm.CurrentAudioSource;
			Assert.NotSame(home, forest);
			Player.Run(bgm.TimeToFade / 2f);
			Assert.InRange(home.volume, 0.01f, 0.99f);
			Assert.InRange(forest.volume, 0.01f, 0.99f);

			Player.Run(bgm.TimeToFade);
			Assert.False(home.isPlaying);
			Assert.Equal(1f, forest.volume);
		}
	}
}

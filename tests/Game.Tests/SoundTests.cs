using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The SE and BGM settings of the setting window (PlayerPrefs "Se"/"Bgm", 0 = off) decide whether SoundManager sounds.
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
		public void SeSoundsOnlyWhileTheSeSettingIsOn()
		{
			SoundManager sound = SoundManager.Instance;
			AudioClip ok = sound.getSeAudioClip(SoundManager.SeName.Ok);

			PlayerDataCenter.Se = 0;
			sound.PlaySe(SoundManager.SeName.Ok);
			Assert.False(sound.checkSeClipPlaying(ok));

			PlayerDataCenter.Se = 1;
			sound.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
			Assert.True(sound.checkSeClipPlaying(ok));

			sound.StopSe(SoundManager.SeName.Ok);
			Assert.False(sound.checkSeClipPlaying(ok));
		}

		[Fact]
		public void BgmSoundsOnlyWhileTheBgmSettingIsOnAndStopsAtOnceWhenTurnedOff()
		{
			PlayerDataCenter.Bgm = 0;
			SoundManager.Instance.PlayBGM(SoundManager.BgmName.AreaHome);
			Assert.Null(bgm.CurrentAudioSource);

			PlayerDataCenter.Bgm = 1;
			SoundManager.Instance.PlayBGM(SoundManager.BgmName.AreaHome);
			AudioSource home = bgm.CurrentAudioSource;
			Assert.True(home.isPlaying);
			Assert.Equal("AreaHome", home.clip.name);
			Player.Run(bgm.TimeToFade + 0.1f);
			Assert.Equal(1f, home.volume);

			SoundManager.Instance.StopBGMImmediately();
			Assert.False(home.isPlaying);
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

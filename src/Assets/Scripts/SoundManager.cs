/*
 * Central sound player. Awake adds eight AudioSources as SE channels; SEs load from Sounds/Se/
 * plus the enum or given name and are stopped or found by clip name. BGM calls go to the SoundBgm
 * component found in the scene. SE and BGM are each skipped when the player's setting for them is
 * 0.
 */
using UnityEngine;

/// <summary>
/// サウンド管理
/// SEはこのオブジェクトのAudioSourceで、BGMはGameMainのSoundBgmで鳴らす
/// 鳴らすかどうかは設定（PlayerDataCenter.Se / Bgm、0でオフ）で決まる
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	/// <summary>
	/// SE（クリップは Sounds/Se/名前）
	/// </summary>
	public enum SeName
	{
		None = -1,
		Ok,
		WindowOpen,
		TabChangeArrowPush,
		BEEP,
		WindowClose,
		MoveBuilding,
		Buy,
		Talk,
		Earthquake,
		GetExp,
		ActionMenuOpen,
		StartClick,
		DecPiece,
		MistClear,
		QuestBoardTap,
		Swipe,
		ExpandStrage,
		TapBalloon,
		GetItem,
		Harvest,
		HarvestTree,
		SwingTree,
		Felling,
		FallTree,
		MysteryMoveEnd,
		AppearItemPoint,
		Treasure,
		Plant,
		IrisIn,
		IrisOut,
		StartBuilding,
		SetFieldRidge,
		AddStock,
		TokiyomiStart,
		TokiyomiCorrect,
		TokiyomiFailed,
		TokiyomiClear,
		QuestClear,
		BottleTap,
		BottleSink,
		BottleOpen,
		QuestTitle,
		FishingStart1,
		FishingStart0,
		FishingEnd,
		SeiraiNoHokora,
		LvUp,
		AchievementStamp,
		AddOrb,
		MachineComplete,
		RemainsDisappear,
		ExpandArea,
		Mining,
		Lightning_1,
		Lightning_2,
		Tunder,
		CompleteBuild,
		BuildingOpen,
		AppearAn,
		CharaMove01,
		CharaMove02,
		AirShipArrival,
		Whistle,
		LetterClose,
		LetterOpen,
	}

	/// <summary>
	/// BGM（クリップは Sounds/Bgm/名前、シーンのBGMはシーン名）
	/// </summary>
	public enum BgmName
	{
		Title,
		AreaHome,
		AreaForest,
		AreaTown,
		AreaBeach,
		AreaMine,
		AreaRemains,
		MysteryMap,
		MysteryQuest,
	}

	const string PATH_SE = "Sounds/Se/";
	const string PATH_BGM = "Sounds/Bgm/";
	// SEの同時発音数
	const int SE_CHANNEL_COUNT = 8;

	AudioSource[] seSources;
	int nextChannel;
	SoundBgm bgm;

	void Awake()
	{
		seSources = new AudioSource[SE_CHANNEL_COUNT];
		for (int i = 0; i < SE_CHANNEL_COUNT; i++)
		{
			seSources[i] = gameObject.AddComponent<AudioSource>();
		}
	}

	SoundBgm Bgm
	{
		// Found once with FindObjectOfType and cached; searched again only while the cached
		// reference is null.
		get
		{
			if (bgm == null)
			{
				bgm = (SoundBgm)FindObjectOfType(typeof(SoundBgm));
			}
			return bgm;
		}
	}

	public AudioClip getSeAudioClip(SeName se)
	{
		return ResourceManager.Load<AudioClip>(PATH_SE + se);
	}

	public AudioClip getBgmAudioClip(BgmName name)
	{
		return ResourceManager.Load<AudioClip>(PATH_BGM + name);
	}

	public void PlaySe(SeName se, float volume = 1f, float pitch = 1f)
	{
		// None is -1 and has no clip, so it is skipped.
		if (se != SeName.None)
		{
			PlaySe(se.ToString(), volume, pitch);
		}
	}

	/// <summary>
	/// クリップ名でSEを鳴らす（空いているチャンネル、なければ順に使い回す）
	/// </summary>
	public void PlaySe(string name, float volume, float pitch)
	{
		if (PlayerDataCenter.Se == 0)
		{
			return;
		}
		// Uses the first idle channel; when all eight are busy, channels are taken in turn:
		// nextChannel 7 reuses channel 7 and moves on to 0, cutting off what it was playing.
		AudioSource source = System.Array.Find(seSources, s => !s.isPlaying);
		if (source == null)
		{
			source = seSources[nextChannel];
			nextChannel = (nextChannel + 1) % SE_CHANNEL_COUNT;
		}
		// The clip is loaded on every call; the path is Sounds/Se/ plus the name, for example
		// Sounds/Se/Ok.
		source.clip = ResourceManager.Load<AudioClip>(PATH_SE + name);
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
	}

	public void StopSe(SeName se)
	{
		StopSe(se.ToString());
	}

	public void StopSe(string name)
	{
		foreach (AudioSource source in seSources)
		{
			// Matching is by clip name, so every channel holding that clip is stopped, whether or
			// not it is still playing.
			if (source.clip != null && source.clip.name == name)
			{
				source.Stop();
			}
		}
	}

	public void StopSeAll()
	{
		foreach (AudioSource source in seSources)
		{
			source.Stop();
		}
	}

	/// <summary>
	/// 工房の製作中SE（工房のプレハブ名のSE）を止める
	/// </summary>
	public void StopMachineMakingSe(string prefabName)
	{
		// Relies on the making SE clip having the same name as the building prefab.
		StopSe(prefabName);
	}

	public bool checkSeClipPlaying(AudioClip clip)
	{
		return System.Array.Exists(seSources, s => s.isPlaying && s.clip != null && s.clip.name == clip.name);
	}

	/// <summary>
	/// 鳴っているSEの音量を変える
	/// </summary>
	public void changeAudioVolume(SeName se, float volume)
	{
		foreach (AudioSource source in seSources)
		{
			// Only channels now playing that SE change; the next PlaySe of it sets the volume
			// again.
			if (source.isPlaying && source.clip != null && source.clip.name == se.ToString())
			{
				source.volume = volume;
			}
		}
	}

	public void PlayBGM(BgmName name)
	{
		Bgm.Play(getBgmAudioClip(name));
	}

	public void StopBGM()
	{
		Bgm.Stop();
	}

	public void StopBGMImmediately()
	{
		Bgm.StopImmediately();
	}

	/// <summary>
	/// サブBGM（晴れ以外の天気の音）を止める。天気の音はBGMとして鳴らしていないので、止めるものはない
	/// </summary>
	public void StopSubBGMImmediately()
	{
	}

	/// <summary>
	/// アプリの中断中は全ての音を消す
	/// </summary>
	public void SetMute(bool mute)
	{
		// Mutes the SE channels on this object and the BGM sources on the SoundBgm object; muted
		// sources keep playing silently.
		foreach (AudioSource source in GetComponents<AudioSource>())
		{
			source.mute = mute;
		}
		foreach (AudioSource source in Bgm.GetComponents<AudioSource>())
		{
			source.mute = mute;
		}
	}
}

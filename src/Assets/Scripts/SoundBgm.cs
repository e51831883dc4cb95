/*
 * Cross-fades background music between two looping AudioSources added in Awake. Play moves the
 * current source to fadeOutSource through Stop and starts the new clip at volume 0 on the other
 * source. Update then lowers the fading source and raises the current one by the same step each
 * frame.
 */
using UnityEngine;

/// <summary>
/// BGMの再生（GameMainに付ける）
/// 2つのAudioSourceを使い、前のBGMをフェードアウトしながら次のBGMをフェードインする
/// BGMの設定（PlayerDataCenter.Bgm）がオフなら鳴らさない
/// </summary>
public class SoundBgm : MonoBehaviour
{
	const float DEFAULT_TIME_TO_FADE = 1.0f;
	const float DEFAULT_CROSS_FADE_RATIO = 1.0f;

	// 鳴っている（フェードイン中の）BGM
	public AudioSource CurrentAudioSource;
	// フェードにかける秒数
	public float TimeToFade = DEFAULT_TIME_TO_FADE;
	// 前のBGMの音量がこの値まで下がったら次のBGMのフェードインを始める（1で同時に始める）
	public float CrossFadeRatio = DEFAULT_CROSS_FADE_RATIO;

	AudioSource[] sources;
	AudioSource fadeOutSource;

	void Awake()
	{
		sources = new AudioSource[] { gameObject.AddComponent<AudioSource>(), gameObject.AddComponent<AudioSource>() };
		foreach (AudioSource source in sources)
		{
			source.loop = true;
		}
	}

	/// <summary>
	/// イベントで変えたフェードの設定を戻す
	/// </summary>
	public void BgmDefaultSetUp()
	{
		TimeToFade = DEFAULT_TIME_TO_FADE;
		CrossFadeRatio = DEFAULT_CROSS_FADE_RATIO;
	}

	public void Play(AudioClip clip)
	{
		if (PlayerDataCenter.Bgm == 0 || (CurrentAudioSource != null && CurrentAudioSource.clip == clip))
		{
			return;
		}
		Stop();
		// Picks whichever source is not fading out, so the old track can keep fading while the new
		// one plays.
		CurrentAudioSource = (sources[0] == fadeOutSource) ? sources[1] : sources[0];
		CurrentAudioSource.clip = clip;
		CurrentAudioSource.volume = 0f;
		CurrentAudioSource.Play();
	}

	/// <summary>
	/// フェードアウトして止める
	/// </summary>
	public void Stop()
	{
		if (CurrentAudioSource == null)
		{
			return;
		}
		if (fadeOutSource != null)
		{
			fadeOutSource.Stop();
		}
		fadeOutSource = CurrentAudioSource;
		CurrentAudioSource = null;
	}

	public void StopImmediately()
	{
		foreach (AudioSource source in sources)
		{
			source.Stop();
		}
		fadeOutSource = null;
		CurrentAudioSource = null;
	}

	void Update()
	{
		// Step is a fraction of full volume per frame: TimeToFade 1 with 0.02 s frames gives 0.02,
		// so a full fade takes 1 s; 0 or less fades at once.
		float step = (TimeToFade > 0f) ? Time.deltaTime / TimeToFade : 1f;
		if (fadeOutSource != null)
		{
			fadeOutSource.volume -= step;
			if (fadeOutSource.volume <= 0f)
			{
				fadeOutSource.Stop();
				fadeOutSource = null;
			}
		}
		// With CrossFadeRatio 1 the new track rises at once; with 0.5 it waits until the old one
		// is at half volume.
		if (CurrentAudioSource != null && (fadeOutSource == null || fadeOutSource.volume <= CrossFadeRatio))
		{
			CurrentAudioSource.volume = Mathf.Min(1f, CurrentAudioSource.volume + step);
		}
	}
}

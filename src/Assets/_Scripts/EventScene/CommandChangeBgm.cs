/*
 * Event command for background music: param[0] is a SoundManager.BgmName, param[1] the action and
 * param[2] the fade time in seconds. Action 0 stops the current track immediately and plays the
 * named clip. Action 1 fades the current track out.
 */
using UnityEngine;

public class CommandBgm : EventCommand
{
	//コマンド名
	public static readonly string Id = typeof(CommandBgm).Name.Replace(Tag, string.Empty);

	public enum BgmKind
	{
		PLAY,
		STOP
	}

	public override void Exec()
	{
		string kind = param[0];

		int beat = int.Parse(param[1]);

		float time = float.Parse(param[2]);
		

			// The name is parsed for both actions, so stopping also needs a valid BgmName.
			SoundManager.BgmName bgmName = (SoundManager.BgmName)System.Enum.Parse(typeof(SoundManager.BgmName), kind);

			SoundBgm test = CommonFunc.GetGameMain().GetComponent<SoundBgm>();
			AudioClip clip = CommonFunc.GetSoundManager().getBgmAudioClip(bgmName);

	
			switch (beat)
			{		
				case 0:
						test.StopImmediately();
						test.CrossFadeRatio = 1.0f;
						test.CurrentAudioSource = null;

						if (test.CurrentAudioSource != null)
						{
							test.CurrentAudioSource.volume = 0;
						}
						test.TimeToFade = time;

						test.Play(clip);
						break;
				case 1:

						test.TimeToFade = time;
						test.Stop();

						break;
				default:
						break;
			}

		Finish();
	}
}

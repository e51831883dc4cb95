// Stand-in for Unity (UnityEngine): legacy Animation with its states and clips, and the Animator. A play ends at once: the state played becomes the last one, and the animation counts as playing only in the frame of the call. No animation events are raised.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public float normalizedTime;
		public float length => clip.length;
	}

	public class Animation : Behaviour, IEnumerable
	{
		// Names of the clips the object carries (a prefab description lists them; a name played joins them); the first is the default clip.
		public string[] clips = new string[0];
		[NonSerialized] List<AnimationState> states;
		AnimationState last;
		int playedFrame = -1;

		List<AnimationState> States => states ??= clips.Select(n => NewState(n)).ToList();
		static AnimationState NewState(string name) => new AnimationState { name = name, clip = new AnimationClip { name = name } };

		public AnimationState this[string name] => States.Find(s => s.name == name);
		public AnimationClip clip => States.Count > 0 ? States[0].clip : null;
		public AnimationClip GetClip(string name) => this[name]?.clip;
		public int GetClipCount() => States.Count;
		public IEnumerator GetEnumerator() => States.GetEnumerator();

		public bool isPlaying => playedFrame == Time.frameCount;
		public bool IsPlaying(string name) => isPlaying && last.name == name;

		public bool Play() => clip != null && Play(clip.name);
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				States.Add(s = NewState(animation));
				clips = clips.Append(animation).ToArray();
			}
			s.normalizedTime = 0f;
			last = s;
			playedFrame = Time.frameCount;
			return true;
		}

		public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers)
		{
			Play(animation);
			return last;
		}

		public void Stop() => playedFrame = -1;
		public void Rewind() { foreach (AnimationState s in States) s.normalizedTime = 0f; }
	}

	public struct AnimatorStateInfo
	{
		public float length;
	}

	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => default;
	}
}

// Stand-in for Unity's engine: legacy animation. Clips have no curves, only a name, a length, a wrap mode and
// events; the Animation component plays one, queues the next and calls each event's function when its time passes.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Loop = 2
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt)
		{
			events.Add(evt);
		}
	}

	public class Animation : Component
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		List<string> queue = new List<string>();
		internal string playing;
		float time;

		public void AddClip(AnimationClip clip, string newName)
		{
			clips[newName] = clip;
		}

		public void Play(string animation)
		{
			queue.Clear();
			playing = clips.ContainsKey(animation) ? animation : null;
			time = 0;
		}

		public void PlayQueued(string animation)
		{
			if (playing == null)
			{
				Play(animation);
			}
			else
			{
				queue.Add(animation);
			}
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
		}

		/// <summary>
		/// Sample does nothing in this stub, whereas Unity's Animation.Sample applies the current
		/// state of the playing clips to the object.
		/// </summary>
		public void Sample()
		{
		}

		public void Stop()
		{
			queue.Clear();
			playing = null;
		}

		internal void Step()
		{
			if (playing == null)
			{
				return;
			}
			AnimationClip clip = clips[playing];
			float from = time;
			time += Time.deltaTime;
			foreach (AnimationEvent evt in clip.events)
			{
				if (evt.time > from && evt.time <= time)
				{
					Engine.SendMessage(gameObject, evt.functionName, null);
				}
			}
			if (time < clip.length)
			{
				return;
			}
			if (clip.wrapMode == WrapMode.Loop)
			{
				time -= clip.length;
			}
			else if (queue.Count > 0)
			{
				string next = queue[0];
				queue.RemoveAt(0);
				playing = next;
				time = 0;
			}
			else
			{
				playing = null;
			}
		}
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve
	{
		Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		/// <summary>
		/// Evaluate interpolates linearly between neighbouring keys, whereas Unity evaluates a
		/// cubic curve through each key's tangents, so values between keys differ from Unity's.
		/// </summary>
		public float Evaluate(float time)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				if (time < keys[i].time)
				{
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, Mathf.InverseLerp(keys[i - 1].time, keys[i].time, time));
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}

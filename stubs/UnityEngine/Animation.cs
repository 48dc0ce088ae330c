// Stand-in for the Unity engine (UnityEngine): legacy animation. No clips exist, so nothing ever plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		ClampForever = 8,
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationState
	{
		public float speed { get; set; }

		public AnimationState() { speed = 1f; }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states_ = new Dictionary<string, AnimationState>();

		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		public bool isPlaying { get { return false; } }

		/// <summary>
		/// An unknown name gives a new state with speed 1, kept for that name, in this stub; Unity
		/// gives null.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states_.TryGetValue(name, out s)) states_[name] = s = new AnimationState();
				return s;
			}
		}

		public bool Play() { return false; }
		public bool Play(string animation) { return false; }
		public void Stop() { }
		public bool IsPlaying(string name) { return false; }
		public void CrossFade(string animation) { }
		public void CrossFade(string animation, float fadeLength) { }
		public AnimationClip GetClip(string name) { return null; }
	}
}

// Stand-in for the Unity engine (UnityEngine): audio sources and clips. No sound is made; a source
// keeps its play position against the scaled game time (Time.time).
namespace UnityEngine
{
	public enum AudioType
	{
		UNKNOWN,
		MPEG,
	}

	// A blank placeholder clip: a name and a length in seconds.
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		AudioClip clip_;
		bool playing_;
		float pos_;		// position when stopped or paused, or when the play started
		float start_;	// Time.time at which pos_ held

		public bool loop { get; set; }
		public bool playOnAwake { get; set; }
		public float volume { get; set; }

		public AudioSource()
		{
			playOnAwake = true;
			volume = 1f;
		}

		// A new clip stops the source and rewinds it.
		public AudioClip clip
		{
			get { return clip_; }
			set
			{
				if ((object)value == (object)clip_) return;
				clip_ = value;
				playing_ = false;
				pos_ = 0f;
			}
		}

		// The play position; a clip that has run out stays at its end.
		public float time
		{
			get
			{
				if (!playing_) return pos_;
				float t = pos_ + (Time.time - start_);
				if (clip_ == null) return t;
				if (loop) return clip_.length > 0f ? t % clip_.length : 0f;
				return t < clip_.length ? t : clip_.length;
			}
			set
			{
				pos_ = value < 0f ? 0f : value;
				start_ = Time.time;
			}
		}

		public bool isPlaying
		{
			get { return playing_ && clip_ != null && (loop || time < clip_.length); }
		}

		// Plays from the start when already playing or at the end, else from the kept position.
		public void Play()
		{
			if (clip_ == null) return;
			if (playing_ || (!loop && pos_ >= clip_.length)) pos_ = 0f;
			start_ = Time.time;
			playing_ = true;
		}

		public void Pause()
		{
			pos_ = time;
			playing_ = false;
		}

		public void Stop()
		{
			pos_ = 0f;
			playing_ = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}

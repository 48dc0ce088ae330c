// Stand-in for the Unity engine (UnityEngine): web requests. There is no network; a file:// address
// is looked up on disk at once.
using System.IO;

namespace UnityEngine
{
	public class WWWForm
	{
	}

	public class WWW
	{
		const string FilePrefix = "file://";

		public string url { get; private set; }
		public bool isDone { get { return true; } }
		public string error { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			if (url == null || !url.StartsWith(FilePrefix))
				error = "no network";
			else if (!File.Exists(url.Substring(FilePrefix.Length)))
				error = "file not found: " + url;
		}

		public WWW(string url, WWWForm form) : this(url)
		{
		}

		// A blank clip named after the file.
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
		{
			return new AudioClip(Path.GetFileNameWithoutExtension(url), 0f);
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): Application. Scenes are not loaded (the engine's
// scenes are not written); Quit saves PlayerPrefs and raises isQuitRequested (the stand-in's own),
// which the host reads to end the run.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; }
		public static bool isQuitRequested { get; private set; }

		// UNITY_PERSISTENT_DATA_PATH, or ~/.local/share/game-player when unset; created if missing.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-player");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevelAdditive(string name) { Debug.Log("LoadLevelAdditive: " + name + " (not loaded)"); }

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			Debug.Log("LoadLevelAdditiveAsync: " + name + " (not loaded)");
			return new AsyncOperation();
		}

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static void Quit()
		{
			PlayerPrefs.Save();
			isQuitRequested = true;
		}

		internal static void Reset() { isQuitRequested = false; }
	}
}

// Stand-in for the Unity engine (UnityEngine): Resources and TextAsset. A data file is
// Resources/<path>.txt beside the built assembly; every other asset is missing art, given as a
// blank placeholder GameObject that is not in the scene.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; private set; }

		internal TextAsset(string name, string text)
		{
			this.name = name;
			this.text = text;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (!s_loaded.TryGetValue(path, out asset) || !asset) {
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
				string name = path.Substring(path.LastIndexOf('/') + 1);
				if (File.Exists(file)) asset = new TextAsset(name, File.ReadAllText(file));
				else if (systemTypeInstance == typeof(TextAsset)) return null;
				else asset = new GameObject(name, false);
				s_loaded[path] = asset;
			}
			return systemTypeInstance == typeof(TextAsset) && !(asset is TextAsset) ? null : asset;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		internal static void Reset()
		{
			foreach (Object asset in s_loaded.Values) asset.Forget();
			s_loaded.Clear();
		}
	}
}

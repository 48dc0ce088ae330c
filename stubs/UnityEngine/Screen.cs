// Stand-in for the Unity engine (UnityEngine): the screen, a fixed 960 x 640.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}

// Stand-in for the Unity engine (UnityEngine): the mouse (or one touch) and the keys. The host feeds
// them through SetMouse and SetKeyUp (the stand-in's own); they hold for the next frame only.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
	}

	public static class Input
	{
		static bool s_held, s_down, s_up, s_escapeUp;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButton(int button) { return button == 0 && s_held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }
		public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Escape && s_escapeUp; }

		// Host side: the pointer's position and whether it is pressed; Down/Up follow from the change.
		public static void SetMouse(Vector3 position, bool pressed)
		{
			mousePosition = position;
			if (pressed && !s_held) s_down = true;
			if (!pressed && s_held) s_up = true;
			s_held = pressed;
		}

		// Host side: a key released.
		public static void SetKeyUp(KeyCode key) { if (key == KeyCode.Escape) s_escapeUp = true; }

		internal static void EndFrame() { s_down = s_up = s_escapeUp = false; }

		internal static void Reset()
		{
			EndFrame();
			s_held = false;
			mousePosition = Vector3.zero;
		}
	}
}

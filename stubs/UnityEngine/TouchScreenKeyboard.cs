// Stand-in for the Unity engine (UnityEngine): the on-screen keyboard. It closes at once, giving back
// the text it was opened with.
namespace UnityEngine
{
	public enum TouchScreenKeyboardType
	{
		Default,
		NumberPad,
	}

	public class TouchScreenKeyboard
	{
		public string text { get; set; }
		public bool done { get { return true; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			TouchScreenKeyboard k = new TouchScreenKeyboard();
			k.text = text;
			return k;
		}
	}
}

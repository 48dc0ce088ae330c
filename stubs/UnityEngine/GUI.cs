// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI and GUIText. Nothing is drawn
// and no button is ever pressed.
namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight,
		MiddleLeft, MiddleCenter, MiddleRight,
		LowerLeft, LowerCenter, LowerRight,
	}

	public enum TextAlignment
	{
		Left, Center, Right,
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		GUIStyleState normal_ = new GUIStyleState();

		public int fontSize { get; set; }
		public GUIStyleState normal { get { return normal_; } set { normal_ = value; } }
	}

	public class GUISkin : Object
	{
		GUIStyle box_ = new GUIStyle(), button_ = new GUIStyle(), scrollView_ = new GUIStyle(), textField_ = new GUIStyle();

		public GUIStyle box { get { return box_; } set { box_ = value; } }
		public GUIStyle button { get { return button_; } set { button_ = value; } }
		public GUIStyle scrollView { get { return scrollView_; } set { scrollView_ = value; } }
		public GUIStyle textField { get { return textField_; } set { textField_ = value; } }
	}

	public sealed class GUILayoutOption
	{
	}

	public static class GUI
	{
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		/// <summary>
		/// The scroll position comes back unchanged, as does the text from TextField; Unity returns
		/// the position or text after the user's scrolling or typing.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void FlexibleSpace() { }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return false; }
		public static bool RepeatButton(string text, GUIStyle style, params GUILayoutOption[] options) { return false; }
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return text; }
		/// <summary>
		/// Width and Height ignore the size and give an empty option, whereas Unity's option
		/// carries the size into the layout.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

	public class GUIText : Behaviour
	{
		Material material_ = new Material(Shader.Find("GUI/Text Shader"));

		public string text { get; set; }
		public Material material { get { return material_; } set { material_ = value; } }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
	}
}

// Stand-in for the Unity engine's immediate GUI, screen and input: each frame keeps a list of what was drawn
// (texture names as [name], texts) for the start program to print and for tests to read; typed characters go to
// the focused text field.
namespace UnityEngine {
	public enum ScaleMode { StretchToFill }

	public enum KeyCode { Backspace, Return, Escape, UpArrow, DownArrow, KeypadEnter, F2, F8 }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) {
			return Host.down.Contains(key);
		}
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
		public static bool showCursor = true;
	}

	public class GUIContent {
		public string text;

		public GUIContent(string text) {
			this.text = text;
		}
	}

	public class GUIStyle {
		/// <summary>
		/// Ten pixels a character, one line 25 pixels high.
		/// </summary>
		public Vector2 CalcSize(GUIContent content) {
			return new Vector2(content.text.Length * 10, 25);
		}
	}

	public static class GUI {
		public static Color color = new Color(1, 1, 1, 1);
		internal static string focused = "";
		static string nextName = "";

		static void Show(string text) {
			if (!string.IsNullOrEmpty(text)) Host.Drawn.Add(text);
			nextName = "";
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill) {
			Show("[" + image.name + "]");
		}

		public static void Label(Rect position, Texture image) {
			DrawTexture(position, image);
		}

		public static void Label(Rect position, string text, GUIStyle style = null) {
			Show(text);
		}

		public static void Box(Rect position, string text, GUIStyle style = null) {
			Show(text);
		}

		public static string TextField(Rect position, string text, GUIStyle style) {
			return TextField(position, text, -1, style);
		}

		/// <summary>
		/// The focused field takes the characters typed since the last frame; Backspace deletes, maxLength caps.
		/// </summary>
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) {
			text = text ?? "";
			if (nextName != "" && nextName == focused) {
				foreach (char c in Host.typed) {
					if (c == '\b') {
						if (text.Length > 0) text = text.Substring(0, text.Length - 1);
					} else if (maxLength < 0 || text.Length < maxLength) {
						text += c;
					}
				}
				Host.typed = "";
			}
			Show(text + "_");
			return text;
		}

		public static void SetNextControlName(string name) {
			nextName = name;
		}

		public static void FocusControl(string name) {
			focused = name;
		}

		public static string GetNameOfFocusedControl() {
			return focused;
		}
	}
}

// Stand-in for the Unity engine: immediate-mode GUI and the touch keyboard. Nothing is drawn: a
// Label keeps its text for the host, and a text field takes the text typed this frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, MiddleCenter }
	public enum TouchScreenKeyboardType { Default, EmailAddress }

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { alignment = other.alignment; fontSize = other.fontSize; }
	}

	public class GUISkin
	{
		public GUIStyle textField = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static List<string> rotulos = new List<string>();

		public static void Label(Rect position, string text) => rotulos.Add(text);
		public static string TextField(Rect position, string text, int maxLength) => Digitar(text, maxLength);
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) => Digitar(text, maxLength);
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength) => Digitar(password, maxLength);
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style) => Digitar(password, maxLength);
		public static void SetNextControlName(string name) { }
		public static void FocusControl(string name) { }

		// Applies this frame's typed text ('\b' deletes) and cuts to the limit.
		internal static string Digitar(string text, int maxLength)
		{
			foreach (char c in Input.inputString)
				text = c == '\b' ? text.Substring(0, System.Math.Max(0, text.Length - 1)) : text + c;
			return text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}
	}

	public class TouchScreenKeyboard
	{
		public string text;
		public bool active = true;
		internal static TouchScreenKeyboard aberto;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			if (aberto != null)
				aberto.active = false;
			return aberto = new TouchScreenKeyboard { text = text };
		}

		internal static void Digitar()
		{
			if (aberto != null && aberto.active)
				aberto.text = GUI.Digitar(aberto.text, int.MaxValue);
		}
	}
}

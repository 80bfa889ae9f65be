// Stand-in for the Unity engine: Input, Time, Screen and Application. The host sets the input
// (axes, keys, buttons, pointer, touches, tilt, typed text); the frame clears what lasts one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Space, C, F, Q, R, Escape, F1 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, LinuxPlayer, Android }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static Dictionary<string, float> eixos = new Dictionary<string, float>();
		static HashSet<KeyCode> teclas = new HashSet<KeyCode>(), teclasDown = new HashSet<KeyCode>(), teclasUp = new HashSet<KeyCode>();
		static bool[] botoes = new bool[3], botoesDown = new bool[3], botoesUp = new bool[3];
		public static Vector3 mousePosition, acceleration;
		public static Touch[] touches = new Touch[0];
		public static string inputString = "";

		/// <summary>
		/// An axis that was never set reads 0 in this stub, whereas Unity throws for an axis that
		/// is not set up.
		/// </summary>
		public static float GetAxis(string axisName) => eixos.TryGetValue(axisName, out float v) ? v : 0;
		public static bool GetKey(KeyCode key) => teclas.Contains(key);
		public static bool GetKeyDown(KeyCode key) => teclasDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => teclasUp.Contains(key);
		public static bool GetMouseButton(int button) => botoes[button];
		public static bool GetMouseButtonDown(int button) => botoesDown[button];
		public static bool GetMouseButtonUp(int button) => botoesUp[button];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];

		// For the host.
		public static void Apertar(KeyCode k) { teclas.Add(k); teclasDown.Add(k); }
		public static void Soltar(KeyCode k) { teclas.Remove(k); teclasUp.Add(k); }
		public static void Apertar(int botao) { botoes[botao] = botoesDown[botao] = true; }
		public static void Soltar(int botao) { botoes[botao] = false; botoesUp[botao] = true; }

		internal static void LimparQuadro()
		{
			teclasDown.Clear();
			teclasUp.Clear();
			botoesDown = new bool[3];
			botoesUp = new bool[3];
			inputString = "";
		}

		internal static void Limpar()
		{
			LimparQuadro();
			eixos.Clear();
			teclas.Clear();
			botoes = new bool[3];
			mousePosition = acceleration = Vector3.zero;
			touches = new Touch[0];
		}
	}

	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime = 0.02f, time, timeScale = 1;
		public static int frameCount;
	}

	public static class Screen
	{
		/// <summary>
		/// These are a fixed 1280x720 here, unlike Unity, which reports the real screen or window
		/// size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName = "";
		public static bool saiu;

		public static bool isMobilePlatform => platform == RuntimePlatform.Android;
		/// <summary>
		/// Only the name is recorded here, whereas Unity actually loads the scene and destroys the
		/// current scene's objects.
		/// </summary>
		public static void LoadLevel(string name) { loadedLevelName = name; }
		/// <summary>
		/// This only sets a flag that the host can read, whereas a Unity player would close.
		/// </summary>
		public static void Quit() { saiu = true; }
	}
}

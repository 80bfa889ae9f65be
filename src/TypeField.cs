/*
 * Turns a clicked TextMesh into an input field on the login and registration screens. A click
 * stores this object's name in the static pressed, which all instances share, so only the
 * last-clicked field draws an input control. Each OnGUI pass reads an IMGUI field, or on Android a
 * touch keyboard, and strips '|' and ';'. It then mirrors the text into the TextMesh, as asterisks
 * for password fields, with a blinking '|' cursor. Input stops when CameraMenuMoviment.cameraPos
 * leaves those screens.
 */
using UnityEngine;

public class TypeField: MonoBehaviour 
{
	public string texto = string.Empty;
	TextMesh textComponent;
	bool type;
	
	private static string pressed;
	
	float nextCursorTimeToBeOn;
	float nextCursorTimeToBeOff;
	
	GUIStyle style;
	
	/// <summary>
	/// Opened once per click and kept, so that later passes keep reading its text.
	/// </summary>
	TouchScreenKeyboard keyboard;
	public bool clicked;

	void Start ()
	{
		textComponent = GetComponent<TextMesh>();
		nextCursorTimeToBeOn = Time.time + 1.0f;	
	}

	void Update()
	{
		if (CameraMenuMoviment.cameraPos != "Logar-se" && CameraMenuMoviment.cameraPos != "Cadastro") 
			type = false;
	}

	void OnMouseDown() 
	{
		pressed = this.name;
		type = true;
		clicked = true;
	}
	
	void OnGUI()
	{
		// Rebuilt on every OnGUI call; only the login fields pass it to their controls.
		style = new GUIStyle(GUI.skin.textField);
		style.alignment = TextAnchor.MiddleCenter;
		style.fontSize = 25;	

		if (CameraMenuMoviment.cameraPos == "Logar-se" && type)
		{
			if (name == "Login_txt" && pressed == "Login_txt")
			{
				GUI.SetNextControlName("login");

				if (Application.platform == RuntimePlatform.Android)
					openKeyBoard();
				else
					texto = GUI.TextField (new Rect (0, -55, 300, 55), texto, 16, style);

				GUI.FocusControl("login");
			}
			else if (name == "Senha_txt" && pressed == "Senha_txt")
			{	
				GUI.SetNextControlName("pass");

				if (Application.platform == RuntimePlatform.Android)
					openKeyBoard();
				else
					texto = GUI.PasswordField (new Rect (0, -55, 300, 55), texto, "*"[0], 16, style);

				GUI.FocusControl("pass");
			}

			// Only one separator is removed per pass. If both appear, '|' goes first and ';' goes
			// on a later pass.
			if (texto.Contains ("|")) 
				texto = texto.Replace ("|", string.Empty);
			else if (texto.Contains (";")) 
				texto = texto.Replace (";", string.Empty);

			// This plain text stays on screen whenever setSlashCursor takes neither blink branch.
			if (name == "Senha_txt")
				textComponent.text = getStringCriptografada (texto);
			else
				textComponent.text = texto;

			if (name == "Login_txt" && pressed == "Login_txt")
				StaticLogin.login = texto;
			else if (name == "Senha_txt" && pressed == "Senha_txt")
				StaticLogin.senha = texto;

			setSlashCursor();
		}
		else if (CameraMenuMoviment.cameraPos == "Cadastro" && type)
		{
			if (name == "NomeCadastrar_txt" && pressed == "NomeCadastrar_txt")
			{
				GUI.SetNextControlName("NomeCadastrar_txt");

				if (Application.platform == RuntimePlatform.Android)
					openKeyBoard();
				else
					texto = GUI.TextField (new Rect (0, -55, 300, 55), texto, 16);

				GUI.FocusControl("NomeCadastrar_txt");
			}
			else if (name == "EmailCadastrar_txt" && pressed == "EmailCadastrar_txt")
			{
				GUI.SetNextControlName("EmailCadastrar_txt");

				if (Application.platform == RuntimePlatform.Android)
					openKeyBoard(TouchScreenKeyboardType.EmailAddress);
				else
					texto = GUI.TextField (new Rect (0, -55, 300, 55), texto, 60);

				GUI.FocusControl("EmailCadastrar_txt");
			}
			else if (name == "SenhaCadastrar_txt" && pressed == "SenhaCadastrar_txt")
			{
				GUI.SetNextControlName("SenhaCadastrar_txt");

				if (Application.platform == RuntimePlatform.Android)
					openKeyBoard();
				else
					texto = GUI.PasswordField (new Rect (0, -55, 300, 55), texto, "*"[0], 16);

				GUI.FocusControl("SenhaCadastrar_txt");
			}
			else if (name == "ConfirmarSenhaCadastrar_txt" && pressed == "ConfirmarSenhaCadastrar_txt")
			{
				GUI.SetNextControlName("ConfirmarSenhaCadastrar_txt");

				if (Application.platform == RuntimePlatform.Android)
					openKeyBoard();
				else
					texto = GUI.PasswordField (new Rect (0, -55, 300, 55), texto, "*"[0], 16);

				GUI.FocusControl("ConfirmarSenhaCadastrar_txt");
			}

			if (texto.Contains ("|")) 
				texto = texto.Replace ("|", string.Empty);
			else if (texto.Contains (";")) 
				texto = texto.Replace (";", string.Empty);

			if (name == "SenhaCadastrar_txt" || name == "ConfirmarSenhaCadastrar_txt")
				textComponent.text = getStringCriptografada (texto);
			else
				textComponent.text = texto;

			setSlashCursor();
		}
	}
	
	void setSlashCursor()
	{
		if (pressed == this.name) 
		{
			// While Time.time is before the on-time, the cursor shows and the off-time is pushed
			// 0.65 s ahead. After the on-time the cursor is hidden until the off-time, when the
			// on-time is set 0.65 s ahead. From Start this gives 1 s on, then roughly 0.65 s off
			// and 0.65 s on.
			if (Time.time < nextCursorTimeToBeOn) 
			{
				nextCursorTimeToBeOff = Time.time + 0.65f;
				
				if (name == "Senha_txt" || name == "SenhaCadastrar_txt" || name == "ConfirmarSenhaCadastrar_txt")
					textComponent.text = getStringCriptografada (texto) + "|";
				else
					textComponent.text = texto + "|";
			} 
			else if (Time.time > nextCursorTimeToBeOff) 
			{
				nextCursorTimeToBeOn = Time.time + 0.65f;
				
				if (name == "Senha_txt" || name == "SenhaCadastrar_txt" || name == "ConfirmarSenhaCadastrar_txt")
					textComponent.text = getStringCriptografada (texto);
				else
					textComponent.text = texto;
			}
		} 
		else
		{
			if (name == "Senha_txt" || name == "SenhaCadastrar_txt" || name == "ConfirmarSenhaCadastrar_txt")
				textComponent.text = getStringCriptografada (texto);
			else
				textComponent.text = texto;
		}
	}

	public string getStringCriptografada(string txt)
	{
		// Returns one '*' per character, so "abc" gives "***" and an empty string gives an empty
		// string.
		string stringCriptografada = string.Empty;

		for (int a = 0; a < txt.Length; a++)
			stringCriptografada += "*";

		return stringCriptografada;
	}

	public void openKeyBoard()
	{
		// Opens only once per click. Each later call replaces texto with keyboard.text, which
		// starts empty.
		if (clicked) 
		{
			clicked = false;
			keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default);
		}

		if (keyboard != null)
			texto = keyboard.text;
	}

	public void openKeyBoard(TouchScreenKeyboardType type)
	{
		if (clicked) 
		{
			clicked = false;
			keyboard = TouchScreenKeyboard.Open (string.Empty, type);
		}

		if (keyboard != null)
			texto = keyboard.text;
	}
}

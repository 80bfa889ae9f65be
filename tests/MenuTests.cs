/*
 * Clicks the menu buttons one after another on a single menu and checks where the camera goes,
 * which scene is loaded, when the application quits and how a button's color reacts to the mouse.
 */
using UnityEngine;
using Xunit;

// Menu navigation through Bt_pressed and CameraMenuMoviment.
public class MenuTests : Teste
{
	[Fact]
	public void BotoesMovemACameraCarregamCenasESaem()
	{
		Program.MontarMenu();
		Cena.Quadro();
		GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
		Vector3 ponto = GameObject.Find("placa/cameraPosition/point6").transform.position;
		float antes = (camera.transform.position - ponto).magnitude;
		Program.Clicar("placa/botoes/Cadastro");
		// A click stops the camera's Animator and starts a move toward point6 that ends within 150
		// frames, facing yaw 270.
		Assert.False(camera.GetComponent<Animator>().enabled);
		Assert.InRange((camera.transform.position - ponto).magnitude, 0.1f, antes - 0.1f);
		Cena.Quadros(150);
		Assert.InRange((camera.transform.position - ponto).magnitude, 0, 0.1f);
		Assert.Equal(270, camera.transform.eulerAngles.y, 1);

		GameObject lista = GameObject.Find("Canvas/Lista_Estado");
		Assert.False(lista.activeSelf);
		Program.Clicar("placa/Cadastro_/Cadastrando/Estado_txt");
		Assert.True(lista.activeSelf);
		Program.Clicar("placa/botoes/Logar-se");
		Assert.False(lista.activeSelf);

		Program.Clicar("placa/botoes/mod_Simulador");
		Assert.Equal("ModuloDeDirecao", Application.loadedLevelName);
		Program.Clicar("placa/botoes/Sair");
		Assert.True(Application.saiu);
		Application.saiu = false;
		// Escape quits just as Sair does.
		Input.Apertar(KeyCode.Escape);
		Cena.Quadro();
		Assert.True(Application.saiu);

		TextMesh texto = Texto("placa/botoes/Prova");
		Color original = texto.color;
		// Hover turns the button yellow and a press red; leaving restores the first color, and on
		// Android hover changes nothing.
		texto.gameObject.SendMessage("OnMouseEnter");
		Assert.Equal(new Color(1, 1, 0), texto.color);
		texto.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(new Color(1, 0, 0), texto.color);
		texto.gameObject.SendMessage("OnMouseExit");
		Assert.Equal(original, texto.color);
		Application.platform = RuntimePlatform.Android;
		texto.gameObject.SendMessage("OnMouseEnter");
		Assert.Equal(original, texto.color);
	}
}

/*
 * Checks single scripts one by one, each on objects built for it alone, feeding them engine
 * messages, touches, clicks or platform changes and running frames before each assertion.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The checkpoint exercise, touch look-around, tap to continue, font size and the
// states list.
public class CenasSimplesTests : Teste
{
	[Fact]
	public void CheckPointConcluidoSoEmPontoMortoNaZonaBoaSemBatida()
	{
		GameObject bom = Objeto("bom", null, "checkPoint_good"), ruim = Objeto("ruim", null, "checkPoint_bad");
		// The CheckPointCollider sits on the car object itself, so SendMessage on the car reaches
		// it, and its car field points back to the same object.
		CheckPointCollider Checkpoint(out CarController carro)
		{
			GameObject o = Objeto("carro", null, "Player");
			o.AddComponent<Rigidbody>();
			carro = o.AddComponent<CarController>();
			CheckPointCollider c = o.AddComponent<CheckPointCollider>();
			c.car = carro;
			return c;
		}
		CheckPointCollider cp = Checkpoint(out CarController car);
		// In first gear, being in the good zone and touching it does not complete the checkpoint;
		// touching the good zone is also not taken as a crash.
		car.marcha = 1;
		cp.gameObject.SendMessage("OnTriggerStay", bom.AddComponent<BoxCollider>());
		cp.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = bom });
		Cena.Quadro();
		Assert.False(cp.concluido);

		// In neutral but still inside the bad zone nothing completes; leaving it does, with lose
		// staying false.
		car.marcha = 0;
		cp.gameObject.SendMessage("OnTriggerStay", ruim.AddComponent<BoxCollider>());
		Cena.Quadro();
		Assert.False(cp.concluido);

		cp.gameObject.SendMessage("OnTriggerExit", ruim.GetComponent<BoxCollider>());
		Cena.Quadro();
		Assert.True(cp.concluido);
		Assert.False(cp.lose);

		CheckPointCollider batido = Checkpoint(out _);
		// A second car that hits another object before reaching the good zone ends with lose set
		// and the checkpoint not completed.
		batido.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = Objeto("muro") });
		batido.gameObject.SendMessage("OnTriggerStay", bom.GetComponent<BoxCollider>());
		Cena.Quadro();
		Assert.True(batido.lose);
		Assert.False(batido.concluido);
	}

	[Fact]
	public void CameraTurnGiraComODedo()
	{
		GameObject camera = Objeto("camera");
		camera.transform.rotation = Quaternion.Euler(10, 20, 0);
		camera.AddComponent<CameraTurn>();
		Cena.Quadro();
		// The finger moves by half the screen on both axes: the expected angles put yaw at 20 + 70
		// = 90 and pitch at 10 - 55 = -45, read back as 315.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(100, 100) } };
		Cena.Quadro();
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(100 + Screen.width / 2, 100 + Screen.height / 2) } };
		Cena.Quadro();
		Vector3 angulos = camera.transform.eulerAngles;
		Assert.Equal(315, angulos.x, 2);
		Assert.Equal(90, angulos.y, 2);
	}

	[Fact]
	public void TapToContinuePausaAteUmClique()
	{
		GameObject tap = Objeto("tap");
		GameObject fundo = Objeto("fundo", tap.transform);
		tap.AddComponent<Tap_To_Continue>().PAUSE = true;
		Cena.Quadros(2);
		Assert.Equal(0, Time.timeScale);
		Assert.True(fundo.activeSelf);

		// A click on button 0 resumes time and hides the background child.
		Input.Apertar(0);
		Input.Soltar(0);
		Cena.Quadros(2);
		Assert.Equal(1, Time.timeScale);
		Assert.False(fundo.activeSelf);
	}

	[Fact]
	public void AjustFontSizePorPlataforma()
	{
		Text texto = Objeto("texto").AddComponent<Text>();
		texto.gameObject.AddComponent<AjustFontSize>();
		Cena.Quadro();
		// The default platform gives 18 and Android 28.
		Assert.Equal(18, texto.fontSize);
		Application.platform = RuntimePlatform.Android;
		Cena.Quadro();
		Assert.Equal(28, texto.fontSize);
	}

	[Fact]
	public void FillHudListUmaCopiaPorEstado()
	{
		GameObject item = Objeto("item");
		item.AddComponent<RectTransform>();
		Objeto("nome", item.transform).AddComponent<Text>();
		GameObject painel = Objeto("painel");
		Scrollbar barra = Objeto("Scrollbar", painel.transform).AddComponent<Scrollbar>();
		GameObject lista = Objeto("lista", Objeto("conteudo", painel.transform).transform);
		fill_hudList fill = lista.AddComponent<fill_hudList>();
		fill.prefab = item;
		fill.cidade = new[] { "SP", "RJ" };
		Cena.Quadro();
		// The list itself has no RectTransform, so the count of 2 is just the two copies, one per
		// state, each with its state's name in its child Text.
		Assert.Equal(2, lista.GetComponentsInChildren<RectTransform>().Length);
		Assert.Equal("SP", lista.transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
		Assert.Equal("RJ", lista.transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
		// The prefab's own Text stays empty, so the copies were filled, not the prefab.
		Assert.Equal("", item.GetComponentsInChildren<Text>()[0].text);
		// The Scrollbar under the panel is set to 1.
		Assert.Equal(1, barra.value);
	}
}

/*
 * Builds a car and its camera rig by hand, then drives them with scripted keys and axis values
 * over whole frames, checking gear, wheel torques, steering and camera state. MontarCarro fills
 * every reference the CarController and CarCamera get here, so each test calls it first, on the
 * scene the base constructor has just cleared. Tecla gives one tap inside a single frame, while
 * held controls such as Q and Space stay down from Apertar until Soltar.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The car, its gear stick, its cameras and the VR viewer over the network, in a scene
// as the engine gives them.
public class CarroTests : Teste
{
	CarController carro;
	CarCamera camera;

	void MontarCarro()
	{
		GameObject o = Objeto("carro", null, "Player");
		o.AddComponent<Rigidbody>();
		o.AddComponent<AudioSource>();
		carro = o.AddComponent<CarController>();
		// Indexed by gear: the test later expects 300 * 0.5 = 150 in first gear at half throttle,
		// and -250 in reverse at full throttle.
		carro.motorPower = new[] { 0, 300, 250, 200, 150, 100 };
		carro.speedLimit = new[] { 10, 20, 40, 60, 80, 100 };
		// Each wheel is a model object and a WheelCollider object, both children of the car, so
		// GetComponentsInChildren on the car finds all four colliders.
		WheelCollider Roda(string nome, out Transform modelo)
		{
			modelo = Objeto("pnel" + nome, o.transform).transform;
			return Objeto("wheel" + nome, o.transform).AddComponent<WheelCollider>();
		}
		carro.wheelFE = Roda("FE", out carro.pnelFE);
		carro.wheelFD = Roda("FD", out carro.pnelFD);
		carro.wheelRE = Roda("RE", out carro.pnelRE);
		carro.wheelRD = Roda("RD", out carro.pnelRD);
		carro.volante = Objeto("volante", o.transform).transform;
		carro.speedTXT = Objeto("velocidade").AddComponent<Text>();
		carro.embreagem_icon = Objeto("embreagem").AddComponent<RectTransform>();
		carro.freio_icon = Objeto("freio").AddComponent<RectTransform>();
		carro.acelerador_icon = Objeto("acelerador").AddComponent<RectTransform>();

		GameObject c = Objeto("camera");
		c.AddComponent<Camera>();
		c.AddComponent<NetworkView>();
		camera = c.AddComponent<CarCamera>();
		// The camera is expected to start parented to cameraPos[0], the cockpit; the chase view is
		// measured from cameraPos[1], one unit above the car's origin.
		camera.cameraPos = new[] { Objeto("cockpit", o.transform).transform, Objeto("perseguicao", o.transform).transform };
		camera.cameraPos[1].localPosition = new Vector3(0, 1, 0);
		camera.defaultPos = Objeto("frente", o.transform).transform;
		camera.defaultPos.localPosition = new Vector3(0, 1, 10);
		camera.head = Objeto("cabeca");
		camera.volante = carro.volante.gameObject;
		camera.cameraRV = Objeto("cameraRV");
		camera.msgErro = Objeto("msgErro");
		camera.connectingWindows = Objeto("conectando");
		camera.inputIPWindows = Objeto("digitarIP");
		camera.menuWindows = Objeto("menu");
		camera.infoScreen = Objeto("info");
		camera.win_driveOption = Objeto("opcoes");
		camera.ipInput = Objeto("ip").AddComponent<Text>();
		// A loopback port that was free when probed, so the server started in one test does not
		// collide with another test's port.
		camera.PORT = PortaLivre();
		// These start hidden so the tests can see them switched on: infoScreen by the server,
		// connectingWindows by a connection attempt and msgErro by a failed one.
		foreach (GameObject janela in new[] { camera.msgErro, camera.connectingWindows, camera.infoScreen })
			janela.SetActive(false);
	}

	static void Tecla(KeyCode tecla)
	{
		Input.Apertar(tecla);
		Input.Soltar(tecla);
		Cena.Quadro();
	}

	[Fact]
	public void CarroAceleraFreiaETrocaMarchaNoServidor()
	{
		MontarCarro();
		Cena.Quadro();
		// Runs as server before any input, the setup this test's name asks for.
		camera.startClientAsServer();
		// Q stays held through the frames that follow; R pressed while it is down moves neutral to
		// first gear.
		Input.Apertar(KeyCode.Q);
		Cena.Quadros(2);
		Tecla(KeyCode.R);
		Assert.Equal(1, carro.marcha);
		Input.Soltar(KeyCode.Q);
		// Releasing Q and giving half throttle: only the front wheels get torque, 300 * 0.5 from
		// motorPower[1], and the rear ones get none.
		Input.eixos["Vertical"] = 0.5f;
		Cena.Quadros(2);
		Assert.Equal(300 * 0.5f, carro.wheelFE.motorTorque);
		Assert.Equal(300 * 0.5f, carro.wheelFD.motorTorque);
		Assert.Equal(0, carro.wheelRE.motorTorque);

		// Past the gear's limit (20 * 1.3 + 5) no torque; the speed text follows the wheel rpm.
		carro.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 12);
		foreach (WheelCollider roda in carro.GetComponentsInChildren<WheelCollider>())
			roda.rpm = 300;
		Cena.Quadros(2);
		// 32 is above 20 * 1.3 + 5 = 31, the first-gear limit, so no torque is expected.
		Assert.Equal("32 Km/h", carro.speedTXT.text);
		Assert.Equal(0, carro.wheelFE.motorTorque);

		// Space held applies 500 to every wheel checked; StartBreak gives the same 500 without the
		// key, and after StopBreak with no throttle the rear wheels keep 8.
		Input.Apertar(KeyCode.Space);
		Cena.Quadro();
		Assert.Equal(500, carro.wheelRE.brakeTorque);
		Assert.Equal(500, carro.wheelFD.brakeTorque);
		Input.Soltar(KeyCode.Space);
		carro.StartBreak();
		Cena.Quadro();
		Assert.Equal(500, carro.wheelFE.brakeTorque);
		carro.StopBreak();
		Input.eixos["Vertical"] = 0;
		Cena.Quadro();
		Assert.Equal(8, carro.wheelRD.brakeTorque);

		// Shifts only with the clutch held and little throttle; F goes down to reverse.
		carro.GetComponent<Rigidbody>().velocity = Vector3.zero;
		// With Q held but throttle at 0.6, R leaves the car in first gear; at zero throttle three
		// F taps take it from first gear down to -1.
		Input.Apertar(KeyCode.Q);
		Input.eixos["Vertical"] = 0.6f;
		Cena.Quadro();
		Tecla(KeyCode.R);
		Assert.Equal(1, carro.marcha);
		Input.eixos["Vertical"] = 0;
		Tecla(KeyCode.F);
		Tecla(KeyCode.F);
		Tecla(KeyCode.F);
		Assert.Equal(-1, carro.marcha);
		Input.Soltar(KeyCode.Q);
		Input.eixos["Vertical"] = 1;
		Cena.Quadros(2);
		Assert.Equal(-250, carro.wheelFE.motorTorque);

		Input.eixos["Horizontal"] = 1;
		Cena.Quadro();
		// Full right gives 30 degrees while dirAutoMode is on; after F1 turns it off the expected
		// angle is 10 * 3 * 0.04 = 1.2.
		Assert.Equal(30, carro.wheelFE.steerAngle, 3);
		Tecla(KeyCode.F1);
		Cena.Quadro();
		Assert.False(carro.dirAutoMode);
		Assert.Equal(10 * 3 * 0.04f, carro.wheelFE.steerAngle, 3);
	}

	[Fact]
	public void AlavancaEngataComEmbreagemEVoltaAoPontoMorto()
	{
		MontarCarro();
		// The lever starts at local (0, -9); the same point is used below as the neutral row.
		RectTransform alavanca = Objeto("alavanca", Objeto("painel").transform).AddComponent<RectTransform>();
		alavanca.localPosition = new Vector3(0, -9, 0);
		Stick stick = alavanca.gameObject.AddComponent<Stick>();
		void Arrastar(float x, float y)
		{
			stick.OnDrag(new PointerEventData { position = new Vector2(x, y) });
			Cena.Quadros(2);
		}
		Cena.Quadro();
		stick.OnPointerDown(new PointerEventData { position = new Vector2(0, -9) });
		// Dragging into a gear slot without Q held leaves the car in neutral.
		Arrastar(-35, -9);
		Arrastar(-35, 100);
		Assert.Equal(0, carro.marcha);
		Arrastar(-35, -9);

		// With Q held, dragging up engages first gear and snaps the lever to y 62, dragging down
		// gives second, and the middle row returns to neutral.
		Input.Apertar(KeyCode.Q);
		Arrastar(-35, 100);
		Assert.Equal(1, carro.marcha);
		Assert.Equal(62, alavanca.localPosition.y);
		Arrastar(-35, -100);
		Assert.Equal(2, carro.marcha);
		Arrastar(-35, -9);
		Assert.Equal(0, carro.marcha);

		stick.OnPointerUp(new PointerEventData { position = new Vector2(-35, -9) });
		// After release the lever settles, within 200 frames, near x 30 to 37 and y -9, away from
		// where the drag left it at x -35.
		Cena.Quadros(200);
		Assert.InRange(alavanca.localPosition.x, 30, 37);
		Assert.InRange(alavanca.localPosition.y, -12, -6);
	}

	[Fact]
	public void CameraDoCockpitParaAPerseguicaoEDepoisMenu()
	{
		MontarCarro();
		Cena.Quadro();
		// The first frame leaves the VR view on, with the camera inside the cockpit; the first
		// Escape turns VR off and enables the plain Camera.
		Assert.True(camera.cameraRV.activeSelf);
		Assert.Equal(camera.cameraPos[0], camera.transform.parent);
		Tecla(KeyCode.Escape);
		Assert.False(camera.cameraRV.activeSelf);
		Assert.True(camera.GetComponent<Camera>().enabled);

		// With the car moving forward, C switches to the chase view; after 200 frames the camera
		// is unparented, sits distancia behind cameraPos[1] along z with no sideways offset, and
		// has a field of view of 70.
		carro.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
		Tecla(KeyCode.C);
		Cena.Quadros(200);
		Assert.Null(camera.transform.parent);
		Vector3 atras = camera.cameraPos[1].position - camera.transform.position;
		Assert.Equal(camera.distancia, new Vector3(atras.x, 0, atras.z).magnitude, 3);
		Assert.Equal(camera.distancia, atras.z, 3);
		Assert.Equal(70, camera.GetComponent<Camera>().fieldOfView, 3);

		// Escape outside VR loads the Menu scene.
		Tecla(KeyCode.Escape);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void ServidorDoVRELigacaoQueFalha()
	{
		MontarCarro();
		Cena.Quadro();
		camera.startClientAsServer();
		Cena.Quadro();
		// One frame after startClientAsServer the peer is a server, only infoScreen is shown, and
		// the next frame draws the loopback address in its label.
		Assert.True(Network.isServer);
		Assert.True(camera.infoScreen.activeSelf);
		Assert.False(camera.win_driveOption.activeSelf);
		Assert.False(camera.inputIPWindows.activeSelf);
		Assert.False(camera.menuWindows.activeSelf);
		Cena.Quadro();
		Assert.Contains("Connected as Server, ip: 127.0.0.1", GUI.rotulos);

		Cena.Limpar();
		// MontarCarro sets PORT to a new free port, and nothing listens there, so the connect
		// attempt gets a SocketException, which queues Disconnected and OnFailedToConnect for a
		// later frame.
		MontarCarro();
		Cena.Quadro();
		camera.ipInput.text = "127.0.0.1";
		camera.startClientAsClient();
		Assert.True(camera.connectingWindows.activeSelf);
		Assert.True(Cena.QuadrosAte(() => camera.msgErro.activeSelf));
		Assert.False(camera.connectingWindows.activeSelf);
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
	}
}

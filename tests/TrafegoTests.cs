/*
 * Builds AI cars and paths from plain objects and checks that a car takes the nearest path, walks
 * its points, moves on to a following path, and brakes in BreakPoint and direcaoScript zones.
 * Positions are set directly and two frames run after each move, so the controller's point and
 * steering updates can be read as soon as IrPara returns.
 */
using UnityEngine;
using Xunit;

// AI traffic following its paths, and the zones that brake it.
public class TrafegoTests : Teste
{
	static AI_controller CarroIA(string nome, Vector3 posicao)
	{
		GameObject o = Objeto(nome, null, "car");
		o.transform.position = posicao;
		o.AddComponent<Rigidbody>();
		AI_controller ia = o.AddComponent<AI_controller>();
		// An empty path_objs lets the controller pick a path on its first frame; the test then
		// expects the root of the nearest path in path_objs[0].
		ia.path_objs = new Transform[0];
		// Wheels sit 1 unit to each side and 1.5 ahead of or behind the centre, so a point to the
		// right gives a positive steer angle and one to the left a negative one.
		WheelCollider Roda(string lado, float x, float z, out Transform modelo)
		{
			modelo = Objeto("pnel" + lado, o.transform).transform;
			GameObject roda = Objeto("wheel" + lado, o.transform);
			roda.transform.localPosition = new Vector3(x, 0, z);
			return roda.AddComponent<WheelCollider>();
		}
		ia.wheelFE = Roda("FE", -1, 1.5f, out ia.pnelFE);
		ia.wheelFD = Roda("FD", 1, 1.5f, out ia.pnelFD);
		ia.wheelRE = Roda("RE", -1, -1.5f, out ia.pnelRE);
		ia.wheelRD = Roda("RD", 1, -1.5f, out ia.pnelRD);
		// The body collider is the one passed in trigger messages to the zones.
		Objeto("corpo", o.transform).AddComponent<BoxCollider>();
		return ia;
	}

	static PathScript Caminho(string nome, params Vector3[] pontos)
	{
		// The root is the path's first point and its children are the rest, in order.
		GameObject raiz = Objeto(nome, null, "Path");
		raiz.transform.position = pontos[0];
		for (int i = 1; i < pontos.Length; i++)
			Objeto(nome + i, raiz.transform).transform.position = pontos[i];
		PathScript caminho = raiz.AddComponent<PathScript>();
		caminho.endPath = new Transform[0];
		return caminho;
	}

	[Fact]
	public void SegueOCaminhoMaisProximoEDepoisUmDosSeguintes()
	{
		// From the origin, A's root at z 10 is nearer than B's at (50, 50), so A is taken.
		PathScript a = Caminho("A", new Vector3(0, 0, 10), new Vector3(10, 0, 20), new Vector3(-10, 0, 30));
		PathScript b = Caminho("B", new Vector3(50, 0, 50), new Vector3(50, 0, 60));
		a.endPath = new[] { b.transform };
		AI_controller ia = CarroIA("ia", Vector3.zero);
		void IrPara(Vector3 ponto)
		{
			ia.transform.position = ponto;
			Cena.Quadros(2);
		}
		Cena.Quadro();
		Assert.Equal(a.transform, ia.path_objs[0]);
		Assert.Equal(0, ia.wheelFE.steerAngle, 3);
		// Each wheel model is expected at its collider's position lowered by suspensionDistance.
		Assert.Equal(ia.wheelRE.transform.position - new Vector3(0, ia.wheelRE.suspensionDistance, 0), ia.pnelRE.position);
		Assert.Equal(ia.wheelRD.transform.position - new Vector3(0, ia.wheelRD.suspensionDistance, 0), ia.pnelRD.position);

		// One unit from a point the car moves on to the next: (10, 0, 20) is to the right, then
		// (-10, 0, 30) to the left, and after A's last point it switches to B, A's endPath, at
		// index 0.
		IrPara(new Vector3(0, 0, 9));
		Assert.Equal(1, ia.currentPath);
		Assert.True(ia.wheelFE.steerAngle > 0);
		IrPara(new Vector3(10, 0, 19));
		Assert.Equal(2, ia.currentPath);
		Assert.True(ia.wheelFD.steerAngle < 0);
		IrPara(new Vector3(-10, 0, 29));
		Assert.Equal(b.transform, ia.path_objs[0]);
		Assert.Equal(0, ia.currentPath);

		// B has no endPath, so after its last point the car stays on B with its index back at 0.
		IrPara(new Vector3(50, 0, 49));
		IrPara(new Vector3(50, 0, 59));
		Assert.Equal(b.transform, ia.path_objs[0]);
		Assert.Equal(0, ia.currentPath);
	}

	[Fact]
	public void BreakPointEDirecaoScriptFreiamOsCarros()
	{
		AI_controller ia = CarroIA("ia", Vector3.zero);
		// speed is the motor torque expected once the car drives freely, 100 here.
		ia.speed = 100;
		ia.path_objs = new[] { Objeto("p0").transform, Objeto("p1").transform };
		ia.path_objs[0].position = new Vector3(0, 0, 20);
		Collider corpo = ia.GetComponentsInChildren<BoxCollider>()[0];
		GameObject lombada = Objeto("lombada");
		lombada.AddComponent<BreakPoint>();
		Cena.Quadro();

		// At rpm 100 the speed bump does not brake; at rpm 500 it brakes rear 80 and front 20 and
		// cuts the motor.
		ia.wheelRE.rpm = 100;
		Cena.Quadro();
		lombada.SendMessage("OnTriggerStay", corpo);
		Assert.Equal(0, ia.wheelRE.brakeTorque);

		ia.wheelRE.rpm = 500;
		Cena.Quadro();
		lombada.SendMessage("OnTriggerStay", corpo);
		// Even one unit from p0, a braked car does not move on; after OnTriggerExit it advances to
		// index 1 and drives at 100.
		ia.transform.position = new Vector3(0, 0, 19);
		Cena.Quadro();
		Assert.Equal(80, ia.wheelRD.brakeTorque);
		Assert.Equal(20, ia.wheelFE.brakeTorque);
		Assert.Equal(0, ia.wheelFE.motorTorque);
		Assert.Equal(0, ia.currentPath);
		lombada.SendMessage("OnTriggerExit", corpo);
		Cena.Quadro();
		Assert.Equal(0, ia.wheelRD.brakeTorque);
		Assert.Equal(100, ia.wheelFD.motorTorque);
		Assert.Equal(1, ia.currentPath);

		AI_controller outro = CarroIA("outro", new Vector3(30, 0, 0));
		// Two zones linked to each other: a car alone in one is not braked, and it is braked, rear
		// 140 and front 35, only while another car is in the linked zone.
		direcaoScript zona = Objeto("zona").AddComponent<direcaoScript>();
		direcaoScript par = Objeto("par").AddComponent<direcaoScript>();
		zona.nextHand = par;
		par.nextHand = zona;
		zona.gameObject.SendMessage("OnTriggerStay", corpo);
		Cena.Quadro();
		Assert.Equal(0, ia.wheelRE.brakeTorque);
		par.gameObject.SendMessage("OnTriggerStay", outro.GetComponentsInChildren<BoxCollider>()[0]);
		Cena.Quadro();
		Assert.Equal(140, ia.wheelRE.brakeTorque);
		Assert.Equal(35, ia.wheelFD.brakeTorque);
		par.gameObject.SendMessage("OnTriggerExit", outro.GetComponentsInChildren<BoxCollider>()[0]);
		Cena.Quadro();
		Assert.Equal(0, ia.wheelRE.brakeTorque);
	}
}

using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene, as the engine starts a scene.
public abstract class Teste
{
	protected Teste()
	{
		Cena.Limpar();
		CameraMenuMoviment.cameraPos = "";
	}

	protected static GameObject Objeto(string nome, Transform pai = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(nome) { tag = tag };
		o.transform.SetParent(pai);
		return o;
	}
}

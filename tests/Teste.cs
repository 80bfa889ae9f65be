using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene, as the engine starts a scene.
public abstract class Teste
{
	static string endereco;

	protected Teste()
	{
		Cena.Limpar();
		CameraMenuMoviment.cameraPos = "";
		StaticLogin.login = StaticLogin.senha = null;
	}

	protected static GameObject Objeto(string nome, Transform pai = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(nome) { tag = tag };
		o.transform.SetParent(pai);
		return o;
	}

	// The site stand-in, in this process on a free port, for HostSite.website.
	protected static void LigarSite()
	{
		if (endereco == null) {
			endereco = "http://localhost:" + PortaLivre() + "/";
			new Site(endereco);
		}
		HostSite.website = endereco;
	}

	protected static int PortaLivre()
	{
		TcpListener livre = new TcpListener(IPAddress.Loopback, 0);
		livre.Start();
		int porta = ((IPEndPoint)livre.LocalEndpoint).Port;
		livre.Stop();
		return porta;
	}

	protected static string Pedir(string pagina, string campos)
	{
		LigarSite();
		StringContent formulario = new StringContent(campos, null, "application/x-www-form-urlencoded");
		return new HttpClient().PostAsync(endereco + pagina, formulario).Result.Content.ReadAsStringAsync().Result;
	}

	protected static TextMesh Texto(string caminho) => GameObject.Find(caminho).GetComponent<TextMesh>();
}

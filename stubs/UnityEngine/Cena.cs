// Stand-in for the Unity engine: the scene and the frame, the host's part. Not a Unity API: a host
// (the example, the tests) builds objects, sets the input, and calls Quadro() once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Cena
	{
		public static List<GameObject> objetos = new List<GameObject>();
		internal static List<Coroutine> rotinas = new List<Coroutine>();
		static Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();

		// One frame: Start, FixedUpdate, Update, coroutines, LateUpdate, OnGUI, network; then time
		// advances and the per-frame input is cleared.
		public static void Quadro()
		{
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			TouchScreenKeyboard.Digitar();
			foreach (MonoBehaviour b in Ativos().Where(b => !b.iniciado)) {
				b.iniciado = true;
				Chamar(b, "Start");
			}
			if (Time.timeScale > 0)
				EnviarATodos("FixedUpdate");
			EnviarATodos("Update");
			foreach (Coroutine c in rotinas.ToArray())
				if (c.quadro < Time.frameCount && Pronta(c.rotina.Current) && !Avancar(c))
					rotinas.Remove(c);
			EnviarATodos("LateUpdate");
			GUI.rotulos.Clear();
			EnviarATodos("OnGUI");
			while (Network.fila.TryDequeue(out Action a))
				a();
			Time.time += Time.deltaTime;
			Time.frameCount++;
			Input.LimparQuadro();
		}

		public static void Quadros(int n)
		{
			for (int i = 0; i < n; i++)
				Quadro();
		}

		// Runs frames until the condition holds (a reply from the site, say), for at most some seconds.
		public static bool QuadrosAte(Func<bool> condicao, double segundos = 10)
		{
			DateTime limite = DateTime.Now.AddSeconds(segundos);
			while (!condicao()) {
				if (DateTime.Now > limite)
					return false;
				Quadro();
				System.Threading.Thread.Sleep(1);
			}
			return true;
		}

		// Empties the scene and puts the engine back as it starts.
		public static void Limpar()
		{
			objetos.Clear();
			rotinas.Clear();
			Input.Limpar();
			Network.Limpar();
			Time.time = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.loadedLevelName = "";
			Application.saiu = false;
			TouchScreenKeyboard.aberto = null;
		}

		static MonoBehaviour[] Ativos() => objetos.Where(o => o.activeInHierarchy)
			.SelectMany(o => o.componentes.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();

		internal static void EnviarATodos(string nome, params object[] args)
		{
			foreach (MonoBehaviour b in Ativos())
				if (b.iniciado && b.enabled && b.gameObject.activeInHierarchy)
					Chamar(b, nome, args);
		}

		internal static void ChamarRPC(string nome, object[] args)
		{
			foreach (GameObject o in objetos.Where(o => o.activeInHierarchy && o.GetComponent<NetworkView>() != null).ToArray())
				foreach (MonoBehaviour b in o.componentes.OfType<MonoBehaviour>().ToArray())
					Chamar(b, nome, args);
		}

		// Calls a message by name whatever its access, as the engine does.
		internal static void Chamar(MonoBehaviour b, string nome, params object[] args)
		{
			if (!metodos.TryGetValue((b.GetType(), nome), out MethodInfo m))
				metodos[(b.GetType(), nome)] = m = b.GetType().GetMethod(nome, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}

		static bool Pronta(object espera) => espera switch {
			WaitForSeconds w => Time.time >= w.fim,
			WWW w => w.isDone,
			_ => true
		};

		internal static bool Avancar(Coroutine c)
		{
			c.quadro = Time.frameCount;
			try {
				return c.rotina.MoveNext();
			} catch {
				rotinas.Remove(c);
				throw;
			}
		}
	}
}

// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour, with
// only what the game's scripts call. Not Unity's code; written from its documentation.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Scene objects are plain C# objects here: each GameObject adds itself to Cena.objetos when
	/// built and keeps its components in a list whose first entry is its Transform.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }

		// A copy of the object, its children and the values of their components, in the scene.
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject go = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copia = Copiar(go, null);
			copia.name = go.name + "(Clone)";
			copia.transform.position = go.transform.position;
			copia.transform.rotation = go.transform.rotation;
			if (original is GameObject)
				return copia as T;
			return copia.componentes[go.componentes.IndexOf((Component)(Object)original)] as T;
		}

		static GameObject Copiar(GameObject go, Transform pai)
		{
			GameObject copia = new GameObject(go.name) { tag = go.tag, ativo = go.ativo };
			copia.componentes.Clear();
			foreach (Component c in go.componentes) {
				// A shallow copy: fields that point at other objects still point at the originals,
				// unlike Unity, which remaps references inside the copied hierarchy.
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copia;
				if (k is MonoBehaviour m)
					m.iniciado = false;
				if (k is Transform t) {
					t.filhos = new List<Transform>();
					t.pai = pai;
					pai?.filhos.Add(t);
					copia.transform = t;
				}
				copia.componentes.Add(k);
			}
			foreach (Transform f in go.transform.filhos)
				Copiar(f.gameObject, copia.transform);
			return copia;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool ativo = true;
		internal List<Component> componentes = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Cena.objetos.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => ativo;
		public bool activeInHierarchy => ativo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// This stub only sets the flag, while Unity also calls OnEnable or OnDisable on the
		/// object's scripts.
		/// </summary>
		public void SetActive(bool value) { ativo = value; }

		// AddComponent<RectTransform>() makes the object's transform a RectTransform.
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			if (c is Transform novo && transform != null) {
				Transform antigo = transform;
				novo.localPosition = antigo.localPosition;
				novo.localRotation = antigo.localRotation;
				novo.localScale = antigo.localScale;
				novo.filhos = antigo.filhos;
				foreach (Transform f in novo.filhos)
					f.pai = novo;
				novo.pai = antigo.pai;
				if (novo.pai != null)
					novo.pai.filhos[novo.pai.filhos.IndexOf(antigo)] = novo;
				componentes[0] = transform = novo;
				return c;
			}
			componentes.Add(c);
			return c;
		}

		public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>()
		{
			List<T> lista = new List<T>(componentes.OfType<T>());
			foreach (Transform f in transform.filhos)
				if (f.gameObject.activeSelf)
					lista.AddRange(f.gameObject.GetComponentsInChildren<T>());
			return lista.ToArray();
		}

		// Calls the method on every MonoBehaviour of this object, as the engine delivers
		// OnMouseDown/Up/Enter/Exit, OnTriggerStay/Exit and OnCollisionEnter.
		public void SendMessage(string methodName, object value = null)
		{
			// When no script has the method, this stub does nothing, while Unity by default logs
			// an error if nothing receives the message.
			foreach (MonoBehaviour b in componentes.OfType<MonoBehaviour>().ToArray())
				Cena.Chamar(b, methodName, value);
		}

		// The first active object of that name; a path is followed from an active object.
		public static GameObject Find(string name)
		{
			string[] partes = name.Split('/', System.StringSplitOptions.RemoveEmptyEntries);
			foreach (GameObject go in Cena.objetos.ToArray()) {
				if (!go.activeInHierarchy || go.name != partes[0] || (name.StartsWith("/") && go.transform.parent != null))
					continue;
				Transform t = go.transform.Find(string.Join("/", partes.Skip(1)));
				if (t != null)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Cena.objetos.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator rotina;
		internal int quadro;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool iniciado;

		// Runs to the first yield at once; the frame resumes it when what it yields is ready.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { rotina = routine, quadro = Time.frameCount };
			if (Cena.Avancar(c))
				Cena.rotinas.Add(c);
			return c;
		}

		public static void print(object message) => Debug.Log(message);
	}
}

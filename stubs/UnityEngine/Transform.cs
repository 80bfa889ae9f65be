// Stand-in for the Unity engine: Transform and RectTransform. The world pose is the parent's pose
// applied to the local one (rotation and translation; scale is stored only).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform pai;
		internal List<Transform> filhos = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent { get => pai; set => SetParent(value); }

		// Keeps the world pose, as Unity does by default.
		public void SetParent(Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			pai?.filhos.Remove(this);
			pai = p;
			p?.filhos.Add(this);
			position = pos;
			rotation = rot;
		}

		public Vector3 position
		{
			get => pai == null ? localPosition : pai.position + pai.rotation * localPosition;
			set => localPosition = pai == null ? value : Quaternion.Inverse(pai.rotation) * (value - pai.position);
		}

		public Quaternion rotation
		{
			get => pai == null ? localRotation : pai.rotation * localRotation;
			set => localRotation = pai == null ? value : Quaternion.Inverse(pai.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 up => rotation * new Vector3(0, 1, 0);

		// A child by name, or a path of them, whatever their active state.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string parte in n.Split('/', System.StringSplitOptions.RemoveEmptyEntries))
				if ((t = t.filhos.Find(f => f.name == parte)) == null)
					return null;
			return t;
		}

		public Transform GetChild(int index) => filhos[index];
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
		public Vector3 InverseTransformPoint(Vector3 p) => Quaternion.Inverse(rotation) * (p - position);
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
	}

	public class RectTransform : Transform { }
}

// Stand-in for Unity (UnityEngine): Transform, the place of an object in the tree: parent and children, Find by name or path, local and world position and scale.
// The world position is the parent's world position plus the local position scaled by the parent's world scale; rotations are kept but do not move children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

		public Vector3 lossyScale => parentValue is null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);
		public Vector3 position
		{
			get => parentValue is null ? localPosition : parentValue.position + Vector3.Scale(parentValue.lossyScale, localPosition);
			set => localPosition = parentValue is null ? value : Divide(value - parentValue.position, parentValue.lossyScale);
		}
		Quaternion rotation => parentValue is null ? localRotation : parentValue.rotation * localRotation;
		static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);

		public Transform parent { get => parentValue; set => SetParent(value); }
		public void SetParent(Transform parent) => SetParent(parent, true);
		// With worldPositionStays the world position and scale are kept (the local ones change); activity follows the new parent.
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if ((object)parent == parentValue) return;
			GameObject go = gameObject;
			bool wasActive = go.activeInHierarchy;
			Vector3 p = position, s = lossyScale;
			Detach();
			if (parent is not null) Attach(parent);
			else if (go.inScene) Player.roots.Add(go);
			if (worldPositionStays)
			{
				position = p;
				localScale = parent is null ? s : Divide(s, parent.lossyScale);
			}
			if (go.inScene && wasActive != go.activeInHierarchy)
			{
				if (wasActive) go.Deactivated();
				else go.Activated();
			}
		}
		internal void Attach(Transform parent)
		{
			parentValue = parent;
			parent.children.Add(this);
		}
		internal void Detach()
		{
			if (parentValue is not null) parentValue.children.Remove(this);
			else Player.roots.Remove(gameObject);
			parentValue = null;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		// A child by name, or a descendant by a path "a/b"; inactive ones too.
		public Transform Find(string name)
		{
			Transform t = this;
			// An empty part (a trailing '/') names nothing more, as in Unity.
			foreach (string part in name.Split('/', System.StringSplitOptions.RemoveEmptyEntries))
				if ((t = t.children.Find(c => c.name == part)) is null) return null;
			return t;
		}
		public Transform FindChild(string name) => Find(name);
		// Over the children by index, as in Unity (a child moved away during the loop shifts the rest).
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < childCount; i++) yield return GetChild(i);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);
		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			Quaternion r = rotation;
			return new Quaternion(-r.x, -r.y, -r.z, r.w) * direction;
		}
	}
}

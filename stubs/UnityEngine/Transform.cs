// Stand-in for Unity's Transform: local and world position, rotation and scale, and the hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 localPositionValue;
		Quaternion localRotationValue = Quaternion.identity;
		Vector3 localScaleValue = Vector3.one;
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => localPositionValue; set => localPositionValue = value; }
		public Quaternion localRotation { get => localRotationValue; set => localRotationValue = value; }
		public Vector3 localScale { get => localScaleValue; set => localScaleValue = value; }

		public Vector3 lossyScale => parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue);

		public Vector3 position
		{
			get => parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue);
			set => localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue;
			set => localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 forward
		{
			get => rotation * Vector3.forward;
			set => rotation = Quaternion.LookRotation(value);
		}

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Transform root => parentValue == null ? this : parentValue.root;

		public int childCount => children.Count;

		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list, whereas Unity
		/// throws UnityException.
		/// </summary>
		public Transform GetChild(int index) => children[index];

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get => parentValue;
			set
			{
				if (value == parentValue) return;
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				bool wasActive = gameObject.activeInHierarchy;
				bool wasInWorld = gameObject.InWorld;
				SetParentRaw(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				Engine.Reparented(gameObject, wasActive, wasInWorld);
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if (parentValue != null) parentValue.children.Remove(this);
			else Engine.RemoveRoot(gameObject);
			parentValue = value;
			if (value != null) value.children.Add(this);
			else Engine.AddRoot(gameObject);
		}

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

		public void Translate(Vector3 translation) => position = position + rotation * translation;
	}
}

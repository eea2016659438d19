// Stand-in for Unity's Object: a destroyed object compares equal to null; Instantiate copies whole
// hierarchies as Unity does (see ../../../shared/STANDIN.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get => objectName;
			set => objectName = value;
		}

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !IsNull(o);

		public override bool Equals(object other)
		{
			if (other == null) return destroyed;
			return other is Object o && this == o;
		}

		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		public override string ToString() => name;

		public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);

		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Unity applies DontDestroyOnLoad only to root objects and warns when given a child,
			// whereas this stub keeps a child's whole hierarchy by marking its root.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) => Clone(original, null, null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Clone(original, position, rotation);

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)Clone(original, position, rotation);

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				// This copy is shallow, so arrays and other reference fields stay shared with the
				// original, whereas Unity copies the serialised data into the new object.
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			GameObject root;
			Engine.BeginDefer();
			try
			{
				root = CopyObject(source, map, pairs);
				foreach (var (from, to) in pairs) CopyFields(from, to, map);
				root.name = source.name + "(Clone)";
				root.transform.localPosition = position ?? source.transform.position;
				root.transform.localRotation = rotation ?? source.transform.rotation;
				root.transform.localScale = source.transform.localScale;
				Engine.AddRoot(root);
				foreach (var (_, to) in pairs) Engine.Defer(to);
			}
			finally
			{
				Engine.EndDefer();
			}
			return map[original];
		}

		static GameObject CopyObject(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfValue = source.activeSelfValue;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = copy.Attach(c.GetType());
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in source.transform.children.ToArray())
			{
				GameObject childCopy = CopyObject(child.gameObject, map, pairs);
				childCopy.transform.SetParentRaw(copy.transform);
			}
			return copy;
		}

		/// <summary>
		/// Copies what Unity serialises: public fields and [SerializeField] ones, with references into
		/// the copied hierarchy pointed at the copies, and arrays and lists copied.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					// Every public or [SerializeField] field is copied, including [NonSerialized]
					// ones and types Unity cannot serialise, such as dictionaries; Unity would
					// leave those at their defaults.
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case Array array:
					Array arrayCopy = (Array)array.Clone();
					for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
					return arrayCopy;
				case IList list when value.GetType().IsGenericType:
					IList listCopy = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list) listCopy.Add(CopyValue(item, map));
					return listCopy;
				// Instances of nested serialisable classes come back by reference and are shared
				// by original and copy, whereas Unity gives the copy its own instances.
				default:
					return value;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}

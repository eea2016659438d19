// Stand-in for Unity's GameObject: components, activation and messages (see ../../../shared/STANDIN.md).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		internal bool isAsset;

		/// <summary>
		/// Any string is stored here, whereas Unity's tag setter throws for a tag not defined in
		/// the project.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is stored here, whereas Unity accepts only layers 0 to 31 and reports an error
		/// for others.
		/// </summary>
		public int layer;

		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool addToWorld)
		{
			this.name = name;
			transform = (Transform)Attach(typeof(Transform));
			if (addToWorld) Engine.AddRoot(this);
		}

		public GameObject gameObject => this;

		public bool activeSelf => activeSelfValue;

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelfValue) return false;
				return true;
			}
		}

		/// <summary>An object is in the running game unless it belongs to a prefab asset.</summary>
		internal bool InWorld => !destroyed && !transform.root.gameObject.isAsset;

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			if (c is MonoBehaviour) SerializedDefaults(c);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			Engine.Register(c);
			return c;
		}

		/// <summary>As Unity serialises a script: its arrays and lists are empty, never null, and its strings "".</summary>
		static void SerializedDefaults(Component c)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.GetValue(c) != null || f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
					if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = Attach(type);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			Collect(transform, found, includeInactive);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !t.gameObject.activeSelfValue) return;
			foreach (Component c in t.gameObject.components)
				if (c is T item && !c.destroyed) found.Add(item);
			foreach (Transform child in t.children) Collect(child, found, includeInactive);
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			bool before = activeInHierarchy;
			activeSelfValue = value;
			if (before != activeInHierarchy) Engine.ActivationChanged(this, !before);
		}

		/// <summary>Calls the method of that name on every behaviour of this object.</summary>
		public void SendMessage(string methodName) => SendMessage(methodName, null);

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed) Engine.Call(b, methodName, value);
		}
	}
}

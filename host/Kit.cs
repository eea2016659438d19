using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Helpers that the scenes are built with: objects, components, prefabs and the blank
	/// placeholders that stand for the game's art and widgets.
	/// </summary>
	public static partial class Kit
	{
		static readonly Type[] art =
		{
			typeof(Transform), typeof(GameObject), typeof(Renderer), typeof(Material), typeof(AudioClip),
			typeof(AudioSource), typeof(Camera), typeof(Animator), typeof(UILabel), typeof(UISprite),
			typeof(UIButton), typeof(UIProgressBar),
		};

		/// <summary>A new object under parent (a root when parent is null) at a local position.</summary>
		public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component =>
			Make(name, parent, x, y).AddComponent<T>();

		/// <summary>A prefab: an object that only Instantiate copies into the game.</summary>
		public static GameObject Prefab(string name) => Engine.Asset(name);

		public static UILabel Label(string name, Transform parent, string text = "")
		{
			UILabel label = Add<UILabel>(name, parent);
			label.text = text;
			return label;
		}

		public static T Box<T>(GameObject go, float size, bool trigger) where T : Collider
		{
			T c = go.AddComponent<T>();
			c.isTrigger = trigger;
			switch (c)
			{
				case BoxCollider box: box.size = new Vector3(size, size, size); break;
				case SphereCollider sphere: sphere.radius = size / 2; break;
				case CapsuleCollider capsule: capsule.radius = size / 2; capsule.height = size; break;
			}
			return c;
		}

		/// <summary>
		/// Gives every empty field of art or widget type a blank placeholder named after the field: a
		/// child object (under the screen's panel, for a screen) carrying that component, or a blank
		/// asset; an empty array of them gets one. The fields named in skip stay empty.
		/// </summary>
		public static T Fill<T>(T component, params string[] skip) where T : Component
		{
			Transform home = component.transform;
			if (component is UIMaster screen)
			{
				if (screen.panel == null) screen.panel = Make("panel", home).transform;
				home = screen.panel;
			}
			for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(component);
					if (Array.IndexOf(skip, f.Name) >= 0 || (value != null && !(value is Array a && a.Length == 0))) continue;
					Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
					if (Array.IndexOf(art, type) < 0) continue;
					object blank = Blank(type, f.Name, home);
					if (f.FieldType.IsArray)
					{
						Array one = Array.CreateInstance(type, 1);
						one.SetValue(blank, 0);
						blank = one;
					}
					f.SetValue(component, blank);
				}
			}
			return component;
		}

		static object Blank(Type type, string name, Transform home)
		{
			if (type == typeof(Material)) return new Material { name = name };
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			GameObject go = Make(name, home);
			if (type == typeof(GameObject)) return go;
			if (type == typeof(Transform))
			{
				go.AddComponent<Renderer>();
				return go.transform;
			}
			return go.AddComponent(type);
		}
	}
}

// Stand-in for Unity's renderers, materials, animators, sound, cameras and lights: nothing is
// drawn or played; each keeps the values it is given (see ../../../shared/STANDIN.md).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Gives a new shader for any name, unlike Unity, which returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;

		public Material() { }

		public Material(Material source)
		{
			if (source == null) return;
			name = source.name + " (Instance)";
			color = source.color;
			shader = source.shader;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool instanced;

		/// <summary>Reading it gives this renderer its own copy, as Unity does.</summary>
		public Material material
		{
			get
			{
				if (!instanced) { sharedMaterial = new Material(sharedMaterial); instanced = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; instanced = false; }
		}
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public readonly List<string> triggers = new List<string>();

		/// <summary>
		/// Each trigger is added to the list and stays there, unlike Unity, which clears a trigger
		/// once a transition uses it.
		/// </summary>
		public void SetTrigger(string name) => triggers.Add(name);
		public void SetBool(string name, bool value) => values[name] = value;
		public void SetFloat(string name, float value) => values[name] = value;
		public void SetInteger(string name, int value) => values[name] = value;

		public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
		public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0f;
		public int GetInteger(string name) => values.TryGetValue(name, out object v) ? (int)v : 0;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;

		/// <summary>Stand-in's own: the last clip played.</summary>
		public AudioClip lastPlayed;

		public void Play() => lastPlayed = clip;
		public void PlayOneShot(AudioClip oneShot) => lastPlayed = oneShot;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Camera : Behaviour { }

	public class Light : Behaviour { }
}

// Stand-in for Unity's engine: the renderer and the sound device. Nothing is drawn: a material keeps the values
// set on it by name. Nothing is heard: each sound started prints one line with its clip's name and its volume.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		internal Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetColor(string name, Color color)
		{
			values[name] = color;
		}

		public void SetFloat(string name, float value)
		{
			values[name] = value;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[System.NonSerialized]
		Material ownMaterial;

		/// <summary>
		/// Starts empty here; Unity's copies the renderer's shared material.
		/// </summary>
		public Material material => ownMaterial ??= new Material();
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class Camera : Component
	{
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play()
		{
			Started(clip, volume);
		}

		public void PlayOneShot(AudioClip clip)
		{
			Started(clip, volume);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
		{
			Started(clip, volume);
		}

		static void Started(AudioClip clip, float volume)
		{
			Debug.Log($"sound {clip.name} volume {volume:F2}");
		}
	}
}

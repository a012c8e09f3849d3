// Stands in for the Unity engine, which is not here: the components that the scripts use. Nothing
// is drawn or heard; what would be is printed as it happens.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

		public void SetBool(string name, bool value)
		{
			if (GetBool(name) != value)
			{
				Console.WriteLine(gameObject.name + ": " + name + " = " + value);
			}
			bools[name] = value;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.objects.Where(o => o.activeSelf && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
	}

	/// <summary>
	/// A box of the given size around its transform's position.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Rigidbody : Component
	{
		internal Vector3 velocity;

		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1;
		public bool mute { get; set; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("play " + clip.name + " at " + position);
	}

	public class AudioClip : Object
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
	}
}

// Stands in for the Unity engine, which is not here: the objects, components and behaviours
// that the scripts use. Positions are world positions; a parent only groups its children.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		/// <summary>
		/// False when null or destroyed, as the engine tests its objects.
		/// </summary>
		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		/// <summary>
		/// Carried out at the end of the frame.
		/// </summary>
		public static void Destroy(Object o) => Engine.doomed.Add(o);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeSelf && this;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Runs the named method up to its first yield; the engine resumes it once a frame.
		/// </summary>
		public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName);
	}

	public sealed class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();

		public Transform transform { get; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Renderer renderer => GetComponent<Renderer>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
		public void SetActive(bool value) => activeSelf = value;
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}
}

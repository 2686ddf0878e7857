// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour):
// only what the game's scripts and the host program call. It is not the engine.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		internal virtual bool IsAlive ()
		{
			return !destroyed;
		}

		// As in Unity, a destroyed object tests false and equals null.
		public static implicit operator bool (Object o)
		{
			return (object)o != null && o.IsAlive ();
		}

		public static bool operator == (Object a, Object b)
		{
			return ReferenceEquals (a, b) || (!a && !b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// Takes the object and its children out of the scene at once.
		/// </summary>
		public static void Destroy (GameObject obj)
		{
			Scene.objects.RemoveAll (o => {
				for (Transform t = o.transform; (object)t != null; t = t.parent) {
					if (ReferenceEquals (t.gameObject, obj)) {
						o.destroyed = true;
						return true;
					}
				}
				return false;
			});
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		/// <summary>
		/// The new object joins the running scene.
		/// </summary>
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Scene.objects.Add (this);
		}

		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public Collider collider { get { return GetComponent<Collider> (); } }

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			(c as MonoBehaviour)?.Call ("Awake");
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return null;
		}

		public bool CompareTag (string tag)
		{
			return this.tag == tag;
		}

		public static GameObject Find (string name)
		{
			return Scene.objects.Find (o => o.name == name);
		}

		public static GameObject FindWithTag (string tag)
		{
			return Scene.objects.Find (o => o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody> (); } }

		public ParticleSystem particleSystem { get { return gameObject.GetComponent<ParticleSystem> (); } }

		internal override bool IsAlive ()
		{
			return gameObject;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>
		/// Sends a message as Unity does: the script's method of that name runs, if it has one.
		/// </summary>
		internal void Call (string message, params object[] args)
		{
			MethodInfo m = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && this) {
				m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : args, null);
			}
		}
	}

	[System.AttributeUsage (System.AttributeTargets.Field)]
	public class SerializeField : System.Attribute
	{
	}
}

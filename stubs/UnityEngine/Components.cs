// Stand-in for the Unity engine's Rigidbody, Collider, Renderer, ParticleSystem and Animator:
// plain data that the stand-in's frame loop (Scene) moves and tests. Only what the scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Impulse
	}

	/// <summary>
	/// Mass 1: an impulse adds itself to the velocity.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce (Vector3 force, ForceMode mode)
		{
			velocity = velocity + force;
		}

		public void AddRelativeForce (Vector3 force, ForceMode mode)
		{
			AddForce (transform.TransformDirection (force), mode);
		}
	}

	/// <summary>
	/// A sphere around the object's position.
	/// </summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
		public bool enabled = true;
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		/// <summary>
		/// Stands in for the camera's view: a shown renderer is always seen.
		/// </summary>
		public bool isVisible { get { return enabled; } }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Animator : Component
	{
		readonly Dictionary<string, int> parameters = new Dictionary<string, int> ();

		public void SetBool (string name, bool value)
		{
			parameters [name] = value ? 1 : 0;
		}

		public void SetInteger (string name, int value)
		{
			parameters [name] = value;
		}

		public int GetInteger (string name)
		{
			return parameters.GetValueOrDefault (name);
		}
	}
}

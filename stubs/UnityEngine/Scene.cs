// Stand-in for the Unity engine's running scene, frame loop and physics, which the host program
// drives, and for its small static services (Application, Time, Random, Mathf, Debug, Screen,
// PlayerPrefs). Only what the game's scripts and the host program call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Scene
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();
		/// <summary>
		/// The host's level list: each builds one level's objects.
		/// </summary>
		public static Action[] levels;
		internal static int nextLevel = -1;
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();

		/// <summary>
		/// Every behaviour of the running scene gets OnDisable, its objects are gone, and the level
		/// is built.
		/// </summary>
		public static void Load (int level)
		{
			foreach (MonoBehaviour b in Behaviours (objects)) {
				b.Call ("OnDisable");
			}
			objects.ForEach (o => o.destroyed = true);
			objects.Clear ();
			contacts.Clear ();
			nextLevel = -1;
			levels [level] ();
		}

		/// <summary>
		/// One frame: Start for behaviours not yet started, FixedUpdate, physics, Update, then a
		/// level load asked for during the frame.
		/// </summary>
		public static void Frame ()
		{
			foreach (MonoBehaviour b in Behaviours (objects)) {
				if (!b.started) {
					b.started = true;
					b.Call ("Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours (objects)) {
				b.Call ("FixedUpdate");
			}
			Step ();
			foreach (MonoBehaviour b in Behaviours (objects)) {
				b.Call ("Update");
			}
			if (nextLevel >= 0) {
				Load (nextLevel);
			}
		}

		static List<MonoBehaviour> Behaviours (IEnumerable<GameObject> of)
		{
			return of.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		/// <summary>
		/// Bodies move by their velocity and fall until back on the ground at y = 0, where they
		/// stop; then each overlapping pair of colliders of different roots, one a trigger at least,
		/// gets OnTriggerEnter, OnTriggerStay on later steps, and OnTriggerExit when they part.
		/// </summary>
		static void Step ()
		{
			foreach (GameObject o in objects) {
				Rigidbody body = o.GetComponent<Rigidbody> ();
				if ((object)body == null) {
					continue;
				}
				body.velocity.y -= 9.81f * Time.deltaTime;
				Vector3 p = o.transform.position + body.velocity * Time.deltaTime;
				if (p.y <= 0) {
					p.y = 0;
					body.velocity = new Vector3 ();
				}
				o.transform.position = p;
			}

			List<Collider> colliders = objects.SelectMany (o => o.components.OfType<Collider> ()).Where (c => c.enabled).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i], b = colliders [j];
					if ((a.isTrigger || b.isTrigger) && !ReferenceEquals (a.transform.root, b.transform.root)
						&& (a.transform.position - b.transform.position).magnitude <= a.radius + b.radius) {
						now.Add ((a, b));
					}
				}
			}
			foreach ((Collider a, Collider b) in now) {
				Touch (a, b, contacts.Contains ((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
			}
			foreach ((Collider a, Collider b) in contacts) {
				if (!now.Contains ((a, b))) {
					Touch (a, b, "OnTriggerExit");
				}
			}
			contacts = now;
		}

		static void Touch (Collider a, Collider b, string message)
		{
			Behaviours (new[] { a.gameObject }).ForEach (s => s.Call (message, b));
			Behaviours (new[] { b.gameObject }).ForEach (s => s.Call (message, a));
		}
	}

	public static class Application
	{
		/// <summary>
		/// The level is built at the end of the frame.
		/// </summary>
		public static void LoadLevel (int index)
		{
			Scene.nextLevel = index;
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static int seed { set { generator = new System.Random (value); } }

		/// <summary>
		/// max is excluded.
		/// </summary>
		public static int Range (int min, int max)
		{
			return generator.Next (min, max);
		}

		/// <summary>
		/// max is included.
		/// </summary>
		public static float Range (float min, float max)
		{
			return min + (max - min) * generator.Next (16777217) / 16777216f;
		}
	}

	public static class Mathf
	{
		/// <summary>
		/// Halves go to the even number, as in Unity.
		/// </summary>
		public static float Round (float f)
		{
			return (float)Math.Round (f);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	/// <summary>
	/// A fixed phone-sized landscape screen.
	/// </summary>
	public static class Screen
	{
		public static int width { get { return 1136; } }

		public static int height { get { return 640; } }
	}

	/// <summary>
	/// Kept in PlayerPrefs.txt in the working folder, so a later launch sees what an earlier one saved.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";

		static Dictionary<string, int> Load ()
		{
			return File.Exists (FileName) ? File.ReadAllLines (FileName).Select (l => l.Split ('='))
				.ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Load ().GetValueOrDefault (key, defaultValue);
		}

		public static void SetInt (string key, int value)
		{
			Dictionary<string, int> prefs = Load ();
			prefs [key] = value;
			File.WriteAllLines (FileName, prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll ()
		{
			File.Delete (FileName);
		}
	}
}

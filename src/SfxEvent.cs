/*
 * Reusable particle effect: stopped at start, then moved, randomly rotated and restarted on each
 * SetPlayLocation call.
 */
using UnityEngine;

public class SfxEvent : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		particleSystem.Stop ();
	}

	public void SetPlayLocation (Vector3 pt)
	{
		transform.position = new Vector3 (pt.x, pt.y, pt.z);
		float r = Random.Range (10f, 360f);
		transform.eulerAngles = new Vector3 (r, r, r);
		particleSystem.Stop ();
		particleSystem.Play ();
	}
}

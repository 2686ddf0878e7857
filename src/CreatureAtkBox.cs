/*
 * Trigger box that, while tagged awake, knocks back the player on contact.
 */
using UnityEngine;

public class CreatureAtkBox : MonoBehaviour
{
	private PlayerMove playerMove;
	// Use this for initialization
	void Start ()
	{
		GameObject player = GameObject.FindWithTag ("Player");
		playerMove = player.GetComponent <PlayerMove> ();
	}

	void OnTriggerStay (Collider other)
	{
		if (!gameObject.CompareTag ("AttackBoxWake")) {
			return;
		}

		if (other.transform.root.gameObject.CompareTag ("Player")) {
			playerMove.SetOnDamage ();
		}
		// This runs for any overlapping collider, not only the player, so any contact puts the box
		// to sleep until its tag is set back.
		gameObject.tag = "AttackBoxSleep";
	}
}

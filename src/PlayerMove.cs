/*
 * Player controller driven by flags that other code sets. Each frame it moves forward or backward
 * and turns right or left; forward and right win when both flags of a pair are set. It also
 * mirrors the attack flag into the attack box tag and the hand animation.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
	public GameObject AttackBox;
	public Animator HandAnimator;
	public float moveSp = 1.0f;
	public float turnSp = 1.0f;

	private bool moveForward;
	private bool moveBackward;
	private bool moveLeft;
	private bool moveRight;
	private bool isAttacking;

	// Use this for initialization
	void Start ()
	{
	}

	public void SetMoveForward (bool b)
	{
		moveForward = b;
	}

	public void SetMoveBackward (bool b)
	{
		moveBackward = b;
	}

	public void SetMoveLeft (bool b)
	{
		moveLeft = b;
	}

	public void SetMoveRight (bool b)
	{
		moveRight = b;
	}

	public void SetIsAttacking (bool b)
	{
		isAttacking = b;
	}

	public void SetOnDamage (int dmg_amount = 1)
	{
		// A hit is applied only as a knockback: an upward impulse plus a backward push along the
		// player's facing.
		rigidbody.AddForce (Vector3.up * 10, ForceMode.Impulse);
		rigidbody.AddRelativeForce (Vector3.forward * (-5.0f), ForceMode.Impulse);
		Debug.Log ("Player get attack");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (moveForward) {
			transform.Translate (Vector3.forward * moveSp * Time.deltaTime, Space.Self);
		} else if (moveBackward) {
			transform.Translate (Vector3.forward * -1f * moveSp * Time.deltaTime, Space.Self);
		}
		if (moveRight) {
			// turnSp is scaled by deltaTime, so it is in degrees per second; the default of 1
			// turns one degree per second.
			transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y + turnSp * Time.deltaTime, transform.eulerAngles.z);
		} else if (moveLeft) {
			transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y - turnSp * Time.deltaTime, transform.eulerAngles.z);
		}

		if (isAttacking) {
			// The tag is rewritten every frame, so it follows isAttacking for as long as the flag
			// is held.
			AttackBox.tag = "AttackBoxWake";
			HandAnimator.SetBool ("isAttack", true);
		} else {
			AttackBox.tag = "AttackBoxSleep";
			HandAnimator.SetBool ("isAttack", false);
		}
		
	}
}

/*
 * Enemy that idles or walks at random and switches to a chase mode when hit. moveMode 0 stands
 * still, 1 walks, and 2 runs forward at double speed with the attack box awake. SetOnDamage enters
 * mode 2, and only a later random roll in FixedUpdate_Move drops it back to 0. Movement and
 * turning run from FixedUpdate on step counters; outside mode 2 they pause while the model is not
 * rendered.
 */
using UnityEngine;

public class SpiderMove : MonoBehaviour
{
	public GameObject myAttakBox;
	public GameObject myModel;
	public Animator myAnimator;
	private GameObject attackTarget;
	private float moveSp = 2.0f;
	private float turnSp = 0.5f;
	private int moveMode;
	private int countChangeMoveMode;
	private int countChangeMoveModeMAX = 200;
	private bool isTurnAround;
	private bool isTurnLeft;
	private int countTurn;
	private int countTurnMAX = 50;
	private int countAtkModeChange;
	private int countAtkModeChangeMAX = 200;

	void Start ()
	{
		//random turn of the object
		float r = Random.Range (0f, 360f);
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, r, transform.eulerAngles.z);
		// The first mode change comes after a random 150 to 349 steps, because integer
		// Random.Range excludes its maximum.
		countChangeMoveModeMAX = Random.Range (150, 350);
	}

	public void SetAttackTarget (GameObject atkTarget)
	{
		if (!gameObject || !atkTarget) {
			return;
		}
		attackTarget = atkTarget;
	}

	public void SetOnDamage (GameObject atkObj)
	{
		int r = Random.Range (0, 10);
		// Range(0, 10) gives 0 to 9, so r > 5 turns the spider toward the attacker 4 times in 10.
		if (r > 5) {
			transform.LookAt (atkObj.transform.position);
			transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
		} 
		myAttakBox.tag = "AttackBoxWake";
		attackTarget = atkObj;
		moveMode = 2;
		myAnimator.SetInteger ("MoveMode", 2);
		rigidbody.AddForce (Vector3.up * 10, ForceMode.Impulse);
		rigidbody.AddRelativeForce (Vector3.forward * (-5.0f), ForceMode.Impulse);
	}

	void FixedUpdate ()
	{
		if (!gameObject) {
			return;
		}

		// isVisible is false while no camera renders the model, so off-screen wanderers freeze,
		// but a chasing spider keeps moving.
		if (moveMode != 2 && !myModel.renderer.isVisible) {
			return;

		}
		FixedUpdate_Move ();
		FixedUpdate_TurnAround ();
	}

	void FixedUpdate_Move ()
	{
		switch (moveMode) {
		case 0:
			//Move nope!
			break;
		case 1:
			transform.Translate (Vector3.forward * moveSp * Time.deltaTime, Space.Self);
			break;
		case 2:
			transform.Translate (Vector3.forward * moveSp * 2f * Time.deltaTime, Space.Self);
			countAtkModeChange++;
			// Every 201 steps at the default maximum the chase is re-rolled. On r < 7 (7 in 10)
			// the spider re-aims at a live target and re-wakes its box; otherwise it drops the
			// target and idles.
			if (countAtkModeChange > countAtkModeChangeMAX) {
				countAtkModeChange = 0;
				int r = Random.Range (0, 10);
				if (r < 7) {
					if (attackTarget) {
						transform.LookAt (attackTarget.transform);
						transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
						myAttakBox.tag = "AttackBoxWake";
					}
				} else {
					attackTarget = null;
					myAttakBox.tag = "AttackBoxSleep";
					moveMode = 0;
					myAnimator.SetInteger ("MoveMode", 0);
				}
			}
			break;

		default:
			transform.Translate (Vector3.forward * moveSp * Time.deltaTime, Space.Self);
			break;

		}


		// The wander timer keeps counting in mode 2 but picks a new mode only outside it; there r
		// > 5 (4 in 10) stands still and otherwise walks.
		countChangeMoveMode++;
		if (countChangeMoveMode > countChangeMoveModeMAX) {
			countChangeMoveMode = 0;
			countChangeMoveModeMAX = Random.Range (150, 350);
			if (moveMode != 2) {
				int r = Random.Range (0, 10);
				if (r > 5) {
					moveMode = 0;
					myAnimator.SetInteger ("MoveMode", 0);
				} else {
					moveMode = 1;
					myAnimator.SetInteger ("MoveMode", 1);
				}

			}
		}
	}

	void FixedUpdate_TurnAround ()
	{
		// A chasing spider keeps its heading except when FixedUpdate_Move re-aims it.
		if (moveMode == 2) {
			return;
		}

		//Random turn
		countTurn++;
		if (countTurn > countTurnMAX) {
			countTurn = 0;
			// Turning alternates between on and off periods of 50 to 199 steps; each new turn goes
			// left 6 times in 10 (r ≤ 5).
			countTurnMAX = Random.Range (50, 200);
			if (isTurnAround) {
				isTurnAround = false;
			} else {
				isTurnAround = true;

				int r = Random.Range (0, 10);
				if (r > 5) {
					isTurnLeft = false;
				} else {
					isTurnLeft = true;
				}
			}
		}

		if (isTurnAround) {
			float s = 0f;
			if (isTurnLeft) {
				s = -1 * turnSp;
			} else {
				s = turnSp;
			}
			// turnSp is in degrees per physics step and is not scaled by deltaTime, so a 51-step
			// turn at 0.5 adds 25.5 degrees.
			float y = transform.eulerAngles.y + s;
			transform.eulerAngles = new Vector3 (transform.eulerAngles.x, y, transform.eulerAngles.z);
		}
	}
}

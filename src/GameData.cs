/*
 * Game-wide static values: tree health, hand damage, a wood count kept at zero or above, and the
 * current house trigger that build requests are forwarded to.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
	public static int SmallTreeHealth = 20;
	public static int HandDamage = 1;
	private static int woodNum;
	public static int AttackFrequencyHand = 25;
	private static OnEnterHouseTrig houseTrig;

	// Use this for initialization
	void Start ()
	{
	}


	public static void SetChangeWoodNum (int n = 0)
	{
		woodNum += n;
		// An overshooting subtraction clamps, so with 3 wood, n = -5 leaves 0.
		if (woodNum < 0) {
			woodNum = 0;
		}
	}

	public static int GetWoodNum ()
	{
		return woodNum;
	}

	public static void SetCurrentHouseTrigger (GameObject houseT)
	{
		houseTrig = houseT.GetComponent <OnEnterHouseTrig>();
	}

	public static void SetBuildHouse ()
	{
		// Nothing happens until SetCurrentHouseTrigger has been called.
		if (houseTrig == null) {
			return;
		}
		houseTrig.SetBuildHouse ();
	}
}

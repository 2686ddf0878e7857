/*
 * Choppable tree: each hand hit removes GameData.HandDamage health, adds one wood and plays the
 * shared wood-hit effect at the tree. The tree is destroyed when its health reaches zero.
 */
using UnityEngine;

public class TreeEvent : MonoBehaviour
{
	private int myHealth = 100;
	private GameObject woodSFX;
	private SfxEvent sfxEvt;

	void Start ()
	{
		// Only an object named exactly SmallTree uses the shared health value; other trees start
		// at 100.
		if (gameObject.name == "SmallTree") {
			myHealth = GameData.SmallTreeHealth;
		}

		woodSFX = GameObject.Find ("SFX_WoodHit");
		if (woodSFX) {
			sfxEvt = woodSFX.GetComponent <SfxEvent> ();
		}
	}
	
	public void SetOnPlayerAttack (int AtkType = 0)
	{
		if (!gameObject) {
			return;
		}

		switch (AtkType) {
		case 0://hand
			myHealth -= GameData.HandDamage;
			GameData.SetChangeWoodNum (1);
			if (woodSFX) {
				sfxEvt.SetPlayLocation (transform.position);
			}
			break;

		}

		//check health
		if (myHealth <= 0) {
			DelAll ();
		}
	}

	void DelAll ()
	{
		Destroy (gameObject);
	}
}

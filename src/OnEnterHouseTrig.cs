/*
 * Building-site trigger that builds a house in stages, with housePart and woodCost as parallel
 * arrays indexed by buildPhase. When the player enters, it registers itself with GameData and
 * shows the build button. SetBuildHouse spends wood, reveals the next part and reports progress
 * through GameUI notices.
 */
using UnityEngine;

public class OnEnterHouseTrig : MonoBehaviour {

	GameObject MainCam;
	GameUI myUI;
	GameObject myPlayer;

	public GameObject[] housePart;
	public int[] woodCost;

	bool isPlayerInHouseRange;
	int buildPhase;

	GameObject woodSFX;
	SfxEvent sfxEvt;
	
	// Use this for initialization
	void Start () 
	{
		MainCam = GameObject.FindWithTag("MainCamera");
		myUI = MainCam.GetComponent<GameUI>();

		myPlayer = GameObject.FindWithTag("Player");

		woodSFX = GameObject.Find("SFX_WoodHit");

		if(woodSFX)
		{
			sfxEvt = woodSFX.GetComponent<SfxEvent>();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Once every part is built, entering no longer offers the build button.
		if(buildPhase >= housePart.Length)
		{
			return;
		}

		if(other.gameObject.tag == "Player")
		{
			GameData.SetCurrentHouseTrigger(this.gameObject);
			Debug.Log("Player enter house range");
			myUI.SetBuildBtnVisible(true);

			isPlayerInHouseRange = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			Debug.Log("Player exit house range");
			myUI.SetBuildBtnVisible(false);

			isPlayerInHouseRange = false;
		}
	}

	public void SetBuildHouse()
	{
		if(!isPlayerInHouseRange)
		{
			return;
		}

		// Both arrays are checked because either could be shorter.
		if(buildPhase >= housePart.Length || buildPhase >= woodCost.Length)
		{
			return;
		}

		// When wood is short, for example a cost of 10 with 4 held, it shows NEED 6 MORE WOOD TO
		// BUILD! and spends nothing.
		if(GameData.GetWoodNum() < woodCost[buildPhase])
		{
			int moreResource = woodCost[buildPhase] - GameData.GetWoodNum();

			Debug.Log(moreResource.ToString() + " MORE WOOD NEEDED");

			string disStr = "NEED " + moreResource.ToString() + " MORE WOOD TO BUILD!";
			myUI.SetDisplayNotice(disStr);


		}
		else
		{
			// Wood is removed by passing the cost as a negative change.
			int decreaseRes = -1 * woodCost[buildPhase];
			GameData.SetChangeWoodNum(decreaseRes);

			if(buildPhase < housePart.Length)
			{
				GameObject buildPart = housePart[buildPhase];

				buildPart.collider.enabled = true;
				buildPart.renderer.enabled = true;

				// Keeping the player's own height makes LookAt turn it only about the vertical
				// axis.
				Vector3 lookPos = new Vector3(buildPart.transform.position.x, 
				                              myPlayer.transform.position.y, buildPart.transform.position.z);
				myPlayer.transform.LookAt(lookPos);

				if(woodSFX)
				{
					sfxEvt.SetPlayLocation(lookPos);
				}

				// Advancing the phase moves the next call on to the next part and its cost.
				buildPhase++;

				if(buildPhase < housePart.Length)
				{
					myUI.SetDisplayNotice("I CAN BUILD MORE!");
				}
				else
				{
					myUI.SetDisplayNotice("BUILD COMPLETE!");
				}
			}
		}
	}
}

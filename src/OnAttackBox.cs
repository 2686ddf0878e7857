/*
 * Attack hitbox that acts while its trigger overlaps a rendered object and no cooldown is running.
 * It plays a hit sound, forwards the hit to a tree or spider, and then waits out a cooldown
 * counted in frames.
 */
using UnityEngine;

public class OnAttackBox : MonoBehaviour {

	public Transform HitSfxPoint;
	public GameObject HitSfxObj;

	private SfxEvent sfxEvt;

	bool isInAttackCoolDown;
	int countAttackCoolDown;
	int countAttackCoolDownMAX;

	TreeEvent treeEvt;
	SpiderMove spiderEvt;
	int attackType;

	void Start()
	{
		sfxEvt = HitSfxObj.GetComponent<SfxEvent>();

		// Only an object named AttackBoxHand takes its cooldown length from GameData; otherwise
		// the max stays 0 and the cooldown ends on the first Update.
		if(this.gameObject.name == "AttackBoxHand")
		{
			attackType = 0;
			countAttackCoolDownMAX = GameData.AttackFrequencyHand;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if(isInAttackCoolDown) 
		{
			return;
		}

		if (!other.gameObject.renderer) 
		{ 

			return;
		}

		// Only a box tagged AttackBoxWake deals hits, and any tag it touches, even one with no
		// case, starts the cooldown.
		if(this.gameObject.CompareTag("AttackBoxWake")) 
		{
			
			string tar = other.gameObject.tag;

			Debug.Log("Player hit " + tar);

			sfxEvt.SetPlayLocation(HitSfxPoint.position);

			switch (tar) 
			{
			case "Tree":

				if(other.gameObject)
				{
					treeEvt = other.gameObject.GetComponent<TreeEvent>();
					treeEvt.SetOnPlayerAttack(attackType);
				}
				
				break;
				
			case "Spider":
				
				if(other.gameObject)
				{
					spiderEvt = other.gameObject.GetComponent<SpiderMove>();
					spiderEvt.SetOnDamage(this.gameObject);
				}
				
				break;
				
			default:
				
				break;
				
			}

			isInAttackCoolDown = true;
		}
	}

	void Update()
	{
		if(!isInAttackCoolDown) 
		{
			return;
		}

		countAttackCoolDown++;

		// The cooldown lasts max + 1 Update calls.
		if(countAttackCoolDown > countAttackCoolDownMAX)
		{
			countAttackCoolDown = 0;
			isInAttackCoolDown = false;
		}
	}
}

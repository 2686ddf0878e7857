// The host's level list, doing Unity's part of loading the game's scenes (which are not in this
// project): each level builds just the objects, tags, names and field values that the scripts use.
using System;
using pumpkin.swf;
using UnityEngine;

public static class Levels
{
	public static readonly Action[] All = { Policy, Game, Reuse };

	/// <summary>
	/// Level 0: the policy screen.
	/// </summary>
	public static void Policy ()
	{
		Camera ().AddComponent<PolicyMenu> ();
	}

	/// <summary>
	/// Level 1: the player at the origin facing +z, the small tree straight ahead, the build site
	/// to the right and the spider to the left.
	/// </summary>
	public static void Game ()
	{
		GameObject player = Thing ("Player", 0, 0, 0.5f, false);
		player.tag = "Player";
		player.AddComponent<Rigidbody> ();
		player.AddComponent<Renderer> ();
		GameObject hand = Thing ("Hand", 0.3f, 0.5f, 0, false, player);
		GameObject handBox = Thing ("AttackBoxHand", 0, 1, 0.5f, true, player);
		PlayerMove move = player.AddComponent<PlayerMove> ();
		move.AttackBox = handBox;
		move.HandAnimator = hand.AddComponent<Animator> ();
		move.moveSp = 3;
		move.turnSp = 90;
		OnAttackBox attack = handBox.AddComponent<OnAttackBox> ();
		attack.HitSfxPoint = handBox.transform;
		attack.HitSfxObj = Effect ("SFX_Hit");

		Effect ("SFX_WoodHit");
		Tree ("SmallTree", 0, 6);
		Tree ("BigTree", -4, 10);

		GameObject spider = Thing ("Spider", -8, 0, 0.5f, false);
		spider.tag = "Spider";
		spider.AddComponent<Rigidbody> ();
		spider.AddComponent<Renderer> ();
		GameObject spiderBox = Thing ("SpiderAttackBox", 0, 1, 1.5f, true, spider);
		spiderBox.tag = "AttackBoxSleep";
		spiderBox.AddComponent<CreatureAtkBox> ();
		SpiderMove spiderMove = spider.AddComponent<SpiderMove> ();
		spiderMove.myAttakBox = spiderBox;
		spiderMove.myModel = spider;
		spiderMove.myAnimator = spider.AddComponent<Animator> ();

		OnEnterHouseTrig site = Thing ("BuildSite", 8, 0, 2, true).AddComponent<OnEnterHouseTrig> ();
		site.housePart = new[] { HousePart ("HouseFloor", 8, 0), HousePart ("HouseRoof", 8, 0) };
		site.woodCost = new[] { 5, 10 };

		Camera ().AddComponent<GameUI> ().PlayerObj = player;
		GameObject ads = new GameObject ("AdManager");
		ads.tag = "AdManager";
		ads.AddComponent<AdEvent> ();
	}

	/// <summary>
	/// Level 2: the reused cover alone.
	/// </summary>
	public static void Reuse ()
	{
		Camera ().AddComponent<GameUI_Reuse> ();
	}

	static GameObject Camera ()
	{
		GameObject cam = new GameObject ("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<MovieClipOverlayCameraBehaviour> ();
		return cam;
	}

	/// <summary>
	/// An object on the ground at (x, 0, z), under parent when one is given, with a collider of
	/// that radius when it is above 0.
	/// </summary>
	static GameObject Thing (string name, float x, float z, float radius, bool trigger, GameObject parent = null)
	{
		GameObject o = new GameObject (name);
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3 (x, 0, z);
		if (radius > 0) {
			Collider c = o.AddComponent<Collider> ();
			c.radius = radius;
			c.isTrigger = trigger;
		}
		return o;
	}

	static GameObject Effect (string name)
	{
		GameObject o = Thing (name, 0, 0, 0, false);
		o.AddComponent<ParticleSystem> ();
		o.AddComponent<SfxEvent> ();
		return o;
	}

	static void Tree (string name, float x, float z)
	{
		GameObject o = Thing (name, x, z, 0.5f, false);
		o.tag = "Tree";
		o.AddComponent<Renderer> ();
		o.AddComponent<TreeEvent> ();
	}

	static GameObject HousePart (string name, float x, float z)
	{
		GameObject o = Thing (name, x, z, 1, false);
		o.collider.enabled = false;
		o.AddComponent<Renderer> ().enabled = false;
		return o;
	}
}

/*
 * Plays the host's levels as a player would: Scene.Load builds a level, Run steps Scene.Frame, and
 * Touch and Tap send presses to named clips through the overlay camera. Results come back from the
 * camera's drawn text (Shown, Notice), the clip tree (Clip), console lines captured in log
 * (Logged), and GameData, PlayerPrefs and Appodeal. Touches need a loaded level that adds the
 * overlay camera, since MovieClipOverlayCameraBehaviour.instance is set by the camera's Awake.
 */
using System;
using System.IO;
using System.Linq;
using AppodealAds.Unity.Api;
using pumpkin.display;
using pumpkin.swf;
using pumpkin.text;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test loads the host program's own levels and plays them with frames and touches. The
/// stand-ins keep global state, so each test resets it, and the tests of this one class run one
/// at a time.
/// </summary>
public class GameTests
{
	readonly StringWriter log = new StringWriter ();

	public GameTests ()
	{
		// Every Console write, Debug.Log and Appodeal's printed lines included, lands here for
		// Logged to count.
		Console.SetOut (log);
		PlayerPrefs.DeleteAll ();
		// Subtracting the current count brings the wood back to 0, whatever an earlier test left.
		GameData.SetChangeWoodNum (-GameData.GetWoodNum ());
		UnityEngine.Random.seed = 1;
		Scene.levels = Levels.All;
	}

	/// <summary>
	/// FindWithTag gives null when the loaded scene has no Player, so this throws there.
	/// </summary>
	static Transform Player { get { return GameObject.FindWithTag ("Player").transform; } }

	/// <summary>
	/// Each frame is one Time.deltaTime of 1/60 s, so 60 frames make one second of game time.
	/// </summary>
	static void Run (int frames)
	{
		for (; frames > 0; frames--) {
			Scene.Frame ();
		}
	}

	static void Touch (string name, bool press)
	{
		// Touch gives false when no clip has that name or it or an ancestor can't take the mouse;
		// the name is the failure message.
		Assert.True (MovieClipOverlayCameraBehaviour.instance.Touch (name, press), name);
	}

	static void Tap (string name)
	{
		// No frame runs between press and release, so only the clip's listeners see a tap, not any
		// Update.
		Touch (name, true);
		Touch (name, false);
	}

	static bool Shown (string path)
	{
		// Draw skips a hidden object and everything under it, so a path appears only while it and
		// all its ancestors are visible; the trailing space stops "All/a" from matching "All/ab".
		return MovieClipOverlayCameraBehaviour.instance.Draw ().Split ('\n').Any (l => l.StartsWith (path + " "));
	}

	static DisplayObject Clip (string path)
	{
		DisplayObject o = MovieClipOverlayCameraBehaviour.instance.stage;
		// Follows the names whether or not they are visible; a missing last name gives null, a
		// missing earlier one throws.
		foreach (string name in path.Split ('/')) {
			o = ((MovieClip)o).getChildByName (name);
		}
		return o;
	}

	static string Notice ()
	{
		// Null while the notice box is hidden, so a closed notice differs from an empty one.
		return Shown ("AllImg/noticeImg") ? ((TextField)Clip ("AllImg/noticeImg/noticeTxt")).text : null;
	}

	int Logged (string line)
	{
		// Counts whole lines equal to the text; TrimEnd drops a carriage return that a Windows
		// newline leaves.
		return log.ToString ().Split ('\n').Count (l => l.TrimEnd () == line);
	}

	[Fact]
	public void PolicyOkSavesConsentAndLaterLaunchesGoStraightToTheGame ()
	{
		Scene.Load (0);
		Run (1);
		Assert.True (Shown ("All/policyDialog"));
		Touch ("okBtn", true);
		Run (1);
		// A press alone saves nothing; the consent is written on release.
		Assert.Equal (0, PlayerPrefs.GetInt ("PolicyPass"));
		Touch ("okBtn", false);
		Run (1);
		Assert.Equal (1, PlayerPrefs.GetInt ("PolicyPass"));
		Assert.NotNull (GameObject.FindWithTag ("Player"));

		// PlayerPrefs lives in a file and outlasts Scene.Load, so with consent saved a fresh level
		// 0 reaches the game within one frame and no touch.
		Scene.Load (0);
		Run (1);
		Assert.NotNull (GameObject.FindWithTag ("Player"));
	}

	[Fact]
	public void CancelWindowClosesOnTapAndPrivacyPagesWrapForwardButStopAtOne ()
	{
		Scene.Load (0);
		Run (1);
		Tap ("noBtn");
		Assert.True (Shown ("All/cancelDialog"));
		Tap ("cancelDialog");
		Assert.False (Shown ("All/cancelDialog"));

		Tap ("PrivacyBtn");
		MovieClip text = (MovieClip)Clip ("All/PrivacyDialog/PrivacyText");
		// gotoAndStop clamps below 1 up to 1, so the first page can't go lower.
		Tap ("PrivacyPreviousBtn");
		Assert.Equal (1, text.currentFrame);
		Tap ("PrivacyNextBtn");
		Tap ("PrivacyNextBtn");
		Assert.Equal (3, text.currentFrame);
		Tap ("PrivacyNextBtn");
		Assert.Equal (1, text.currentFrame);
		Tap ("ClosePrivacyBtn");
		Assert.False (Shown ("All/PrivacyDialog"));
	}

	[Fact]
	public void HeldArrowsMoveAndTurnThePlayerAndForwardWinsOverBackward ()
	{
		Scene.Load (1);
		Run (1);
		Touch ("arrowUp", true);
		Touch ("arrowDown", true);
		// moveSp is 3 in Levels.Game, so 61 frames of 1/60 s come to about 3.05 units, inside 2.9
		// to 3.1.
		Run (61);
		Assert.InRange (Player.position.z, 2.9f, 3.1f);
		Touch ("arrowUp", false);
		Run (61);
		Assert.InRange (Player.position.z, -0.1f, 0.2f);
		Touch ("arrowDown", false);

		Touch ("arrowLeft", true);
		Run (31);
		// turnSp is 90 a second; turning left lowers the heading, and eulerAngles reads it back
		// within 0 to 360, so about 45 degrees left shows as about 315.
		Assert.InRange (Player.eulerAngles.y, 314f, 316f);
	}

	[Fact]
	public void ChoppingTheSmallTreeGivesOneWoodAHitOncePerCooldownUntilItFalls ()
	{
		Scene.Load (1);
		Run (1);
		Touch ("arrowUp", true);
		// 100 frames at 3 units a second put the player near z = 5, so the hand box one unit
		// ahead, radius 0.5, overlaps the small tree at z = 6.
		Run (100);
		Touch ("arrowUp", false);
		Touch ("attackBtn", true);
		Run (104);
		// Four hits in 104 held frames, then 16 more in 26 × 16, set the pace at one hit each 26
		// frames, one wood each.
		Assert.Equal (4, Logged ("Player hit Tree"));
		Assert.Equal (4, GameData.GetWoodNum ());

		Run (26 * 16);
		Assert.Null (GameObject.Find ("SmallTree"));
		Assert.Equal (20, Logged ("Player hit Tree"));
		Assert.Equal (20, GameData.GetWoodNum ());
		Run (51);
		Assert.Equal ("20", ((TextField)Clip ("AllImg/Inventory/woodTxt")).text);
	}

	[Fact]
	public void BuildSiteOffersTheButtonAndEachPressSpendsWoodOnTheNextPart ()
	{
		Scene.Load (1);
		Run (1);
		// The player's collider, radius 0.5, lies inside the site's trigger of radius 2, so the
		// next frame's physics step sends OnTriggerEnter.
		Player.position = GameObject.Find ("BuildSite").transform.position;
		Run (1);
		Assert.True (Shown ("AllImg/buildBtn"));
		Tap ("buildBtn");
		Assert.Equal ("NEED 5 MORE WOOD TO BUILD!", Notice ());

		// woodCost is 5 then 10: 15 − 5 leaves 10 and shows the floor, then 10 − 10 leaves 0 and
		// enables the roof.
		GameData.SetChangeWoodNum (15);
		Tap ("buildBtn");
		Assert.Equal (10, GameData.GetWoodNum ());
		Assert.True (GameObject.Find ("HouseFloor").renderer.enabled);
		Assert.False (GameObject.Find ("HouseRoof").renderer.enabled);
		Assert.Equal ("I CAN BUILD MORE!", Notice ());
		Tap ("buildBtn");
		Assert.Equal (0, GameData.GetWoodNum ());
		Assert.True (GameObject.Find ("HouseRoof").collider.enabled);
		Assert.Equal ("BUILD COMPLETE!", Notice ());

		// At the origin the distance 8 is past 0.5 + 2, so the step sends OnTriggerExit.
		Player.position = new Vector3 ();
		Run (1);
		Assert.False (Shown ("AllImg/buildBtn"));
	}

	[Fact]
	public void HittingTheSpiderStartsItsChaseAndItsAwakeBoxKnocksThePlayerOnce ()
	{
		Scene.Load (1);
		Run (1);
		GameObject spider = GameObject.FindWithTag ("Spider");
		Player.position = spider.transform.position + new Vector3 (1.5f, 0, 0);
		// At heading 270 the hand box's local (0, 0, 1) turns to world (−1, 0, 0), putting it at x
		// = −7.5, 0.5 from the spider's centre and within the 0.5 + 0.5 that Scene.Step tests.
		Player.eulerAngles = new Vector3 (0, 270, 0);
		Touch ("attackBtn", true);
		Run (5);
		Touch ("attackBtn", false);
		Assert.Equal (1, Logged ("Player hit Spider"));
		Assert.Equal (2, spider.GetComponent<Animator> ().GetInteger ("MoveMode"));

		Run (60);
		Assert.Equal (1, Logged ("Player get attack"));
		Assert.True (Player.position.y > 1);
		Assert.True (Player.position.x > spider.transform.position.x + 5);
		Assert.Equal ("AttackBoxSleep", GameObject.Find ("SpiderAttackBox").tag);
	}

	[Fact]
	public void SessionEndsInACountdownFadeAdAndContinueThatStartsANewSession ()
	{
		Scene.Load (1);
		Run (48 * 61);
		Assert.Equal ("BREAK IN 3", Notice ());
		Run (61);
		Assert.Equal ("BREAK IN 2", Notice ());
		Run (61);
		Assert.Equal ("BREAK IN 1", Notice ());
		Assert.True (Shown ("AllImg/coverMC"));

		Run (82);
		Assert.Equal (1, Logged ("Should show ad"));
		// Appodeal.show prints this only for a type that was initialised and then cached.
		Assert.Contains ("Appodeal: showing ad type", log.ToString ());
		Assert.False (Shown ("AllImg/continueBtn"));
		Run (88);
		Tap ("continueBtn");
		Assert.False (Shown ("AllImg/continueBtn"));

		int frames = 0;
		// Stopping at 72 × 61 frames makes a countdown that never comes fail the range check
		// rather than loop on.
		for (; Notice () != "BREAK IN 3" && frames < 72 * 61; frames++) {
			Run (1);
		}
		Assert.InRange (frames, 57 * 61, 69 * 61);
	}

	[Fact]
	public void AShowShowsWhicheverTypeIsLoadedAndShownTypesAreCachedAgainEvery1901Frames ()
	{
		Scene.Load (1);
		Run (1);
		AdEvent ads = GameObject.FindWithTag ("AdManager").GetComponent<AdEvent> ();
		// cache readies only initialised types and show clears a type, so with gone used up,
		// isLoaded (kept) false after SetShowAd shows that SetShowAd showed kept.
		foreach ((int kept, int gone) in new[] { (1, 128), (128, 1) }) {
			Appodeal.show (gone);
			for (int i = 0; i < 20; i++) {
				Appodeal.cache (kept);
				ads.SetShowAd ();
				Assert.False (Appodeal.isLoaded (kept));
			}
		}

		// With the Run (1) above, 1900 frames leave type 1 unloaded and the 1901st caches it and
		// 128.
		Run (1899);
		Assert.False (Appodeal.isLoaded (1));
		Run (1);
		Assert.True (Appodeal.isLoaded (1));
		Assert.True (Appodeal.isLoaded (128));
	}

	[Fact]
	public void ReusedCoverFadesInAndHides ()
	{
		Scene.Load (2);
		Run (49);
		Assert.True (Shown ("AllImg/coverMC"));
		Run (2);
		Assert.False (Shown ("AllImg/coverMC"));
	}

	[Fact]
	public void UIRatioRoundsToHundredths ()
	{
		Assert.Equal (1.01f, SWFUI_SCALE.GetActualUIRatio (1136, 100));
		Assert.Equal (1f, SWFUI_SCALE.GetActualUIRatio (1134, 100));
	}

	[Fact]
	public void WoodCountNeverDropsBelowZero ()
	{
		GameData.SetChangeWoodNum (3);
		GameData.SetChangeWoodNum ();
		Assert.Equal (3, GameData.GetWoodNum ());
		// Taking 5 from 3 stops at 0 rather than −2.
		GameData.SetChangeWoodNum (-5);
		Assert.Equal (0, GameData.GetWoodNum ());
	}

	[Fact]
	public void NoticeShowsFor121FramesAndANewNoticeRestartsTheCount ()
	{
		Scene.Load (1);
		Run (1);
		GameUI ui = GameObject.FindWithTag ("MainCamera").GetComponent<GameUI> ();
		ui.SetDisplayNotice ("A");
		Run (120);
		Assert.Equal ("A", Notice ());
		Run (1);
		Assert.Null (Notice ());

		ui.SetDisplayNotice ("A");
		Run (100);
		// B arrives 100 frames into A and still lasts its own 120 frames, 220 after A began.
		ui.SetDisplayNotice ("B");
		Run (120);
		Assert.Equal ("B", Notice ());
		Run (1);
		Assert.Null (Notice ());
	}
}

/*
 * Shows the first-launch policy screen, built from a SWF movie clip on the overlay camera's stage,
 * and loads scene 1 once the policy is accepted. Start looks up the child clips, scales them by a
 * ratio measured from a hidden reference clip, centres the dialogs and wires the tap handlers;
 * OnDisable removes those same handlers. Acceptance is stored in PlayerPrefs under "PolicyPass",
 * so later launches go straight to the loading clip. The privacy dialog pages through the frames
 * of its text clip.
 */
using UnityEngine;

using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;

public class PolicyMenu : MonoBehaviour
{
	private Stage myStage;
	private MovieClip myUI;
	private MovieClip policyWindow;
	private MovieClip cancelWindow;
	private MovieClip nowLoading;
	private MovieClip okBtn;
	private MovieClip cancelBtn;

	private MovieClip privacyBtn;
	private MovieClip privacyDialog;
	private MovieClip privacyText;
	private MovieClip privacyPreviousBtn;
	private MovieClip closePrivacyBtn;
	private MovieClip privacyNextBtn;
	private MovieClip testScreenScale;

	private int hasAgreedPolicy;

	// Use this for initialization
	void Start ()
	{
		// Without the overlay camera there is no stage, so nothing is built and myUI stays null.
		if (MovieClipOverlayCameraBehaviour.instance == null) {
			return;
		}
		
		myStage = MovieClipOverlayCameraBehaviour.instance.stage;
		
		myUI = new MovieClip ("Art/Policy.swf:All");
		myStage.addChild (myUI);

		policyWindow = myUI.getChildByName ("policyDialog")as MovieClip;
		cancelWindow = myUI.getChildByName ("cancelDialog")as MovieClip;
		nowLoading = myUI.getChildByName ("nowLoading")as MovieClip;
		privacyBtn = myUI.getChildByName ("PrivacyBtn")as MovieClip;
		privacyDialog = myUI.getChildByName ("PrivacyDialog")as MovieClip;
		// The privacy text and its paging buttons are children of the privacy dialog, while okBtn
		// and noBtn are children of the policy dialog.
		privacyText = privacyDialog.getChildByName ("PrivacyText")as MovieClip;
		privacyPreviousBtn = privacyDialog.getChildByName ("PrivacyPreviousBtn")as MovieClip;
		privacyNextBtn = privacyDialog.getChildByName ("PrivacyNextBtn")as MovieClip;
		closePrivacyBtn = privacyDialog.getChildByName ("ClosePrivacyBtn")as MovieClip;

		okBtn = policyWindow.getChildByName ("okBtn")as MovieClip;
		testScreenScale = myUI.getChildByName ("TestScreenScale")as MovieClip;
		cancelBtn = policyWindow.getChildByName ("noBtn")as MovieClip;


		// The ratio must be set before positioning, because privacyBtn's placement below uses its
		// width and height after scaling.
		float screen_ratio = SWFUI_SCALE.GetActualUIRatio (Screen.width, testScreenScale.width);
		Debug.Log ("screen ratio is: " + screen_ratio);
		//set ui scale ratio

		SetScaleUI (policyWindow, screen_ratio);
		SetScaleUI (cancelWindow, screen_ratio);
		SetScaleUI (nowLoading, screen_ratio);
		SetScaleUI (privacyBtn, screen_ratio);
		SetScaleUI (privacyDialog, screen_ratio);
		
		// Screen.width / 2 is integer division, so an odd width of 1081 centres at 540.
		policyWindow.x = Screen.width / 2;
		policyWindow.y = Screen.height / 2;
		
		cancelWindow.x = policyWindow.x;
		cancelWindow.y = policyWindow.y;
		
		nowLoading.x = Screen.width / 2;
		nowLoading.y = Screen.height / 2;
		
		privacyDialog.x = Screen.width / 2;
		privacyDialog.y = Screen.height / 2;
		
		// Offsets by half the button's size, so a centre-registered clip has its edges 20 scaled
		// units from the left and bottom of the screen.
		privacyBtn.x = 20f * screen_ratio + privacyBtn.width / 2f;
		privacyBtn.y = Screen.height - 20f * screen_ratio - privacyBtn.height / 2f;
		testScreenScale.visible = false;
		

		cancelWindow.addEventListener (MouseEvent.MOUSE_UP, OnTapCancelWindow);

		okBtn.addEventListener (MouseEvent.MOUSE_UP, OnTapOkBtn);
		cancelBtn.addEventListener (MouseEvent.MOUSE_UP, OnTapCancelBtn);
		privacyBtn.addEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyBtn);
		privacyNextBtn.addEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyNextBtn);
		privacyPreviousBtn.addEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyPreviousBtn);
		closePrivacyBtn.addEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyCloseBtn);

		// GetInt returns 0 when the key is missing, so a first launch shows the policy window.
		hasAgreedPolicy = PlayerPrefs.GetInt ("PolicyPass");

		if (hasAgreedPolicy != 0) {
			cancelWindow.visible = false;
			policyWindow.visible = false;
			policyWindow.mouseEnabled = false;
			privacyDialog.visible = false;
			privacyDialog.mouseEnabled = false;

			nowLoading.visible = true;

			// This path needs no tap: the loading clip is shown and scene 1 is requested at once.
			Application.LoadLevel (1);

		} else {
			cancelWindow.visible = false;
			cancelWindow.mouseEnabled = false;
			nowLoading.visible = false;
			nowLoading.mouseEnabled = false;
			privacyDialog.visible = false;

			// Starts the privacy text on its first page so the paging handlers count from frame 1.
			privacyText.gotoAndStop (1);
		}

	}

	private void OnTapOkBtn (CEvent evt)
	{
		// Storing the flag before loading makes later launches take the skip branch in Start.
		PlayerPrefs.SetInt ("PolicyPass", 1);
		policyWindow.visible = false;
		cancelWindow.visible = false;

		nowLoading.visible = true;

		Application.LoadLevel (1);
	}

	private void OnTapCancelBtn (CEvent evt)
	{
		// Declining only shows the cancel dialog; tapping it hides it again through
		// OnTapCancelWindow, which leaves the policy window in place.
		cancelWindow.visible = true;
		cancelWindow.mouseEnabled = true;
	}

	private void OnTapCancelWindow (CEvent evt)
	{
		cancelWindow.visible = false;
		cancelWindow.mouseEnabled = false;
	}

	private void OnTapPrivacyBtn (CEvent evt)
	{

		// Toggles visibility only; mouseEnabled keeps whatever Start set.
		if (privacyDialog.visible) {
			privacyDialog.visible = false;
		} else {
			privacyDialog.visible = true;
		}

	}

	private void OnTapPrivacyNextBtn (CEvent evt)
	{
		// Next wraps around: on the last of 4 frames it returns to frame 1.
		if (privacyText.currentFrame >= privacyText.totalFrames) {
			privacyText.gotoAndStop (1);
		} else {
			privacyText.gotoAndStop (privacyText.currentFrame + 1);
		}
		
	}

	private void OnTapPrivacyPreviousBtn (CEvent evt)
	{
		// Previous stops at frame 1 instead of wrapping.
		if (privacyText.currentFrame <= 1) {
			privacyText.gotoAndStop (1);
		} else {
			privacyText.gotoAndStop (privacyText.currentFrame - 1);
		}
	}

	private void OnTapPrivacyCloseBtn (CEvent evt)
	{
		privacyDialog.visible = false;
	}

	
	private void SetScaleUI (MovieClip tar, float ratios)
	{
		// Uniform scaling keeps each dialog's aspect ratio.
		tar.scaleX = ratios;
		tar.scaleY = ratios;
	}

	void OnDisable ()
	{
		// Start returned before building the UI, so no listener was added.
		if (myUI == null) {
			return;
		}

		// Each removal pairs with an addEventListener in Start using the same handler, so both
		// lists must change together.
		cancelWindow.removeEventListener (MouseEvent.MOUSE_UP, OnTapCancelWindow);
		
		okBtn.removeEventListener (MouseEvent.MOUSE_UP, OnTapOkBtn);
		cancelBtn.removeEventListener (MouseEvent.MOUSE_UP, OnTapCancelBtn);
		privacyBtn.removeEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyBtn);
		privacyNextBtn.removeEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyNextBtn);
		privacyPreviousBtn.removeEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyPreviousBtn);
		closePrivacyBtn.removeEventListener (MouseEvent.MOUSE_UP, OnTapPrivacyCloseBtn);
	}
}

/*
 * Builds a SWF-based HUD on the overlay stage, turns pointer events on its arrow pad and attack
 * button into held-input flags, and passes those flags to PlayerMove every frame. It also runs a
 * timed session: a frame counter ticks a session clock down, a countdown notice appears near the
 * end, and at zero a full-screen cover fades in over the game. When that fade finishes, frame
 * counters first ask AdEvent to show an ad and then reveal a continue button. Releasing that
 * button fades the cover away and starts a new session of random length.
 */
using UnityEngine;

using System;


using pumpkin.swf;
using pumpkin.tween;
using pumpkin.display;
using pumpkin.text;
using pumpkin.external;
using pumpkin.media;
using pumpkin.printing;
using pumpkin.events;
using pumpkin.geom;
using pumpkin.filesystem;
using pumpkin.net;
using pumpkin.display3d;
using pumpkin.utils;
using pumpkin.crypto;


public class GameUI : MonoBehaviour {

	Stage myStage;

	MovieClip Allimg;

	MovieClip coverImg;

	// buttons, controls

	MovieClip arrowPad;
	MovieClip arrowUp;
	MovieClip arrowDown;
	MovieClip arrowLeft;
	MovieClip arrowRight;

	MovieClip attackBtn;
	MovieClip buildBtn;
	MovieClip continueBtn;


	// inventory

	MovieClip inventoryImg;
	MovieClip woodIcon;
	TextField woodTxt;

	/// <summary>
	/// Frames since the wood count was last written to woodTxt; the count is refreshed once this
	/// passes 50.
	/// </summary>
	int countInventoryUpdate;

	// others

	bool isFadingIn;
	bool isFadingOut;


	MovieClip noticeImg;
	TextField noticeTxt;

	bool isShowingNotice;
	/// <summary>
	/// SetDisplayNotice restarts this count, so a new notice replaces the old one with a full
	/// display time.
	/// </summary>
	int countShowNotice;
	

	/// <summary>
	/// Held-input flags set by the press handlers and cleared by the release handlers;
	/// UpdatePressButton turns them into PlayerMove calls each frame.
	/// </summary>
	bool isPressUp;
	bool isPressDown;
	bool isPressLeft;
	bool isPressRight;
	bool isPressAttack;

	public GameObject PlayerObj;
	PlayerMove playerMove;

	/// <summary>
	/// Frame counter for the session clock; gameSessionTime drops by one each time this passes 60,
	/// and the first session starts at 50 such steps.
	/// </summary>
	int countGameTime;
	int gameSessionTime = 50;

	bool isGameOver;

	/// <summary>
	/// Picks what happens when a fade-out completes; CheckFadingOutEvent handles only ShowAd.
	/// </summary>
	string fadingOutEvent = "ShowAd";
	bool isCountShowAd;
	bool isCountShowContinueBtn;

	/// <summary>
	/// Frame counts after the fade-out: the ad is requested once countShowAd passes 30, then the
	/// continue button appears once countShowContinueBtn passes 87.
	/// </summary>
	int countShowAd;
	int countShowAdMAX = 30;
	int countShowContinueBtn;
	int countShowContinueBtnMAX = 87;

	AdEvent adEvt;

	// Use this for initialization
	void Start () 
	{
		// Without the overlay camera there is no stage, so myStage stays null and Update skips all
		// work.
		if(MovieClipOverlayCameraBehaviour.instance == null)
		{
			return;
		}

		myStage = MovieClipOverlayCameraBehaviour.instance.stage;

		// get player control script
		
		playerMove = PlayerObj.GetComponent<PlayerMove>();

		// get ad manager
		
		GameObject adObj = GameObject.FindWithTag("AdManager");
		// Needs an object tagged AdManager that carries AdEvent; it is used when a session ends.
		adEvt = adObj.GetComponent<AdEvent>();

		// The clips must exist before listeners are attached and before SetFadeIn touches
		// coverImg.
		AddGameUI();
		AddListener();

		SetFadeIn();
	}

	public void SetDisplayNotice(string str)
	{
		countShowNotice = 0;

		SetShowMC(noticeImg);
		noticeTxt.text = str;
		isShowingNotice = true;
	}

	public void SetBuildBtnVisible(bool b)
	{
		if(b)
		{
			SetShowMC(buildBtn);
		}
		else
		{
			SetHideMC(buildBtn);
		}
	}

	void SetFadeIn()
	{
		isFadingIn = true;

		SetShowMC(coverImg);
		// Starting fully opaque, the cover loses 0.02 alpha per frame in UpdateFading, so it
		// clears after about 50 frames.
		coverImg.alpha = 1.0f;
	}

	void SetFadeOut()
	{
		isFadingOut = true;
		
		SetShowMC(coverImg);
		coverImg.alpha = 0.0f;
	}

	void SetHideMC(MovieClip tar)
	{
		// Hiding also turns off mouse input, so an invisible clip cannot receive presses.
		tar.visible = false;
		
		tar.mouseEnabled = false;
		tar.mouseChildrenEnabled = false;
	}
	
	void SetShowMC(MovieClip tar)
	{
		tar.visible = true;
		
		tar.mouseEnabled = true;
		tar.mouseChildrenEnabled = true;
	}

	void SetScaleUI(MovieClip tar, float ratios)
	{
		tar.scaleX = ratios;
		tar.scaleY = ratios;
	}

	void SetHoverButton(MovieClip tar)
	{
		// Press and enter both dim the button to half alpha; release and leave restore it.
		tar.addEventListener(MouseEvent.MOUSE_ENTER, OnHoverInButton);
		tar.addEventListener(MouseEvent.MOUSE_DOWN, OnHoverInButton);
		
		tar.addEventListener(MouseEvent.MOUSE_LEAVE, OnHoverOutButton);
		tar.addEventListener(MouseEvent.MOUSE_UP, OnHoverOutButton);
	}

	void OnHoverInButton(CEvent e)
	{
		MovieClip tar = e.currentTarget as MovieClip;
		tar.alpha = 0.5f;
	}
	
	void OnHoverOutButton(CEvent e)
	{
		MovieClip tar = e.currentTarget as MovieClip;
		tar.alpha = 1.0f;
	}

	void OnPressArrowUp(CEvent e)
	{
		isPressUp = true;
	}

	void OnPressArrowDown(CEvent e)
	{
		isPressDown = true;
	}

	void OnPressArrowLeft(CEvent e)
	{
		isPressLeft = true;
	}

	void OnPressArrowRight(CEvent e)
	{
		isPressRight = true;
	}

	void OnReleaseArrowUp(CEvent e)
	{
		isPressUp = false;
	}
	
	void OnReleaseArrowDown(CEvent e)
	{
		isPressDown = false;
	}
	
	void OnReleaseArrowLeft(CEvent e)
	{
		isPressLeft = false;
	}
	
	void OnReleaseArrowRight(CEvent e)
	{
		isPressRight = false;
	}

	void OnPressAttack(CEvent e)
	{
		isPressAttack = true;
	}
	
	void OnReleaseAttack(CEvent e)
	{
		isPressAttack = false;
	}

	void OnReleaseBuildBtn(CEvent e)
	{
		GameData.SetBuildHouse();
	}



	void OnReleaseContinueBtn(CEvent e)
	{
		SetFadeIn();

		SetHideMC(continueBtn);
		// Clearing isGameOver lets UpdateGameTime count the session clock again.
		isGameOver = false;
		// Integer Random.Range excludes the max, so the next session lasts 59 to 71 clock steps.
		gameSessionTime = UnityEngine.Random.Range(59, 72);
	}

	// Update is called once per frame

	void Update()
	{
		// Start returned before building the UI, so there is nothing to update.
		if(myStage == null)
		{
			return;
		}

		UpdateFading();

		UpdateNotice();

		UpdatePressButton();

		UpdateInventoryResourceNum();

		UpdateGameTime();
	}

	void UpdateFading()
	{
		if(isFadingIn)
		{
			coverImg.alpha -= 0.02f;

			// Testing <= 0 instead of equality absorbs float drift from the repeated 0.02 steps.
			if(coverImg.alpha <= 0f)
			{
				isFadingIn = false;
				
				SetHideMC(coverImg);
				
				Debug.Log("Game Start");
			}
		}
		else if(isFadingOut)
		{
			coverImg.alpha += 0.02f;

			if(coverImg.alpha >= 1f)
			{
				isFadingOut = false;

				CheckFadingOutEvent();
			}
		}
	}

	void CheckFadingOutEvent()
	{
		switch (fadingOutEvent) 
		{
		case "ShowAd":

			isCountShowAd = true;
			break;
		}
	}

	void UpdateNotice()
	{
		if(!isShowingNotice)
		{
			return;
		}

		countShowNotice++;

		// The notice stays up for 121 Update calls after it is shown.
		if(countShowNotice > 120)
		{
			countShowNotice = 0;

			isShowingNotice = false;

			SetHideMC(noticeImg);
		}
	}

	void UpdatePressButton()
	{
		// up down

		if(isPressUp)
		{
			playerMove.SetMoveForward(true);
		}
		else
		{
			playerMove.SetMoveForward(false);

			if(isPressDown)
			{
				playerMove.SetMoveBackward(true);
			}
			else
			{
				playerMove.SetMoveBackward(false);
			}
		}

		// left right

		if(isPressRight)
		{
			playerMove.SetMoveRight(true);
		}
		else
		{
			playerMove.SetMoveRight(false);
			
			if(isPressLeft)
			{
				playerMove.SetMoveLeft(true);
			}
			else
			{
				playerMove.SetMoveLeft(false);
			}
		}

		// attack

		if(isPressAttack)
		{
			playerMove.SetIsAttacking(true);
		}
		else
		{
			playerMove.SetIsAttacking(false);
		}
	}

	void UpdateInventoryResourceNum()
	{
		countInventoryUpdate++;

		// GameData is read only once every 51 frames, not every frame.
		if(countInventoryUpdate > 50)
		{
			countInventoryUpdate = 0;

			int woodNum = GameData.GetWoodNum();
			woodTxt.text = woodNum.ToString();
		}
	}
	
	void UpdateGameTime()
	{
		if(!isGameOver)
		{
			countGameTime++;
			
			// The clock drops by one every 61 frames; from 50 it reaches 2 after 48 steps and
			// shows BREAK IN 3, then hits 0 two steps later.
			if(countGameTime > 60)
			{
				countGameTime = 0;
				
				gameSessionTime--;
				
				switch(gameSessionTime) 
				{
				case 2:
					SetDisplayNotice("BREAK IN 3");
					break;
					
				case 1:
					SetDisplayNotice("BREAK IN 2");
					break;
					
				// At zero the session ends: the last notice shows, the clock stops and the cover
				// fades in; the ad sequence starts when that fade completes.
				case 0:
					SetDisplayNotice("BREAK IN 1");
					
					isGameOver = true;

					SetFadeOut();
					
					break;
					
				default:
					break;
				}
				
			}
		}
		else
		{
			// CheckFadingOutEvent sets isCountShowAd, so this count waits until the fade-out has
			// finished.
			if(isCountShowAd)
			{
				countShowAd++;
				
				if(countShowAd > countShowAdMAX)
				{
					countShowAd = 0;
					
					isCountShowAd = false;

					// This is set before the continue check below, so the continue counter starts
					// on this same frame.
					isCountShowContinueBtn = true;
					
					// call ad manager to show ad
					
					adEvt.SetShowAd();
				}
			}
			
			if(isCountShowContinueBtn)
			{
				countShowContinueBtn++;
				
				if(countShowContinueBtn > countShowContinueBtnMAX)
				{
					countShowContinueBtn = 0;
					
					isCountShowContinueBtn = false;
					
					SetShowMC(continueBtn);
				}
			}
		}
	}

	void AddGameUI()
	{
		// Every control comes from this one SWF symbol; the casts below yield null for any named
		// child it lacks.
		Allimg = new MovieClip("Image/Control.swf:AllImg");
		myStage.addChild(Allimg);

		// cover
		
		coverImg = Allimg.getChildByName("coverMC") as MovieClip;

		// buttons

		arrowPad = Allimg.getChildByName("arrowPad") as MovieClip;
		arrowLeft = arrowPad.getChildByName("arrowLeft") as MovieClip;
		arrowRight = arrowPad.getChildByName("arrowRight") as MovieClip;
		arrowUp = arrowPad.getChildByName("arrowUp") as MovieClip;
		arrowDown = arrowPad.getChildByName("arrowDown") as MovieClip;

		attackBtn = Allimg.getChildByName("attackBtn") as MovieClip;
		buildBtn = Allimg.getChildByName("buildBtn") as MovieClip;
		continueBtn = Allimg.getChildByName("continueBtn") as MovieClip;

		// inventory

		inventoryImg = Allimg.getChildByName("Inventory") as MovieClip;
		woodIcon = inventoryImg.getChildByName("woodIcon") as MovieClip;
		woodTxt = inventoryImg.getChildByName("woodTxt") as TextField;

		// notice

		noticeImg = Allimg.getChildByName("noticeImg") as MovieClip;
		noticeTxt = noticeImg.getChildByName("noticeTxt") as TextField;

		// screen ratio

		float ratios = SWFUI_SCALE.GetActualUIRatio(Screen.width, 100);

		// ratios scales each control and every pixel margin below, so the spacing grows with the
		// controls.
		Debug.Log("screen ratio is: " + ratios);

		// scale UI

		SetScaleUI(arrowPad, ratios);
		SetScaleUI(attackBtn, ratios);
		SetScaleUI(buildBtn, ratios);
		SetScaleUI(continueBtn, ratios);
		SetScaleUI(inventoryImg, ratios);

		// notice

		noticeImg.x = Screen.width / 2;
		noticeImg.y = Screen.height / 2;
		noticeImg.y -= 30 * ratios;

		SetHideMC(noticeImg);

		// inventory

		int woodNum = 0;
		woodTxt.text = woodNum.ToString();

		// position UI

		float barDistanceX;
		float barDistanceY;

		barDistanceX = 20;
		barDistanceY = 20;

		// The arrow pad's x is 20 scaled pixels from the left edge and its y is 20 scaled pixels
		// above the bottom.
		arrowPad.x = barDistanceX * ratios;
		arrowPad.y = Screen.height - barDistanceY * ratios;

		barDistanceX = 50;
		barDistanceY = 55;

		// Offset from the bottom-right corner by a scaled margin plus half the button size; with
		// ratio 1, a 1280x720 screen and a 100x100 button this gives x 1180 and y 615.
		attackBtn.x = Screen.width - (barDistanceX * ratios) - (attackBtn.width / 2);
		attackBtn.y = Screen.height - (barDistanceY * ratios) - (attackBtn.height / 2);

		// build btn

		barDistanceY = 30;

		buildBtn.x = attackBtn.x;
		// Stacks the build button above the attack button with a 30 scaled pixel gap; it stays
		// hidden until a house trigger shows it.
		buildBtn.y = attackBtn.y - (attackBtn.height / 2) - (barDistanceY * ratios) - (buildBtn.height / 2);
		SetHideMC(buildBtn);

		// continue btn

		barDistanceY = 30;
		
		continueBtn.x = (Screen.width / 2f);
		// Centred horizontally near the bottom and hidden until the post-session counter reveals
		// it.
		continueBtn.y = Screen.height - (barDistanceY * ratios) - (continueBtn.height / 2);
		SetHideMC(continueBtn);

		// inventory
		
		inventoryImg.x = Screen.width / 2f;
		// Uses the arrow pad's y so the wood counter lines up with it along the bottom.
		inventoryImg.y = arrowPad.y;
	}

	void AddListener()
	{
		// set hover button effect
		
		SetHoverButton(arrowLeft);
		SetHoverButton(arrowUp);
		SetHoverButton(arrowRight);
		SetHoverButton(arrowDown);
		
		SetHoverButton(attackBtn);
		SetHoverButton(buildBtn);
		SetHoverButton(continueBtn);

		// buttons

		arrowUp.addEventListener(MouseEvent.MOUSE_DOWN, OnPressArrowUp);
		arrowUp.addEventListener(MouseEvent.MOUSE_ENTER, OnPressArrowUp);

		arrowDown.addEventListener(MouseEvent.MOUSE_DOWN, OnPressArrowDown);
		arrowDown.addEventListener(MouseEvent.MOUSE_ENTER, OnPressArrowDown);

		arrowLeft.addEventListener(MouseEvent.MOUSE_DOWN, OnPressArrowLeft);
		arrowLeft.addEventListener(MouseEvent.MOUSE_ENTER, OnPressArrowLeft);

		arrowRight.addEventListener(MouseEvent.MOUSE_DOWN, OnPressArrowRight);
		arrowRight.addEventListener(MouseEvent.MOUSE_ENTER, OnPressArrowRight);

		arrowUp.addEventListener(MouseEvent.MOUSE_UP, OnReleaseArrowUp);
		arrowUp.addEventListener(MouseEvent.MOUSE_LEAVE, OnReleaseArrowUp);

		arrowDown.addEventListener(MouseEvent.MOUSE_UP, OnReleaseArrowDown);
		arrowDown.addEventListener(MouseEvent.MOUSE_LEAVE, OnReleaseArrowDown);

		arrowLeft.addEventListener(MouseEvent.MOUSE_UP, OnReleaseArrowLeft);
		arrowLeft.addEventListener(MouseEvent.MOUSE_LEAVE, OnReleaseArrowLeft);

		arrowRight.addEventListener(MouseEvent.MOUSE_UP, OnReleaseArrowRight);
		arrowRight.addEventListener(MouseEvent.MOUSE_LEAVE, OnReleaseArrowRight);

		attackBtn.addEventListener(MouseEvent.MOUSE_DOWN, OnPressAttack);
		attackBtn.addEventListener(MouseEvent.MOUSE_ENTER, OnPressAttack);

		attackBtn.addEventListener(MouseEvent.MOUSE_UP, OnReleaseAttack);
		attackBtn.addEventListener(MouseEvent.MOUSE_LEAVE, OnReleaseAttack);

		// Build and continue act only on release, once per tap.
		buildBtn.addEventListener(MouseEvent.MOUSE_UP, OnReleaseBuildBtn);

		continueBtn.addEventListener(MouseEvent.MOUSE_UP, OnReleaseContinueBtn);
	}
}

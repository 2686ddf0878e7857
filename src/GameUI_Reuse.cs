/*
 * Reduced HUD that loads the same SWF symbol as GameUI but uses only its cover clip, fading it
 * from opaque to hidden when the scene starts. The fade logic matches GameUI: one flag acts at a
 * time, alpha changes by 0.02 per frame, and a hook runs when a fade-out completes. That hook has
 * no case but default, so finishing a fade-out has no further effect.
 */
using UnityEngine;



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

public class GameUI_Reuse : MonoBehaviour {

	Stage myStage;
	
	MovieClip Allimg;
	
	MovieClip coverImg;

	bool isFadingIn;
	bool isFadingOut;

	string fadingOutEvent = "ShowAd";

	// Use this for initialization
	void Start () 
	{
		// If this returns, no fade flag is set, so UpdateFading finds nothing to do and never
		// touches the unset coverImg.
		if(MovieClipOverlayCameraBehaviour.instance == null)
		{
			return;
		}
		
		myStage = MovieClipOverlayCameraBehaviour.instance.stage;
		
		AddGameUI();
		AddListener();

		SetFadeIn();
	}

	void SetFadeIn()
	{
		isFadingIn = true;

		SetShowMC(coverImg);
		// Starts opaque; about 50 frames of 0.02 steps bring it to zero, after which the cover is
		// hidden and stops taking input.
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

	void SetHoverButton(MovieClip tar)
	{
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

	void Update()
	{
		UpdateFading();
	}

	void UpdateFading()
	{
		if(isFadingIn)
		{
			coverImg.alpha -= 0.02f;
			
			if(coverImg.alpha <= 0f)
			{
				isFadingIn = false;
				
				SetHideMC(coverImg);
			}
		}
		else if(isFadingOut)
		{
			// A fade-out rises by the same 0.02 per frame until fully opaque, then calls the hook.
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
		default:
			
			break;
		}
	}

	void AddGameUI()
	{
		Allimg = new MovieClip("Image/Control.swf:AllImg");
		myStage.addChild(Allimg);
		
		// cover
		
		coverImg = Allimg.getChildByName("coverMC") as MovieClip;
	}

	void AddListener()
	{
		
	}

	void OnDisable()
	{
		
	}
}

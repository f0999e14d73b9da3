/*
 * Drives the HUD of a platform level: Start finds scene objects by name, fills in the three
 * mission rows, may request a banner ad, and either begins play at once (tutorial or day 1) or
 * waits for a tap or three seconds. Update turns the first touch into a raycast and acts on the
 * hit object's name: pause, retry, shop, power-ups or navigation. Pausing sets Time.timeScale to
 * 0, so each scene-changing coroutine first restores 1, since its WaitForSeconds delays run on
 * scaled time. Scene changes hide the UI, fade to white and start an async load with activation
 * held back before releasing it. GoToTrip runs the level-complete sequence and loseMenu runs the
 * lose sequence.
 */
using UnityEngine;
using System.Collections;

public class PlatformUIController : UIController {
	/// <summary>
	/// When true, the mission rows, green mushroom counter, popup, continue button and banner ad
	/// are skipped, and Retry reloads scene 5 instead of scene 1.
	/// </summary>
	public bool isTut = false;
	// Kontrol durumu.
	public bool onStartState = true;
	private GameObject loading;
	private Camera cam;
    private GameObject losePanel;
	private GameObject pauseButton;
	private UISprite pauseIcon;
	private GameObject retryButton;
	private UILabel retryCostLabel;
	private int retryCost;
	private GameObject popup, homeButton, shopButton;
	private UILabel shopLabel;
	private GameObject coffeeButton, pillButton, keyButton;
	private PlatformCharacter character;
	
	private GameObject missions;
	private GameObject tempMission;
	private UILabel tempMissionText;
	/// <summary>
	/// Set while a mission-complete banner is on screen; ShowMissionComplete waits on it so two
	/// banners never overlap in tempMission.
	/// </summary>
	private bool tempPlaying = false;
	
	private GameManager gm;
	private UILabel dayText, dayAnimation;
	public UILabel shroomText;
	private GameObject shroomIcon;
	public UILabel greenShroomText;
	private GameObject greenShroomIcon, greenShroom;
	private PlatformCameraControl mainCam;
    /// <summary>
    /// Local positions that the panels are tweened between; each "Hidden" value places a panel off
    /// screen and each "Visible" value places it on screen.
    /// </summary>
    private Vector3 losePanelHidden = new Vector3(0, 768, 0);
    
    private Vector3 popupHidden =  new Vector3(0, 550, -5);
    private Vector3 popupVisible =  new Vector3(0, 50, -5);
    private Vector3 missionHidden =  new Vector3(-1086f, -120f, 0);
    private Vector3 missionVisible =  new Vector3(-1086f, 364, 0);
    
    private Vector3 tempHidden =  new Vector3(0f, 250, 0);
    private Vector3 tempVisible =  new Vector3(0f, -125f, 0);

	public GameObject tunnel;
    private WhiteScreen whiteScreen;
    private Music music;
    /// <summary>
    /// Time.time when play actually begins; GoToTrip subtracts it to report how long the level
    /// took.
    /// </summary>
    public float completeTime;	
	
	public float[] getMushroomCosts;
	public int[] getMushroomEarnings;
	
	/// <summary>
	/// Start and middle positions for the day banner; ShowDayAnimation tweens it from
	/// bottomPosition to centerPosition and back.
	/// </summary>
	private Vector3 bottomPosition =  new Vector3(0f, -500f, 0);
	private Vector3 centerPosition =  new Vector3(0f, -120f, 0);
	
	/// <summary>
	/// Shared with TutorialContinue; Retry, RetryCost and LoadLevel each use their own local load
	/// handle instead.
	/// </summary>
	private AsyncOperation asy;
	private GameObject ui;
	private GameObject continueButton;
	
	void Awake()
	{
		// Forces a garbage collection as the level scene comes up.
		System.GC.Collect();
		// Awake runs before Start, so building a GameManager here when none exists guarantees the
		// GameObject.Find in Start returns a component.
		if (GameObject.Find("GameManager") == null)
		{
			GameObject tmpGM = new GameObject();
			tmpGM.AddComponent<GameManager>();
            tmpGM.AddComponent<GoogleAnalyticsV3>();
			tmpGM.name = "GameManager";
		}
		
		// Cached so GoToTrip and TutorialContinue can hide and re-show the UI root without
		// searching again.
		ui = GameObject.Find("UI(Clone)");
	}
	
	private string androidBannerKey = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
	private string iosBannerKey = "YOUR_IOS_BANNER_AD_UNIT_ID";
	
	private bool adReceived;
	/// <summary>
	/// Handler for the banner's loaded event; it only matters once, so adReceived stops later ad
	/// refreshes from resizing the camera again.
	/// </summary>
	private void receivedAdEvent(){
		
		if(!adReceived){
			adReceived = true; //must be here
			
			// Shrinks the UI camera's viewport height by the banner's height so the HUD is not
			// drawn beneath the ad at the bottom.
			GameObject.Find("Camera").camera.rect = new Rect(0f, 0f, 1f, (Screen.height - AdMobAndroid.getAdViewHeight()) / Screen.height);
			
		} //adReceived
		
	} //receivedAdEvent
	
	private void failedToReceiveAdEvent(string error){
		Debug.Log("failed : " + error); //use error
	} //failedToReceiveAdEvent
	
	/// <summary>
	/// Removes the banner and unhooks both handlers under the same condition Start used to create
	/// them, so a later scene does not call into this destroyed controller.
	/// </summary>
	void OnDisable() 
	{
		if (WebSettings.admobBannerStatus == 1 && gm.AdsRemoved == 0)
		{
			AdMob.destroyBanner();
			
			//unregister the event handlers here
			AdMob.receivedAdEvent -= receivedAdEvent;
			AdMob.failedToReceiveAdEvent -= failedToReceiveAdEvent;
		}
	}
	
	// Use this for initialization
	IEnumerator Start () {
		
		// All later uses of gm depend on this lookup, which Awake has made sure cannot fail.
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		
		if (WebSettings.admobBannerStatus == 1 && gm.AdsRemoved == 0 && !isTut)
		{
			AdMob.receivedAdEvent += receivedAdEvent;
			AdMob.failedToReceiveAdEvent += failedToReceiveAdEvent;
			
			AdMob.createBanner(iosBannerKey, androidBannerKey, AdMobBanner.SmartBanner, AdMobLocation.BottomCenter);
		}
		
		missions = GameObject.Find("missions");
		if (!isTut)
		{
			// Fills mission rows 1 to 3 from mission indices 0 to 2. A finished mission shows the
			// "done" label and finished background, a counted mission shows its progress as temp
			// and "OF number", and any other mission hides both counters.
			for (int i = 0; i < 3; i++)
			{
				missions.transform.Find("mission-" + (i+1) + "-holder/text").GetComponent<UILabel>().text = gm.GetMissionText(i);
				if (gm.activeMissionsDone[i] == 1)
				{
					missions.transform.Find("mission-" + (i+1) + "-holder/tmp-count").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.done);
					missions.transform.Find("mission-" + (i+1) + "-holder/count").GetComponent<UILabel>().enabled = false;
					missions.transform.Find("mission-" + (i+1) + "-holder/bg").GetComponent<UISprite>().spriteName = "finished-bg";
					continue;
				}
				if (gm.activeMissions[i].hasTemp == 1)
				{
					missions.transform.Find("mission-" + (i+1) + "-holder/count").GetComponent<UILabel>().text = "OF " + gm.activeMissions[i].number;
					missions.transform.Find("mission-" + (i+1) + "-holder/tmp-count").GetComponent<UILabel>().text = "" + gm.activeMissions[i].temp;
				}
				else
				{
					missions.transform.Find("mission-" + (i+1) + "-holder/count").GetComponent<UILabel>().enabled = false;
					missions.transform.Find("mission-" + (i+1) + "-holder/tmp-count").GetComponent<UILabel>().enabled = false;
				}
			}
		}
		
		
		tunnel = GameObject.Find("Tunnel");
		// The tunnel stays hidden until ShowTunnel fades it in during GoToTrip.
		tunnel.SetActive(false);
		
		whiteScreen = GameObject.Find("WhiteScreen").GetComponent<WhiteScreen>();
		whiteScreen.DisableWhite(0.5f);
		
		character = GameObject.Find("Char(Clone)").GetComponent<PlatformCharacter>();
		
		tempMission = GameObject.Find("temp-mission");
		tempMission.transform.localPosition = tempHidden;
		tempMissionText = GameObject.Find("temp-mission-text").GetComponent<UILabel>();
		
		dayText = GameObject.Find("day-text").GetComponent<UILabel>();
		// The same day string goes to the pause-screen label and to the banner that slides across
		// the screen.
		dayText.text = DayText(gm.GameDay);
		dayText.gameObject.SetActive(true);
		
		dayAnimation = GameObject.Find("day-animation").GetComponent<UILabel>();
		dayAnimation.text = DayText(gm.GameDay);
		
		shroomIcon = GameObject.Find("shroom-icon");
		shroomText = GameObject.Find("shroom-text").GetComponent<UILabel>();
		shroomText.text = gm.TotalMushrooms.ToString();
		if (!isTut)
		{
			greenShroomIcon = GameObject.Find("green-shroom-icon");
			greenShroomText = GameObject.Find("green-shroom-text").GetComponent<UILabel>();
			greenShroomText.text = gm.GreenMushrooms.ToString();
			greenShroom = GameObject.Find("green-shroom");
		}
		
		shopButton = GameObject.Find("shop-button");
		shopLabel = GameObject.Find("shop-text").GetComponent<UILabel>();
		
		if (!isTut)
		{
			popup = GameObject.Find("PopUp");
		}
        
        loading = GameObject.Find("Loading");
		loading.guiTexture.enabled = false;
		cam = GameObject.Find("Camera").camera;
		
        losePanel = GameObject.Find("PanelLost");
        losePanel.transform.localPosition = losePanelHidden;
		pauseButton = GameObject.Find("pause-button");
		pauseIcon = GameObject.Find("pause-icon").GetComponent<UISprite>();
		homeButton = GameObject.Find("home-button");
		
		coffeeButton = GameObject.Find("coffee-button");
		if (!gm.CheckCoffee())
			DisableCoffeeButton();
		
		pillButton = GameObject.Find("pill-button");
		if (!gm.CheckPill())
			DisablePillButton();
		
		keyButton = GameObject.Find("key-button");
		if (!gm.CheckKey())
			DisableKeyButton();
		
		if (!isTut)
		{
        	continueButton = GameObject.Find("Continue");
		}
        retryButton = GameObject.Find("Retry");
		
		// All three branches set the play icon first; in the first two, TogglePauseMenu then sees
		// "play-icon", takes its unpause branch and starts play at once.
		if (isTut)
		{
			pauseIcon.spriteName = "play-icon";
			ToggleController (true);
			TogglePauseMenu();
			onStartState = false;
			completeTime = Time.time;
		}
		else
        if (gm.GameDay == 1)
		{
			pauseIcon.spriteName = "play-icon";
			ToggleController (true);
			TogglePauseMenu();
			onStartState = false;
			StartCoroutine(ShowDayAnimation());
			completeTime = Time.time;
		}
		else
		{
			pauseIcon.spriteName = "play-icon";
			// Later days keep the controls off and stay in the start state until a tap, or until
			// the timed check below.
			ToggleController (false);
			onStartState = true;
		}
	
		mainCam = GameObject.Find("Main Camera").GetComponent<PlatformCameraControl>();
		if (GameObject.Find("Music") != null)
		{
			music = GameObject.Find("Music").GetComponent<Music>();
			if (GameObject.Find("PlatformPool").GetComponent<PlatformPool>().desert)
				music.PlayForDesert();
			else
				music.PlayForPlatform();
		}
       	// Scaled-time wait; if no tap has started the game within three seconds, play starts here.
       	yield return new WaitForSeconds(3f);
		if (onStartState)
        {
        	TogglePauseMenu ();
            ToggleController (true);
			StartCoroutine(ShowDayAnimation());
			onStartState = false;
			completeTime = Time.time;
        }
	}
	
	string DayText(int dayCount)
	{
		// Takes the localized day label and replaces its "[X]" placeholder with the day number, so
		// day 3 becomes the label with "3" in place of "[X]".
		string text = gm.lang[(int)GameManager.Labels.dayNumber];
		text = text.Replace("[X]", "" + dayCount);
		return text;
	}
	
	/// <summary>
	/// Shows one mission-complete banner. The banner slides in over 0.3 s, particles fire after 0.4
	/// s, it stays for 2 s and slides out, and the mission row is marked done about 2.9 s after the
	/// start.
	/// </summary>
	public override IEnumerator ShowMissionComplete(int index, ActiveMission am)
	{
		// If another banner is playing, this call checks again every 0.1 s by starting a fresh
		// copy of itself, so queued banners play one after another.
		if (tempPlaying)
		{
			yield return new WaitForSeconds(0.1f);
			StartCoroutine(ShowMissionComplete(index, am));
			yield break;
		}
		tempPlaying = true;
		tempMissionText.text = gm.GetMissionText(index);
		TweenPosition.Begin(tempMission, 0.3f, tempVisible).method = UITweener.Method.EaseInOut;
		tempMission.audio.Play();
		yield return new WaitForSeconds(0.4f);
		tempMission.transform.Find("temp-particle").particleSystem.Play ();
		yield return new WaitForSeconds(2f);
		TweenPosition.Begin(tempMission, 0.3f, tempHidden).method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds(0.5f);
		if (missions == null)
			yield break;
		if (!isTut)
		{
			missions.transform.Find("mission-" + (index+1) + "-holder/tmp-count").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.done);
			missions.transform.Find("mission-" + (index+1) + "-holder/count").GetComponent<UILabel>().enabled = false;
			missions.transform.Find("mission-" + (index+1) + "-holder/bg").GetComponent<UISprite>().spriteName = "finished-bg";
		}
		
		tempPlaying = false;
	}
	
	
	/// <summary>
	/// Refreshes one mission row's progress counter; finished missions and the tutorial are left
	/// alone. Index 0 maps to the "mission-1-holder" object.
	/// </summary>
	public override void SetTemp(int index)
	{
		if (isTut)
			return;
		if (gm.activeMissions[index].hasDone == 1)
			return;
		if (gm.activeMissions[index].hasTemp == 1)
		{
			missions.transform.Find("mission-" + (index+1) + "-holder/count").GetComponent<UILabel>().text = "OF " + gm.activeMissions[index].number;
			missions.transform.Find("mission-" + (index+1) + "-holder/tmp-count").GetComponent<UILabel>().text = "" + gm.activeMissions[index].temp;
		}
		else
		{
			missions.transform.Find("mission-" + (index+1) + "-holder/count").GetComponent<UILabel>().enabled = false;
			missions.transform.Find("mission-" + (index+1) + "-holder/tmp-count").GetComponent<UILabel>().enabled = false;
		}
	}
	
	/// <summary>
	/// Brings the day banner to the centre of the screen after 0.5 s, holds it about 2 s, then
	/// sends it down to bottomPosition.
	/// </summary>
	public IEnumerator ShowDayAnimation()
	{
		yield return new WaitForSeconds(0.5f);
        TweenPosition.Begin(dayAnimation.gameObject, 0.5f, centerPosition).method = UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(2f);
        TweenPosition.Begin(dayAnimation.gameObject, 0.5f, bottomPosition).method = UITweener.Method.EaseInOut;
	}
	
	void Update () 
	{
		// Escape toggles pause, but not after death, so the lose screen cannot be covered by the
		// pause menu.
		if (Input.GetKeyDown(KeyCode.Escape) && !character.isDead)
		{
			TogglePauseMenu();
		}
		
		if(Input.touchCount == 0)return;
	
		// Only the first touch is read, and only on the frame it lifts, so a drag that ends on a
		// button still counts as a tap on it.
		Touch touch = Input.touches[0];
		
	    if(touch.phase == TouchPhase.Ended) 
		{
			
			Ray ray = cam.ScreenPointToRay(touch.position);
	        RaycastHit hit;
	        if (Physics.Raycast(ray, out hit)) 
			{
				// Buttons are found by their GameObject name, so renaming a button in the scene
				// disconnects it from its action here.
				string n = hit.transform.name;
				
				if (n == "pause-button")
				{
					TogglePauseMenu();
					return;
				}
				if (n == "continue-button-center")
				{
					TogglePauseMenu();
					return;
				}
				if (n == "retry-button")
				{
					StartCoroutine(Retry());
					return;
				}
				if (n == "shop-button")
				{
					// Time is restored before leaving the scene because the pause menu may have
					// left timeScale at 0, and LoadLevel's WaitForSeconds would then never finish.
					Time.timeScale = 1f;
					gm.BuyCostume = false;
					StartCoroutine(LoadLevel(4));
					return;
				}
				if (n == "coffee-button")
				{
					CoffeeButton();
					return;
				}
				if (n == "pill-button")
				{
					PillButton();
					return;
				}
				if (n == "key-button")
				{
					KeyButton();
					return;
				}
				if (n == "home-button")
				{
					StartCoroutine(LoadLevel(1));
					return;
				}
				// Unlike Retry, this loads scene 2 and raises RetryModifier instead of resetting
				// it to 1.
				if (n == "continue-button")
				{
					StartCoroutine(RetryCost());
					return;
				}	
				if (n == "back-button")
				{
					HidePopUp();
					return;
				}
				if (n == "buy-button")
				{
					Time.timeScale = 1f;
					return;
				}
			}
			else
			if (onStartState)
			{
				TogglePauseMenu ();
				ToggleController (true);
				StartCoroutine(ShowDayAnimation());
				onStartState = false;
				completeTime = Time.time;
			}
        }
        
	}
	
	void HidePopUp()
	{
		TweenPosition.Begin(popup, 0.3f, popupHidden).method = UITweener.Method.EaseOut;
	}
	
	void ShowPopUp()
	{
		TweenPosition.Begin(popup, 0.3f, popupVisible).method = UITweener.Method.EaseOut;
	}
	
	void CoffeeButton()
	{
		// The button is hidden before the effect starts, so each press uses it up.
		DisableCoffeeButton();
		StartCoroutine(character.Coffee());
	}
	
	public void EnableCoffeeButton()
	{
		coffeeButton.SetActive(true);
	}
	
	public void DisableCoffeeButton()
	{
		coffeeButton.SetActive(false);
	}
	
	void PillButton()
	{
		// Stops every coroutine on this controller, including pending day animation, mission
		// banners or time-scale ramps, before the pill effect starts; a stopped banner frees the
		// banner slot for the next one.
		StopAllCoroutines();
		tempPlaying = false;
		DisablePillButton();
		StartCoroutine(character.Pill());
	}
	
	public void EnablePillButton()
	{
		pillButton.SetActive(true);
	}
	
	public void DisablePillButton()
	{
		pillButton.SetActive(false);
	}
	
	void KeyButton()
	{
		StartCoroutine(character.Key());
	}
	
	public void EnableKeyButton()
	{
		keyButton.SetActive(true);
	}
	
	public void DisableKeyButton()
	{
		keyButton.SetActive(false);
	}
	
	/// <summary>
	/// Shows the pause screen when the icon reads "pause-icon" (game running) and hides it
	/// otherwise, so the icon's sprite name is the only record of the pause state.
	/// </summary>
	void TogglePauseMenu()
	{
		bool show = pauseIcon.spriteName == "pause-icon";
		// The first toggle also ends the start state: it turns the controls on, hides the shop
		// entry, starts the day banner outside the tutorial and begins the completion timer.
		if (onStartState)
		{
			ToggleController (true);
			onStartState = false;
			shopButton.SetActive(false);
			shopLabel.gameObject.SetActive(false);
			if (!isTut)
			{
				StartCoroutine(ShowDayAnimation());
			}
			completeTime = Time.time;
		}
		if (show)
		{
			pauseIcon.spriteName = "play-icon";
			shroomText.text = gm.TotalMushrooms.ToString();
			dayText.gameObject.SetActive(true);
			shroomText.gameObject.SetActive(true);
			shroomIcon.SetActive(true);
			if (!isTut)
			{
				greenShroomText.gameObject.SetActive(true);
				greenShroomIcon.SetActive(true);
				greenShroom.SetActive(true);
			}
			ToggleController(false);
			// Stopping time freezes physics and every coroutine waiting on scaled time, including
			// banners and the day animation, until the game is unpaused.
			Time.timeScale = 0f;
			TweenPosition.Begin(missions, 0.3f, missionVisible).method = UITweener.Method.EaseOut;
			homeButton.SetActive(true);
		}
		else
		{
			pauseIcon.spriteName = "pause-icon";
			shroomText.text = gm.TotalMushrooms.ToString();
			dayText.gameObject.SetActive(false);
			shroomText.gameObject.SetActive(false);
			shroomIcon.SetActive(false);
			if (!isTut)
			{
				greenShroomText.gameObject.SetActive(false);
				greenShroomIcon.SetActive(false);
				greenShroom.SetActive(false);
			}
			ToggleController(true);
			Time.timeScale = 1f;
			TweenPosition.Begin(missions, 0.3f, missionHidden).method = UITweener.Method.EaseOut;
			homeButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Turns the on-screen arrows and jump button, and the character's own input, on or off
	/// together.
	/// </summary>
	void ToggleController(bool show)
	{
		GameObject.Find ("left-arrow").GetComponent<UIWidget>().enabled = show;
		GameObject.Find ("right-arrow").GetComponent<UIWidget>().enabled = show;
		GameObject.Find ("jump-button").GetComponent<UIWidget>().enabled = show;
		character.SetController(show);
	}
	
	IEnumerator Retry()
	{
		Time.timeScale = 1f;
		// The UI is hidden before the white fade so its buttons cannot start a second load.
		GameObject.Find("UI(Clone)").SetActive(false);
        whiteScreen.EnableWhite (0.1f);
        yield return new WaitForSeconds(0.1f);
        loading.guiTexture.enabled = true;
        
		
        AsyncOperation asy;
		if (isTut)
		{
			asy = Application.LoadLevelAsync(5);
			asy.allowSceneActivation = false;
		}
		else
		{
	        asy = Application.LoadLevelAsync(1);
			// A normal retry resets the modifier to 1, while RetryCost raises it.
			gm.RetryModifier = 1;
			asy.allowSceneActivation = false;
		}
        while(asy.isDone)
        {
            yield return new WaitForEndOfFrame();
        }
        asy.allowSceneActivation = true;
	}
	
	IEnumerator RetryCost()
	{
		Time.timeScale = 1f;
		GameObject.Find("UI(Clone)").SetActive(false);
        whiteScreen.EnableWhite (0.1f);
        yield return new WaitForSeconds(0.1f);
        loading.guiTexture.enabled = true;
        gm.RetryModifier++;
        AsyncOperation asy = Application.LoadLevelAsync(2);
		asy.allowSceneActivation = false;
        while(asy.isDone)
        {
            yield return new WaitForEndOfFrame();
        }
        asy.allowSceneActivation = true;
	}
	
	/// <summary>
	/// Ramps Time.timeScale up from 0.1 in steps of 1/time every 0.01 s of scaled time. With time =
	/// 100 each step adds 0.01, so about 90 steps reach 1 and the last value may be slightly above
	/// 1.
	/// </summary>
	public IEnumerator SetTimeScale(float time)
	{
		float incrementTime = 1f / time;
		float target = 0.1f;
		while (target < 1f)
		{
			target += incrementTime;
			Time.timeScale = target;
			yield return new WaitForSeconds (0.01f);
		}
	}
	
	/// <summary>
	/// Starts the tunnel at quarter opacity and raises alpha by 0.05 every 0.03 s until it passes
	/// 1, which takes about 16 steps, roughly half a second at normal speed.
	/// </summary>
	public IEnumerator ShowTunnel()
	{
		Color target = new Color(1f, 1f, 1f, 0.25f);
		tunnel.renderer.material.SetColor("_Color", target);
		GameObject.Find("BG Camera").SetActive(false);
		tunnel.SetActive(true);
		while (target.a <= 1f)
		{
			target.a += 0.05f;
			tunnel.renderer.material.SetColor("_Color", target);
			yield return new WaitForSeconds(0.03f);
		}
	}
	
	public IEnumerator GoToTrip()
	{
		// Finishing the level resets the retry count that RetryCost raised.
		gm.RetryModifier = 1;
		if (isTut) {
			// The event value is the whole seconds since play started; for example 47.8 s is sent
			// as 47.
			gm.googleAnalytics.LogEvent(new EventHitBuilder()
		        .SetEventCategory("Tutorial")
        		.SetEventAction("Complete")
        		.SetEventValue((long)(Time.time - completeTime)));
		}
		else {
			gm.googleAnalytics.LogEvent(new EventHitBuilder()
		        .SetEventCategory("Platform Day " + gm.GameDay)
        		.SetEventAction("Complete")
        		.SetEventValue((long)(Time.time - completeTime)));
		}
		ui.SetActive(false);
		if (music != null)
		{
			music = GameObject.Find("Music").GetComponent<Music>();
			music.PlayForTrip();
		}
		// Marking the character dead also stops Escape from opening the pause menu during the end
		// sequence.
		character.isDead = true;
		// A one-bit mask, so the main camera draws just one layer while the tunnel is shown.
		mainCam.camera.cullingMask = 4096;
		StartCoroutine(ShowTunnel());
		character.direction = Vector3.right;
		yield return new WaitForEndOfFrame();
		float t = Time.time;
		character.transform.FindChild("Goblin").rotation = Quaternion.LookRotation (Vector3.right);
		character.rigidbody.isKinematic = true;
		character.anim.Play("trip_run");
		mainCam.z_distance = 10f;
		StartCoroutine(SetTimeScale(100f));
		// In the tutorial the UI comes back and tutorial step 7 starts; no scene is loaded here.
		if (isTut)
		{
			ui.SetActive (true);
			StartCoroutine(GameObject.Find("Tutorial").GetComponent<PlatformTutorial>().ActivateTut(7, true));
			yield break;
		}
		// Keeps the run animation on screen for at least 2 s of scaled time, measured from the
		// frame after the sequence began.
		if (Time.time - t < 2f)
		{
			yield return new WaitForSeconds(2f - (Time.time - t));
		}
		whiteScreen.EnableWhite (0.1f);
        yield return new WaitForSeconds(0.1f);
        asy = Application.LoadLevelAsync(3);
		asy.allowSceneActivation = false;
        while(asy.isDone)
        {
            yield return new WaitForEndOfFrame();
        }
		// The interstitial, when ads are on, is shown before the next scene is allowed to
		// activate.
		if (!isTut && gm.AdsRemoved == 0 && WebSettings.admobBannerStatus == 1)
		{
			Interstitials.showAd();
		}
        asy.allowSceneActivation = true;
	}
	
	public IEnumerator TutorialContinue()
	{
		ui.SetActive(false);
		whiteScreen.EnableWhite (0.1f);
        yield return new WaitForSeconds(0.1f);
        // Records that the platform tutorial is finished before scene 6 is loaded.
        gm.donePlatformTutorial();
		asy = Application.LoadLevelAsync(6);
		asy.allowSceneActivation = false;
		asy.allowSceneActivation = true;
	}
	
	IEnumerator LoadLevel(int lvl)
	{
		// Resets timeScale so the scaled waits below can finish when called from the paused menu.
		Time.timeScale = 1f;
		GameObject.Find("UI(Clone)").SetActive(false);
		yield return new WaitForSeconds (0.1f);
		whiteScreen.EnableWhite (0.2f);
        AsyncOperation asy = Application.LoadLevelAsync(lvl);
		asy.allowSceneActivation = false;
		yield return new WaitForSeconds(0.2f);
		loading.guiTexture.enabled = true;
        while(asy.isDone)
        {
            yield return new WaitForEndOfFrame();
        }
        asy.allowSceneActivation = true;
	}
	
	/// <summary>
	/// Lose sequence: it hides the top-left panel, the controls and the pause button, may show an
	/// interstitial, slides the lose panel down from its hidden position to the centre over 0.5 s,
	/// then shows the home button and mushroom counts.
	/// </summary>
	public IEnumerator loseMenu()
	{
        yield return new WaitForSeconds(0.1f);
		
		GameObject.Find("PanelTL").SetActive(false);
		ToggleController(false);
		pauseIcon.gameObject.SetActive(false);
		pauseButton.SetActive(false);
		dayText.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		
		if (!isTut && gm.AdsRemoved == 0 && WebSettings.admobBannerStatus == 1)
		{
			Interstitials.showAd();
		}
		
		TweenPosition.Begin(losePanel, 0.5f, Vector3.zero).method = UITweener.Method.EaseOut;
		yield return new WaitForSeconds(0.5f);
		
		homeButton.SetActive(true);
		shroomText.text = gm.TotalMushrooms.ToString();
		shroomText.gameObject.SetActive(true);
		shroomIcon.SetActive(true);
		if (!isTut)
		{
			greenShroomText.gameObject.SetActive(true);
			greenShroomIcon.SetActive(true);
			greenShroom.SetActive(true);
		}
    }

}

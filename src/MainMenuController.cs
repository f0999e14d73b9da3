/*
 * Drives the main menu scene. Awake makes sure an object named GameManager exists, creating one
 * with analytics attached if absent, so Start can fill the mushroom, mission, record and day
 * labels from it and hide every panel by scaling it to zero. Update turns each tap into a physics
 * raycast and branches on the hit object's name to panel tweens, settings, outside links and scene
 * loads. Play and LoadLevel switch the camera off, which stops further taps, then fade to white
 * and load the next scene in the background. RateUs and OnApplicationPause share onAction and
 * actionTime to measure how long the player stayed away.
 */
using UnityEngine;
using System.Collections;

public class MainMenuController : MonoBehaviour {
	GameManager gm;
	GameObject missions;
	/// <summary>
	/// The missions panel slides between these two local positions; only x differs, 77 when hidden
	/// and -425 when shown.
	/// </summary>
	Vector3 missionHidden = new Vector3(77.0f,684.0f,0.0f);
	Vector3 missionVisible = new Vector3(-425.0f,684.0f,0.0f);
	/// <summary>
	/// Starts false, matching Start placing the panel at missionHidden; it records the tween
	/// target, not whether the panel has arrived.
	/// </summary>
	bool isPanelVisible;
	Camera cam;
	WhiteScreen whiteScreen;
	Music music;
	GameObject loading;
	GameObject brokenWindow;
	GameObject unBrokenWindow;
	GameObject brokenParticule;
	GameObject fukko;
	GameObject panelStats;
	GameObject panelLang;
	GameObject panelRate;
	GameObject panelExit;
	GameObject black;
	GameObject buttonSound;
	/// <summary>
	/// Set by the first Play run so repeated taps on play-button cannot restart the sequence.
	/// </summary>
	bool playPlayed;
	void Awake () {
		// Done in Awake so gm is set before this Start runs; Music.Start also looks GameManager up
		// by name.
		if (GameObject.Find("GameManager") == null) {
			GameObject go = new GameObject();
			go.AddComponent<GameManager>();
			go.AddComponent<GoogleAnalyticsV3>();
			go.name = "GameManager";
		}

		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		buttonSound = transform.Find("buttonSound").gameObject;
	}

	// Use this for initialization
	void Start () {
		if(gm.googleAnalytics != null){
			gm.googleAnalytics.LogScreen("Main Menu");
		}
		// The enabled flag of this camera gates tap handling in Update.
		cam = GameObject.Find("Camera").camera;
		loading = GameObject.Find("Loading");
		loading.guiTexture.enabled = false;

		// Set total mushroom
		GameObject.Find("total-Mushrooms").GetComponent<UILabel>().text = gm.TotalMushrooms.ToString();
		GameObject.Find("green-Mushrooms").GetComponent<UILabel>().text = gm.GreenMushrooms.ToString();

		missions = GameObject.Find("missions");
		missions.transform.localPosition = missionHidden;

		// Set missions
		for(int i = 0; i < 3; i++){
			missions.transform.Find("mission-"+(i+1)+"-holder/text").GetComponent<UILabel>().text = gm.GetMissionText(i);

			// Have temp
			if(gm.activeMissions[i].hasTemp == 1){
				missions.transform.Find("mission-"+(i+1)+"-holder/count").GetComponent<UILabel>().text = "OF "+gm.activeMissions[i].number;
				missions.transform.Find("mission-"+(i+1)+"-holder/tmp-count").GetComponent<UILabel>().text = ""+gm.activeMissions[i].temp;
			}else{
				missions.transform.Find("mission-"+(i+1)+"-holder/count").GetComponent<UILabel>().enabled = false;
				missions.transform.Find("mission-"+(i+1)+"-holder/tmp-count").GetComponent<UILabel>().enabled = false;
			}
		}

		whiteScreen = GameObject.Find("WhiteScreen").GetComponent<WhiteScreen>();
		whiteScreen.DisableWhite(0f);

		brokenWindow = GameObject.Find("broken_window");
		brokenWindow.SetActive(false);

		unBrokenWindow = GameObject.Find("window");
		brokenParticule = GameObject.Find("particule");

		fukko = GameObject.Find("char_sitting");
		panelStats = GameObject.Find("PanelStatistics");

		black = GameObject.Find("black");
		black.SetActive(false);

		// Zero scale hides a panel; the show coroutines tween it back to Vector3.one.
		panelStats.transform.localScale = Vector3.zero;

		panelLang = GameObject.Find("PanelLang");
		panelLang.transform.localScale = Vector3.zero;

		panelRate = GameObject.Find("PanelRate");
		panelRate.transform.localScale = Vector3.zero;

		panelExit = GameObject.Find("PanelExit");
		panelExit.transform.localScale = Vector3.zero;

		// Set stats
		GameObject.Find("max-day").GetComponent<UILabel>().text = gm.DayRecord.ToString();
		GameObject.Find("max-meter").GetComponent<UILabel>().text = gm.MetersRecord.ToString();
		GameObject.Find("max-mushroom").GetComponent<UILabel>().text = gm.MushroomRecord.ToString();
		GameObject.Find("day-text").GetComponent<UILabel>().text = DayText(gm.GameDay);

		if(!gm.GetSound()){
			GameObject.Find("sound-button").GetComponent<UISprite>().spriteName = "sound-off";
		}

		// Check if rated
		StartCoroutine(CheckForRated());

		// Music may not be present in this scene, so music stays null then; ToggleSound checks it.
		if(GameObject.Find("Music") != null){
			music = GameObject.Find("Music").GetComponent<Music>();	
			music.PlayForMenu();
		}
	}

	/// <summary>
	/// Stops at once when rating is switched off, already done or ShowRate is false; otherwise,
	/// only when GameCount is a multiple of 3 (0 included), it waits half a second and clears
	/// ShowRate.
	/// </summary>
	IEnumerator CheckForRated(){
		// Disable rate permanent
		if(WebSettings.rate_status == 0)
			yield break;

		// Have already rated
		if(gm.IsRated() || !gm.ShowRate)
			yield break;

		if(gm.GameCount%3 == 0){			
			yield return new WaitForSeconds(0.5f);
			gm.ShowRate = false;
		}
	}



	// Update is called once per frame
	void Update () {

		// While the network popup is open, neither taps nor the Escape key are handled.
		if(NetworkPopup_Controller.isOpen){
			return;
		}

		// Taps are resolved with a physics raycast, so each button needs a collider whose object
		// name matches a case below; with the camera turned off, taps are not resolved.
		if(Input.GetMouseButtonUp(0) && cam.enabled){

			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit)){

				if(hit.transform.name == "mission-title"){
					TogglePanel();
				}

				else if(hit.transform.name == "play-button"){
					// Show loading screen

					StartCoroutine(Play());
				}

				else if(hit.transform.name == "shop-button"){
					gm.BuyCostume = false;
					StartCoroutine(LoadLevel(4));
				}

				else if(hit.transform.name == "reset"){
					ResetGame();
				}

				else if(hit.transform.name == "twitter-button"){
					Application.OpenURL("https://www.twitter.com/example_game");
				}

				else if(hit.transform.name == "facebook-button"){
					Application.OpenURL("https://www.facebook.com/example_game");
				}

				else if(hit.transform.name == "sound-button"){
					ToggleSound();
				}

				else if(hit.transform.name == "credits-button"){
					ShowCredits();
				}

				else if(hit.transform.name == "credits-image"){
					HideCredits();
				}

				else if(hit.transform.name == "statistics-button"){
					StartCoroutine(ShowStatistics());
				}

				else if(hit.transform.name == "close-button"){
					StartCoroutine(HideStatistics());
				}

				else if(hit.transform.name == "lang-button"){
					StartCoroutine(ShowLang(true));
				}

				else if(hit.transform.name == "close-button-lang"){
					StartCoroutine(ShowLang(false));
				}

				else if(hit.transform.name == "rate-button"){
					RateUs();
				}

				else if(hit.transform.name == "EN"){
					ChangeLang("EN");
				}

				else if(hit.transform.name == "TR"){
					ChangeLang("TR");
				}

				else if(hit.transform.name == "IT"){
					ChangeLang("IT");
				}

				else if(hit.transform.name == "PO"){
					ChangeLang("PO");
				}

				else if(hit.transform.name == "FR"){
					ChangeLang("FR");
				}

				else if(hit.transform.name == "DE"){
					ChangeLang("DE");
				}

				else if(hit.transform.name == "ES"){
					ChangeLang("ES");
				}

				else if(hit.transform.name == "close-button-exit"){
					StartCoroutine(ShowExit(false));
				}

				else if(hit.transform.name == "reset-button"){
					// Only the day counter goes back to 1; the records and mushroom totals stay as
					// they are.
					gm.GameDay = 1;
					GameObject.Find("day-text").GetComponent<UILabel>().text = DayText(gm.GameDay);
				}
				else if(hit.transform.name == "achievement-button"){
					// When not signed in, the tap only starts sign-in, so the player has to tap
					// again to see the achievements.
					if(PlayGameServices.isSignedIn()){
						PlayGameServices.showAchievements();
					}else{
						PlayGameServices.authenticate();
					}
				}
				else if(hit.transform.name == "leaderboard-button"){
	                if(PlayGameServices.isSignedIn()){
	                    PlayGameServices.showLeaderboards();
	                }
	                else{
	                     PlayGameServices.authenticate();
	                }
				}
				else if(hit.transform.name == "exit-button"){
					Application.Quit();
				}
				// Plays after any raycast hit, even one whose name matches no case above.
				buttonSound.audio.Play();
			}

		}

		// Escape quits straight away.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}

	/// <summary>
	/// RateUs stores the time the store page was opened; on resume OnApplicationPause replaces it
	/// with the seconds spent away.
	/// </summary>
	bool onAction;
	float actionTime;
	void RateUs(){
		onAction = true;
		actionTime = Time.realtimeSinceStartup;

		string url = "market://details?id=com.example.app";	
		Application.OpenURL(url);
	}

	public void OnApplicationPause(bool paused){
		if(paused == false && onAction){
			// Turns the stored start time into elapsed seconds.
			actionTime = Time.realtimeSinceStartup - actionTime;
			onAction = false;

			// Staying away more than 7 seconds, for example opening at 100.0 and resuming at
			// 108.5, counts as rating and grants 1000 mushrooms, once.
			if(actionTime > 7 && !gm.IsRated()){
				// Increase user mushroom 
				gm.TotalMushrooms += 1000;
				// Stores the rated flag in PlayerPrefs together with the mushroom reward.
				PlayerPrefs.SetInt("rate-owned", 1);

				GameObject.Find("total-Mushrooms").GetComponent<UILabel>().text = gm.TotalMushrooms.ToString();
			}
		}
	}

	/// <summary>
	/// Fills the "[X]" placeholder of the localized day label; a template such as "Day [X]" with 4
	/// gives "Day 4".
	/// </summary>
	string DayText(int dayCount){
		string temp = gm.lang[(int)GameManager.Labels.dayNumber];
		temp = temp.Replace("[X]",""+dayCount);
		return temp;
	}

	void IncreaseMushroom(){
		gm.TotalMushrooms += 1000;
		GameObject.Find("total-Mushrooms").GetComponent<UILabel>().text = gm.TotalMushrooms.ToString();
	}

	/// <summary>
	/// On show the black overlay is switched on before the panel grows; on hide it stays until the
	/// 0.3 second shrink ends, so it covers the menu for as long as the panel is visible.
	/// </summary>
	IEnumerator ShowLang(bool show){
		if(show){
			black.SetActive(true);
			TweenScale t = TweenScale.Begin(panelLang, 0.3f, Vector3.one);
			t.method = UITweener.Method.EaseInOut;			
			yield return new WaitForSeconds(0.3f);
		}else{
			TweenScale t = TweenScale.Begin(panelLang, 0.3f, Vector3.zero);
			t.method = UITweener.Method.EaseInOut;			
			yield return new WaitForSeconds(0.3f);
			black.SetActive(false);
		}
	}

	IEnumerator ShowExit(bool show){
		if(show){
			black.SetActive(true);
			TweenScale t = TweenScale.Begin(panelExit, 0.3f, Vector3.one);
			t.method = UITweener.Method.EaseInOut;			
			yield return new WaitForSeconds(0.3f);
		}else{
			TweenScale t = TweenScale.Begin(panelExit, 0.3f, Vector3.zero);
			t.method = UITweener.Method.EaseInOut;			
			yield return new WaitForSeconds(0.3f);
			black.SetActive(false);
		}
	}

	/// <summary>
	/// Reloads the scene at build index 1 so its labels are built again in the new language.
	/// </summary>
	void ChangeLang(string lang){
		gm.ChangeLanguage(lang);
		Application.LoadLevel(1);
	}

	void ResetGame(){
		// Clears every saved preference, then has gm reload them so its fields match the emptied
		// store before the scene reloads.
		PlayerPrefs.DeleteAll();
		gm.LoadPlayerPreferences();

		Application.LoadLevel(1);
	}

	IEnumerator ShowStatistics(){
		black.SetActive(true);
		TweenScale t = TweenScale.Begin(panelStats, 0.3f, Vector3.one);
		t.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds(0.3f);
	}

	IEnumerator HideStatistics(){
		TweenScale t = TweenScale.Begin(panelStats, 0.3f, Vector3.zero);
		t.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds(0.3f);
		black.SetActive(false);
	}

	void ShowCredits(){
		// Slides the credits image into view over 0.5 seconds; HideCredits moves it up to y 1500.
		TweenPosition t = TweenPosition.Begin(GameObject.Find("credits-image"),0.5f, new Vector3(0.0f,0.0f,-5.0f));
		t.method = UITweener.Method.EaseInOut;			
	}

	void HideCredits(){
		TweenPosition t = TweenPosition.Begin(GameObject.Find("credits-image"),0.5f, new Vector3(0.0f,1500.0f,-5.0f));
		t.method = UITweener.Method.EaseInOut;			
	}

	/// <summary>
	/// Turning sound off pauses AudioListener and sets its volume to zero, which silences every
	/// source, buttonSound included; music is checked for null because the scene may have no Music
	/// object.
	/// </summary>
	void ToggleSound(){
		if(gm.GetSound()){
			GameObject.Find("sound-button").GetComponent<UISprite>().spriteName = "sound-off";
			gm.SetSound(false);
			if(music != null)
				music.Mute();

			AudioListener.pause = true;
			AudioListener.volume = 0.0f;
		}else{
			GameObject.Find("sound-button").GetComponent<UISprite>().spriteName = "sound-on";

			AudioListener.pause = false;
			AudioListener.volume = 1.0f;

			gm.SetSound(true);
			if(music != null)
				music.Play();
		}
	}

	/// <summary>
	/// A tap during the 0.3 second tween sends the panel back from wherever it is at that moment.
	/// </summary>
	void TogglePanel(){
		if(isPanelVisible){
			TweenPosition t = TweenPosition.Begin(missions, 0.3f, missionHidden);
			t.method = UITweener.Method.EaseInOut;			
			isPanelVisible = false;	
		}else{
			TweenPosition t = TweenPosition.Begin(missions, 0.3f, missionVisible);
			t.method = UITweener.Method.EaseInOut;			
			isPanelVisible = true;					
		}
	}

	/// <summary>
	/// Turning the camera off blocks further taps; the sequence is a 1.7 second jump animation, the
	/// window breaking, 3 seconds of sound, a 0.3 second white fade, then loading scene 2 if the
	/// platform tutorial is done, otherwise scene 5.
	/// </summary>
	IEnumerator Play(){
		if(playPlayed == true){
			yield break;
		}

		playPlayed = true;
		cam.enabled = false;

		fukko.animation.Play("office_jump");
		yield return new WaitForSeconds(1.7f);

		// Play sounds etc.
		brokenParticule.particleSystem.Play();
		brokenWindow.SetActive(true);
		unBrokenWindow.SetActive(false);

		audio.Play();
		yield return new WaitForSeconds(3f);



		whiteScreen.EnableWhite(0.3f);
		yield return new WaitForSeconds(0.3f);

		AsyncOperation asy;
		if(gm.IsPlatformTutorialDone())
			asy = Application.LoadLevelAsync(2);
		else
			asy = Application.LoadLevelAsync(5);

		// Holds the new scene back while the loading texture is shown; activation is allowed again
		// at the end of the coroutine.
		asy.allowSceneActivation = false;
		loading.guiTexture.enabled = true;

		while(asy.isDone){
			yield return new WaitForFixedUpdate();
		}

		asy.allowSceneActivation = true;

	}

	/// <summary>
	/// Runs the same camera-off, white fade and background load as the end of Play, without the
	/// animation; the shop button passes scene 4.
	/// </summary>
	IEnumerator LoadLevel(int level){
		cam.enabled = false;
		whiteScreen.EnableWhite(0.3f);
		yield return new WaitForSeconds(0.3f);

		loading.guiTexture.enabled = true;
		AsyncOperation asy = Application.LoadLevelAsync(level);
		asy.allowSceneActivation = false;

		while(asy.isDone){
			yield return new WaitForFixedUpdate(); 
		}

		asy.allowSceneActivation = true;
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// The run's HUD: a tap jumps, eaten mushrooms are counted, and the end of the run shows the
/// distance and the count, keeps the records, finishes the day and replaces done missions. In the
/// tutorial it shows the run's hints and its end leads to the first day.
/// </summary>
public class D3TripUIController : UIController {
	public bool isTut = false;

	private GameManager gm;
	private D3TripCharacter character;
	private WhiteScreen whiteScreen;
	private Camera cam;
	private UILabel shroomText, hintText, tempMissionText;
	private GameObject tempMission, missions, endPanel;
	private bool tempPlaying = false;
	private bool ended = false;
	private int mushrooms = 0;
	private int mushIncrease = 1;

	void Start ()
	{
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		character = GameObject.Find("Char").GetComponent<D3TripCharacter>();
		whiteScreen = GameObject.Find("WhiteScreen").GetComponent<WhiteScreen>();
		whiteScreen.DisableWhite(0.5f);
		cam = GameObject.Find("Camera").camera;
		shroomText = GameObject.Find("shroom-text").GetComponent<UILabel>();
		shroomText.text = "0";
		tempMission = GameObject.Find("temp-mission");
		tempMissionText = GameObject.Find("temp-mission-text").GetComponent<UILabel>();
		tempMission.SetActive(false);
		missions = GameObject.Find("missions");
		endPanel = GameObject.Find("PanelEnd");
		for (int i = 0; i < 3; i++)
			ShowMission(i);
		endPanel.SetActive(false);

		// The pool has already spent this run's use, so the check tells whether this run is holy.
		if (gm.CheckHolyTrip())
			mushIncrease = 2;

		hintText = GameObject.Find("tut-text").GetComponent<UILabel>();
		if (isTut)
			StartCoroutine(ShowHints());
		else
			hintText.gameObject.SetActive(false);
	}

	IEnumerator ShowHints()
	{
		hintText.SetLocalText((int)GameManager.Labels.tutTRIP2);
		yield return new WaitForSeconds(3f);
		hintText.SetLocalText((int)GameManager.Labels.tutTRIP3);
	}

	void Update ()
	{
		if (!ended)
		{
			if (Input.GetMouseButtonDown(0) && character.canJump && !character.isDead)
				character.Jump();
			return;
		}

		if (Input.touchCount == 0)
			return;
		Touch touch = Input.touches[0];
		if (touch.phase == TouchPhase.Ended)
		{
			RaycastHit hit;
			if (Physics.Raycast(cam.ScreenPointToRay(touch.position), out hit) && hit.transform.name == "next-day-button")
			{
				ended = false;
				StartCoroutine(LoadLevel(2));
			}
		}
	}

	/// <summary>
	/// One mushroom eaten by the character: counted for this run, in the total and for mission 1.
	/// </summary>
	public void mantarEaten()
	{
		mushrooms += mushIncrease;
		gm.TotalMushrooms += mushIncrease;
		shroomText.text = mushrooms.ToString();

		int ind = gm.FindMissionIndex(1);
		if (ind != -1)
		{
			ActiveMission am = gm.GetActiveMission(ind);
			if (mushrooms >= am.number)
				gm.CompleteMission(1);
		}
	}

	void ShowMission(int index)
	{
		Transform holder = missions.transform.Find("mission-" + (index+1) + "-holder");
		ActiveMission am = gm.activeMissions[index];
		holder.Find("text").GetComponent<UILabel>().text = gm.GetMissionText(index);
		UILabel count = holder.Find("count").GetComponent<UILabel>();
		UILabel tmpCount = holder.Find("tmp-count").GetComponent<UILabel>();
		count.text = "OF " + am.number;
		tmpCount.text = "" + am.temp;
		count.enabled = am.hasTemp == 1 && am.hasDone == 0;
		tmpCount.enabled = am.hasTemp == 1 || am.hasDone == 1;
		if (am.hasDone == 1)
			tmpCount.SetLocalText((int)GameManager.Labels.done);
	}

	public override void SetTemp(int index)
	{
		ShowMission(index);
	}

	public override IEnumerator ShowMissionComplete(int index, ActiveMission am)
	{
		// One banner at a time; the next waits until the current one is gone.
		while (tempPlaying)
			yield return new WaitForSeconds(0.1f);
		tempPlaying = true;
		tempMissionText.text = gm.GetMissionText(index);
		tempMission.SetActive(true);
		tempMission.audio.Play();
		yield return new WaitForSeconds(2f);
		tempMission.SetActive(false);
		ShowMission(index);
		tempPlaying = false;
	}

	/// <summary>
	/// Started by the character's death.
	/// </summary>
	public IEnumerator ShowLevelEnd()
	{
		yield return new WaitForSeconds(1f);
		if (isTut)
		{
			hintText.SetLocalText((int)GameManager.Labels.tutTRIP4);
			yield return new WaitForSeconds(3f);
			hintText.SetLocalText((int)GameManager.Labels.tutTRIP5);
			yield return new WaitForSeconds(3f);
			gm.doneTripTutorial();
			StartCoroutine(LoadLevel(2));
			yield break;
		}

		// Missions done in this run are replaced only after their banners have been shown.
		while (tempPlaying)
			yield return new WaitForSeconds(0.1f);

		int meters = character.meters;
		if (meters > gm.MetersRecord)
			gm.MetersRecord = meters;
		if (mushrooms > gm.MushroomRecord)
			gm.MushroomRecord = mushrooms;
		if (gm.GameDay > gm.DayRecord)
			gm.DayRecord = gm.GameDay;
		gm.GameDay++;

		for (int i = 0; i < 3; i++)
		{
			if (gm.activeMissions[i].hasDone == 1)
			{
				gm.GetNewForCompleted(i);
				gm.Level++;
			}
		}

		endPanel.SetActive(true);
		endPanel.transform.Find("trip-text").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.yourTrip, " " + meters + " M.");
		endPanel.transform.Find("collected-text").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.collected, " " + mushrooms);
		endPanel.transform.Find("level-text").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.level, " " + (gm.Level / 3 + 1));
		endPanel.transform.Find("next-day-button/next-day-text").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.nextDay);
		for (int i = 0; i < 3; i++)
			ShowMission(i);
		ended = true;
	}

	IEnumerator LoadLevel(int lvl)
	{
		whiteScreen.EnableWhite(0.2f);
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel(lvl);
	}
}

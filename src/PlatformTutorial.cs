using UnityEngine;
using System.Collections;

/// <summary>
/// The platform tutorial on "Tutorial": each tut_N trigger shows its hint, a death brings the
/// character back where the last hint showed, and the full bar's hint (7) offers CONTINUE to the
/// dream world.
/// </summary>
public class PlatformTutorial : MonoBehaviour {

	public UILabel hint;
	public GameObject continueButton;
	private PlatformUIController uiController;
	private PlatformCharacter character;
	private Camera cam;
	private Vector3 lastPlace;

	void Start () {
		uiController = GameObject.Find ("UI Controller").GetComponent<PlatformUIController>();
		character = GameObject.Find ("Char(Clone)").GetComponent<PlatformCharacter>();
		cam = GameObject.Find ("Camera").camera;
		// Until the first hint, a death goes back to where the day started.
		lastPlace = character.transform.position;
		hint.gameObject.SetActive (false);
		continueButton.SetActive (false);
	}

	/// <summary>
	/// Shows hint id (Labels tutArrow + id) until the next one; 7, the full bar, adds CONTINUE once
	/// the tunnel has faded in.
	/// </summary>
	public IEnumerator ActivateTut (int id, bool show) {
		hint.gameObject.SetActive (show);
		if (!show){
			yield break;
		}
		lastPlace = character.transform.position;
		hint.SetLocalText ((int)GameManager.Labels.tutArrow + id);
		hint.transform.localScale = Vector3.zero;
		TweenScale.Begin (hint.gameObject, 0.3f, Vector3.one).method = UITweener.Method.EaseOut;
		if (id == 7){
			yield return new WaitForSeconds (1f);
			continueButton.SetActive (true);
			continueButton.GetComponent<UILabel>().SetLocalText ((int)GameManager.Labels.contin);
		}
	}

	/// <summary>
	/// Puts the character back at the last hint's place with the bar at half, still and without
	/// control while it wakes up.
	/// </summary>
	public IEnumerator Resurrect () {
		character.z = character.fullMantarCount/2;
		character.rigidbody.velocity = Vector3.zero;
		character.transform.position = lastPlace;
		character.SetController (false);
		yield return new WaitForSeconds (1f);
		character.SetController (true);
	}

	void Update () {
		// The continue tap is read on release, as the UI controller reads its buttons.
		if (!continueButton.activeSelf || Input.touchCount == 0){
			return;
		}
		Touch touch = Input.touches[0];
		RaycastHit hit;
		if (touch.phase == TouchPhase.Ended && Physics.Raycast (cam.ScreenPointToRay (touch.position), out hit) && hit.transform == continueButton.transform){
			continueButton.SetActive (false);
			StartCoroutine (uiController.TutorialContinue ());
		}
	}
}

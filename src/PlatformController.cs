using UnityEngine;
using System.Collections;

/// <summary>
/// The day's input on "Controller". While enabled, a touch held on an arrow turns the character
/// that way and walks it, and a tap on the jump button jumps from the ground and once more in the
/// air. The buttons are found through the camera named "Camera".
/// </summary>
public class PlatformController : MonoBehaviour {

	public bool isEnabled;

	private PlatformCharacter character;
	private Camera cam;
	private bool walking;
	private bool wasGrounded = true;

	void Start () {
		character = GameObject.Find ("Char(Clone)").GetComponent<PlatformCharacter>();
		cam = GameObject.Find ("Camera").camera;
	}

	void Update () {
		bool walk = false;
		if (isEnabled && !character.isDead){
			foreach (Touch touch in Input.touches){
				RaycastHit hit;
				if (touch.phase == TouchPhase.Ended || !Physics.Raycast(cam.ScreenPointToRay(touch.position), out hit)){
					continue;
				}
				string n = hit.transform.name;
				if (n == "left-arrow" || n == "right-arrow"){
					character.direction = n == "left-arrow" ? -Vector3.right : Vector3.right;
					walk = true;
				}else if (n == "jump-button" && touch.phase == TouchPhase.Began){
					Jump();
				}
			}
			// A wall in front stops the walk; the vault makes the body kinematic while it runs.
			if (!character.rigidbody.isKinematic){
				Vector3 vel = character.rigidbody.velocity;
				vel.x = walk && !character.isBlocked ? character.direction.x * character.moveSpeed : 0f;
				character.rigidbody.velocity = vel;
			}
		}
		character.PlayAudio("walk", walk && character.isGrounded);
		// A start or stop of the walk, or a landing, picks the run or the idle.
		bool landed = character.isGrounded && !wasGrounded;
		if (landed && isEnabled){
			character.PlayAudio("fall", false);
		}
		if ((walk != walking || landed) && !character.isDead){
			character.anim.CrossFade(walk ? "fukko_run" : "fukko_idle");
		}
		walking = walk;
		wasGrounded = character.isGrounded;
	}

	void Jump () {
		Vector3 vel = character.rigidbody.velocity;
		vel.y = character.jumpForce;
		if (character.isGrounded){
			character.firstJump = true;
			character.PlayAudio("jump", false);
			character.anim.CrossFade("fukko_jump");
		}else if (!character.jumpDoubled){
			character.firstJump = false;
			character.jumpDoubled = true;
			character.PlayAudio("doubleJump", false);
			character.anim.CrossFade("fukko_roll");
		}else{
			return;
		}
		character.rigidbody.velocity = vel;
	}
}

using UnityEngine;

/// <summary>
/// What the day's enemies share. Each is the root of its colliders, on a kinematic body, with a
/// trigger on its head. The character falling onto the head kills it: the character bounces off
/// unhurt, the enemy stops hurting and its body comes loose, knocked away the way the character
/// faces, to fall and lie where it lands, and the kill counts for its kind's mission. A gnome's
/// corpse that falls into "hell" counts for mission 21.
/// </summary>
public abstract class PlatformEnemy : MonoBehaviour {

	private bool isDead;

	private bool thrownDown;
	private float distToGround;

	/// <summary>
	/// The kill mission of the kind: 4 to 6 for the gnomes, 7 for the yeti.
	/// </summary>
	protected abstract int killMission { get; }

	protected virtual bool isGnome { get { return true; } }

	void OnTriggerEnter (Collider col) {
		if (isDead){
			if (col.gameObject.tag == "hell" && isGnome && !thrownDown){
				thrownDown = true;
				CountMission(21);
			}
			return;
		}
		// A fall onto the top only: the character going down with its feet above the enemy's
		// middle. A touch from the side hurts as the character's own handlers say.
		if (col.gameObject.tag == "char"){
			PlatformCharacter character = col.transform.root.GetComponent<PlatformCharacter>();
			if (character.rigidbody.velocity.y < 0f && col.bounds.min.y > transform.position.y){
				Stomp(character);
			}
		}
	}

	private void Stomp (PlatformCharacter character) {
		isDead = true;
		character.JumpFromEnemy();
		// The character's handlers go by tag, so the untagged body hurts no more.
		foreach (Collider c in GetComponentsInChildren<Collider>()){
			c.gameObject.tag = "Untagged";
			distToGround = Mathf.Max(distToGround, transform.position.y - c.bounds.min.y);
		}
		rigidbody.isKinematic = false;
		rigidbody.AddForce((character.direction + Vector3.up) * 3f, ForceMode.VelocityChange);
		CountMission(killMission);
	}

	void FixedUpdate () {
		// Once down on the ground, the corpse lies still where it landed.
		if (isDead && !rigidbody.isKinematic && rigidbody.velocity.y <= 0f
		    && Physics.Raycast(transform.position, -Vector3.up, distToGround + 0.01f, (1 << 14) | (1 << 16))){
			rigidbody.isKinematic = true;
		}
	}

	private void CountMission (int mission) {
		GameManager gm = GameObject.Find ("GameManager").GetComponent<GameManager>();
		int ind = gm.FindMissionIndex(mission);
		if (ind != -1){
			ActiveMission am = gm.GetActiveMission(ind);
			int temp = gm.ChangeTemp(ind, 1);
			if (temp >= am.number){
				gm.CompleteMission(mission);
			}
		}
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// A hidden chest. The character in its trigger has it in reach, until it leaves, and a key opens
/// it once: it plays its animation, scatters its mushrooms as a vase does, completes mission 11
/// and counts for mission 12.
/// </summary>
public class PlatformVault : MonoBehaviour {

	public int mushroomCount;

	private bool isOpen;
	private PlatformCharacter character;

	void OnTriggerEnter (Collider col) {
		if (col.gameObject.tag == "char" && !isOpen){
			character = col.transform.root.GetComponent<PlatformCharacter>();
			character.activeVault = gameObject;
		}
	}

	void OnTriggerExit (Collider col) {
		if (col.gameObject.tag == "char" && character.activeVault == gameObject){
			character.activeVault = null;
		}
	}

	public IEnumerator OpenVault () {
		if (!isOpen){
			isOpen = true;
			character.activeVault = null;
			animation.Play();
			PlatformPool pool = GameObject.Find ("PlatformPool").GetComponent<PlatformPool>();
			for (int i = 0; i < mushroomCount; i++){
				GameObject c = pool.SpawnMushroom(true, true, true);
				c.transform.position = transform.position;
				c.rigidbody.AddForce(new Vector3(Random.Range(-4, 4), 5, 0));
			}
			GameManager gm = GameObject.Find ("GameManager").GetComponent<GameManager>();
			if (gm.FindMissionIndex(11) != -1){
				gm.CompleteMission(11);
			}
			int ind = gm.FindMissionIndex(12);
			if (ind != -1){
				ActiveMission am = gm.GetActiveMission(ind);
				int temp = gm.ChangeTemp(ind, 1);
				if (temp >= am.number){
					gm.CompleteMission(12);
				}
			}
		}
		yield return new WaitForSeconds(0f);
	}
}

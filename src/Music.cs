using UnityEngine;
using System.Collections;

/// <summary>
/// Persists across scene loads so music keeps playing between scenes; each Play method skips
/// restarting a clip that is already set.
/// </summary>
public class Music : MonoBehaviour {

	public AudioClip platformMusic;
	public AudioClip desertMusic;
	public AudioClip tripMusic;
	bool isMuted;

	GameManager gm;

	void Awake(){
		DontDestroyOnLoad(gameObject);
	}

	// Use this for initialization
	void Start () {
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		if(!gm.GetSound()){
			// Applies the saved sound setting as soon as the persistent object starts.
			Mute();
		}
	}

	// Update is called once per frame
	void Update () {
	}

	public void Mute(){
		audio.Stop();
		isMuted = true;
	}

	public void Play(){
		audio.Play();
		isMuted = false;
	}

	public void PlayForPlatform(){
		// No need to play new music cos we play only one
		if(isMuted)
			return;

		audio.volume = 0.75f;
		// Switching clip restarts playback; keeping the same clip lets it continue without a gap.
		if(audio.clip != platformMusic){
			audio.clip = platformMusic;
			audio.Play();
		}
	}

	public void PlayForDesert(){
		// No need to play new music cos we play only one
		if(isMuted)
			return;

		audio.volume = 0.75f;
		if(audio.clip != desertMusic){
			audio.clip = desertMusic;
			audio.Play();
		}
	}

	public void PlayForTrip(){
		// No need to play new music cos we play only one
		if(isMuted)
			return;

		audio.volume = 0.75f;
		if(audio.clip != tripMusic){
			audio.clip = tripMusic;
			audio.Play();
		}

		// Ramps the volume up from silence, overriding the 0.75 set above.
		StartCoroutine(SetVolume(50));
	}

	public IEnumerator SetVolume(float time){
		// Each step adds 1/time; with time 50 that is 0.02, so reaching 0.75 takes 38 steps of at
		// least 0.01 seconds each.
		float add = 1/time;
		float vol = 0;

		while(vol < 0.75f && audio.clip == tripMusic){
			vol += add;
			audio.volume = vol;
			yield return new WaitForSeconds(0.01f);
		}
	}

	public void PlayForMenu(){
		// No need to play new music cos we play only one
		if(isMuted)
			return;

		// The menu uses the platform clip at a quieter 0.3 volume, so going to the platform keeps
		// the track playing and only raises the volume.
		audio.volume = 0.3f;
		if(audio.clip != platformMusic){
			audio.clip = platformMusic;
			audio.Play();
		}
	}
}

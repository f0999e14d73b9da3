/*
 * Runs the player character of the platform levels: Awake and Start look up scene objects and
 * settings, a repeating 0.1 s timer drains the stress meter z, and Update checks the ground,
 * obstacles and both ends of the meter. Trigger contacts are sorted by tag into coroutines that
 * eat mushrooms, deal damage or open tutorial steps. Damage and pickups change z through AnimateZ,
 * and updateBars turns z into the bar cutoff and the head expression. The underAttack flag blocks
 * most enemy hits for half a second after a hit, and isDead stops Update, the triggers and the
 * damage paths that check it.
 */
using UnityEngine;
using System.Collections;

public class PlatformCharacter : MonoBehaviour {

	public bool isTut;

	private ParticleSystem blood;
	public Vector3 direction;
	private GameObject shockPlane;
	public Animation anim;
	public bool isDead;
	private PlatformUIController uiController;
	private PlatformController controller;
	public bool jumpDoubled;
	public bool firstJump;
	private bool bridgeAnim;
	public float moveSpeed = 7f;
	public float jumpForce = 20f;
	private float distToGround;
	public bool isGrounded;
	private bool obstacleRunning;
	private int groundLayer;
	private int obstacleLayer;
	private bool isCoffeeActive;
	public float z;
	private int privateMushrooms;
	public Renderer mantarBar;
	public GameObject coinRigid;
	public float dense = 1f;
	public float fullMantarCount = 50f;
		
	public Material kafaMat;
	public Animation kafaAnim;
	public Texture[] kafaTextures;
	private int kafa_index;
	private float emptiness;
	private bool blinked;
	private GameManager gm;

	private RaycastHit hit;
	public bool isBlocked;
	private GameObject cam;

	public AudioClip walkCity;
	public AudioClip walkGrass;
	public AudioClip walkSnow;
	private GameObject walkSound;
	private GameObject fallSound;
	private GameObject tripSound;
	private GameObject coffeeSound;
	private GameObject painSound;
	private GameObject jumpSound;
	private GameObject doubleJumpSound;
	private GameObject fallDownSound;
	private GameObject deathSound;
	private GameObject vaultSound;
	private bool fallPlayed;
	public Material tripFukko;
	private CameraShake cameraShake;
	private GameObject tears;
	public float drainAmount;
	public GameObject activeVault;

	private bool underAttack;
	private int mushIncrease = 1;
	private PlatformPool pool;
	private bool eatingMushroom;
	
	private void Awake () {
		gm = GameObject.Find ("GameManager").GetComponent<GameManager>();
		uiController = GameObject.Find ("UI Controller").GetComponent<PlatformUIController>();
		controller = GameObject.Find ("Controller").GetComponent<PlatformController>();
		direction = Vector3.right;
		tears = transform.Find ("tears").gameObject;
		tears.SetActive (false);
		// Layer masks: obstacles use bit 14 alone, and ground uses bits 14 and 16, so obstacles
		// also count as ground for IsGrounded and the wall check.
		obstacleLayer = 1 << 14;
		groundLayer = (1 << 14) | (1 << 16);
		pool = GameObject.Find ("PlatformPool").GetComponent<PlatformPool>();
	}

	void Start(){
		// GA
		if(isTut){
			gm.googleAnalytics.LogScreen ("Platform Tutorial");
		}else{
			gm.googleAnalytics.LogScreen ("Platform Day Start " + gm.GameDay);
		}


		if (gm.CheckMagnet()){
			// A larger trigger sphere makes every trigger contact, mushrooms included, start from
			// farther away.
			transform.FindChild("trig").gameObject.GetComponent<SphereCollider>().radius = 4f;
		}

		if (gm.CheckHolyPlatform()){
			// With this set, each mushroom adds 2 to TotalMushrooms, to z and to the count for
			// mission 0.
			mushIncrease = 2;
		}

		if (!gm.GetSound()){
			AudioListener.pause = true;
			AudioListener.volume = 0f;
		}

		// Active misson check
		int k = gm.FindMissionIndex (3);
		if (k!=-1){
			ActiveMission am = gm.GetActiveMission (k);
			if (gm.GameDay >= am.number){
				gm.CompleteMission (3);
			}
		}
		// Mission 9 holds an hour of the day: a day started within that hour completes it.
		k = gm.FindMissionIndex (9);
		if (k!=-1){
			ActiveMission am = gm.GetActiveMission (k);
			if (System.DateTime.Now.Hour == am.number){
				gm.CompleteMission (9);
			}
		}

		if (PlayGameServices.isSignedIn ()) {
			if (gm.GameDay == 5) {
				PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_DAY_5", true);
			} else if (gm.GameDay == 10) {
				PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_DAY_10", true);
			} else if (gm.GameDay == 100) {
				PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_DAY_100", true);
			}
		}

		// Half the height of the body collider; IsGrounded casts this far plus 0.1.
		distToGround = GameObject.Find ("Physical Collider").collider.bounds.extents.y;		
		blood = transform.FindChild("Goblin/Fukko_Root_Control/Blood").GetComponent<ParticleSystem>();	
		anim = GameObject.Find ("Goblin").GetComponent<Animation>();
		cameraShake = GameObject.Find ("Main Camera").GetComponent<CameraShake>();
		cam = GameObject.Find ("Main Camera");

		anim["fukko_run"].speed = 2f;
		anim["fukko_leap"].speed = 1.5f;
		anim["trip_run"].speed = 2f;
		anim ["fukko_wakeup"].speed = 0.75f;

		// With the default of 50, the drain is 50/10*0.0125 = 0.0625 per tick. At ten ticks a
		// second that is 0.625 per second, so the starting z of 25 runs out in 40 seconds if
		// nothing is picked up.
		drainAmount = fullMantarCount/10f * 0.0125f;
		z = fullMantarCount/2;

		updateBars();

		// Starts with the limbs kinematic and the animation on.
		SetRagdoll (false,Vector3.zero);
		rigidbody.SetDensity(dense);

		InvokeRepeating("NiceUpdate",0f,0.1f);

		mantarBar.material.SetColor("_Color",Color.white);

		walkSound = transform.Find("walkSound").gameObject;
		tripSound = transform.Find("tripSound").gameObject;
		painSound = transform.Find("painSound").gameObject;
		jumpSound = transform.Find("jumpSound").gameObject;
		doubleJumpSound = transform.Find("doubleJumpSound").gameObject;
		fallSound = transform.Find("fallSound").gameObject;
		coffeeSound = transform.Find("coffeeSound").gameObject;
		fallDownSound = transform.Find("fallDownSound").gameObject;
		deathSound = transform.Find("deathSound").gameObject;
		vaultSound = transform.Find ("vaultSound").gameObject;

		SetWalkSound();
	}

	void SetWalkSound(){
		bool isCity = isTut?false:pool.city;
		bool isSnow = isTut?false:pool.snow;
		bool isDesert = isTut?false:pool.desert;
		bool isGreen  = isTut?true:pool.green;

		// Desert keeps this clip: the grass branch below is for the other biomes.
		if (isDesert) {
			walkSound.audio.clip = walkCity;
		}
		
		if (isCity) {
			walkSound.audio.clip = walkCity;
		} else if (isSnow) {
			walkSound.audio.clip = walkSnow;
		} else if (!isDesert) {
			walkSound.audio.clip = walkGrass;
		}
		// The walk object starts off; PlayAudio("walk", true) turns it on.
		walkSound.SetActive(false);
	}

	private void NiceUpdate(){
		// Coffee, and SetController(false), stop the drain but not the checks below.
		if (!isCoffeeActive){
			z -= drainAmount;
		}

		// With the default of 50, the camera shakes below z 10 and tears show below z 20; after
		// death both are off.
		if (z<fullMantarCount*0.2 && !isDead){
			cameraShake.StartShake();
		}else{
			cameraShake.StopShake();
		}
		if (z<fullMantarCount*0.4 && !isDead){
			tears.SetActive(true);
		}else{
			tears.SetActive(false);
		}
		updateBars();
	}

	private void Update () {
		if (!isDead){				

			isGrounded = IsGrounded();

			obstacleCast();

			// Checked every frame, so a pickup or hit that moves z past either end takes effect
			// mid-animation.
			if (z<=0){
				dieFromStress();
			}
			if (z>=fullMantarCount){
				GoToTrip();
			}
						
			if (isGrounded){				
				// Touching ground clears jumpDoubled.
				jumpDoubled = false;			
			}else{
				if (!anim.IsPlaying("fukko_jump") && !anim.IsPlaying("fukko_roll") && !obstacleRunning && !isTut){
					anim.CrossFade("fukko_float");
				}
				// Cleared while airborne, so the "fall" sound in PlayAudio plays once per time in
				// the air.
				fallPlayed = false;
			}

			// Turns the model toward direction, covering 10*deltaTime of the remaining angle each
			// frame.
			transform.FindChild("Goblin").rotation = Quaternion.Lerp(transform.FindChild("Goblin").rotation,Quaternion.LookRotation(direction),10f*Time.deltaTime);
		}
	}

	private void GoToTrip(){
		gm.googleAnalytics.LogScreen ("Platform Day Finish " + gm.GameDay);
		gm.googleAnalytics.LogEvent (new EventHitBuilder ()
			.SetEventCategory ("Coin")
				.SetEventAction ("Collect")
			.SetEventLabel ("Platform Day Win " + gm.GameDay)
			.SetEventValue ((long)z));

		// The trip material only replaces the original costume's material.
		if (PlayerPrefs.GetString ("active-costume") == "original") {
			transform.FindChild ("Goblin/Plane05").renderer.material = tripFukko;
		}
		tripSound.audio.Play();		
		StartCoroutine(uiController.GoToTrip());
	}

	private void obstacleCast(){
		if (!Physics.Raycast (transform.position+Vector3.up*0.3f, Vector3.up + direction, 1f,obstacleLayer) 
		    && Physics.Raycast (transform.position + Vector3.up * 0.2f, direction, 0.6f, obstacleLayer)){
			StartCoroutine(Obstacle());
		}else{
			// check if wall in front
			Debug.DrawLine (transform.position - Vector3.up * 0.5f + direction * 0.4f, transform.position + Vector3.up * 0.9f + direction * 0.4f, Color.green);
			if (Physics.Raycast (transform.position - Vector3.up * 0.4f, direction, 0.5f, groundLayer) || 
			    Physics.Linecast (transform.position - Vector3.up * 0.4f + direction * 0.4f, transform.position + Vector3.up * 0.9f + direction * 0.4f, groundLayer)) {
				isBlocked = true;
			} else {
				isBlocked = false;
			}
		}
	}	

	/// <summary>
	/// Spawns c mushrooms at the character and throws them up at speed 15. The int overload of
	/// Random.Range gives sideways speeds from -5 to 4. Each one is despawned after 2.5 s.
	/// </summary>
	private void SpreadCoin (int c) {
		for (int i=0;i<c;i++){
			GameObject tempCoin = pool.SpawnMushroom(true,false,false);			
			tempCoin.transform.position=transform.position;
			tempCoin.rigidbody.AddForce(new Vector3 (Random.Range(-5,5),15,Random.Range(-5,5)),ForceMode.VelocityChange);
			StartCoroutine(DeSpawnMush(tempCoin));
		}
	}

	public IEnumerator DeSpawnMush(GameObject go){
		yield return new WaitForSeconds(2.5f);
		pool.DeSpawnMushroom(go);
	}

	/// <summary>
	/// obstacleRunning makes the calls that obstacleCast starts every frame during the leap do
	/// nothing. Physics and control stay off while the tween moves the character 1.3 up and 0.7
	/// forward over 0.5 s.
	/// </summary>
	public IEnumerator Obstacle(){
		if (!obstacleRunning){
			obstacleRunning = true;
			controller.isEnabled = false;
			rigidbody.isKinematic = true;
			GameObject.Find("Physical Collider").collider.enabled = false;
			anim.CrossFade("fukko_leap");
			Vector3 pos = transform.position+(Vector3.up*1.3f + direction*0.7f);
			TweenPosition.Begin(gameObject,0.5f,pos);			
			yield return new WaitForSeconds(0.5f);			
			GameObject.Find("Physical Collider").collider.enabled = true;
			controller.isEnabled = true;
			rigidbody.isKinematic = false;
			obstacleRunning = false;
		}
	}
	
	private IEnumerator animateBar () {
		float currentBar = mantarBar.material.GetFloat("_Cutoff");
		while (currentBar!=emptiness) {
			currentBar = Mathf.Lerp(currentBar,emptiness,5f*Time.deltaTime);
			mantarBar.material.SetFloat("_Cutoff",currentBar);
			yield return new WaitForEndOfFrame();
		}
	}	
	
	
	private void updateBars () {
		float fillAmount = z/fullMantarCount;
		// The fill is kept at least 0.001, so the cutoff stays below 1. For example, z 25 of 50
		// gives a cutoff of 0.5.
		emptiness = 1-Mathf.Max(0.001f,fillAmount);
		mantarBar.material.SetFloat("_Cutoff",emptiness);
		
		if (z<(fullMantarCount/2)){
			// Below half, the index is 5 minus the number of fifths of the half filled. For
			// example, z 12 of 50 gives 12/25 = 0.48, then /0.2 = 2.4, cast to 2, so the index is
			// 3. Half or more gives 1, and z 0 gives 5.
			kafa_index = 5-(int)((z/(fullMantarCount/2))/0.2f);
		}else{
			kafa_index = 1;
		}
		
		kafa_index = Mathf.Max(kafa_index,1);
		kafa_index = Mathf.Min(kafa_index,5);
		
		kafaAnim.CrossFade("kafa_"+kafa_index);
		
		// StartBlink takes the zero-based index, 0 to 4.
		StartCoroutine(StartBlink(kafa_index-1));
	}

	/// <summary>
	/// For indices below 3, the coroutine shows texture ki for 1.0 to 1.9 s and then texture ki+5
	/// for 0.1 s up to ((ki+1)*5-1)*0.1 s, so kafaTextures needs entries up to index 7. updateBars
	/// starts this every 0.1 s, and blinked lets only one cycle run at a time. Indices 3 and 4 set
	/// texture ki at once and end any cycle.
	/// </summary>
	private IEnumerator StartBlink(int ki){
		if (ki<3){
			if (!blinked){
				blinked = true;
				kafaMat.mainTexture = kafaTextures[ki];
				yield return new WaitForSeconds(Random.Range(10,20)*0.1f);
				kafaMat.mainTexture = kafaTextures[ki+5];
				yield return new WaitForSeconds(Random.Range(1,(ki+1)*5)*0.1f);
				blinked = false;
			}
		}else{
			blinked = false;
			kafaMat.mainTexture = kafaTextures[ki];
			yield return new WaitForSeconds(0f);
		}
	}

	public bool IsGrounded () {
    	// Casts down from the center against both ground layers.
    	return Physics.Raycast(transform.position, -Vector3.up, distToGround + 0.1f, groundLayer);
	}

	public IEnumerator Coffee () {		
		gm.CoffeeUsed();

		int ind = gm.FindMissionIndex(10);
		coffeeSound.audio.Play();
		if (ind!=-1){
			ActiveMission am = gm.GetActiveMission(ind);
			int temp = gm.ChangeTemp(ind, 1);
			// Compares the value ChangeTemp returns with the mission's number, as the other
			// counted missions do.
			if (temp >= am.number){
				gm.CompleteMission(10);
			}
		}

		// For 30 s the drain stops and the bar is tinted brown.
		isCoffeeActive = true;
		mantarBar.material.SetColor("_Color",new Color(0.5f,0.3f,0f,1f));
		yield return new WaitForSeconds(30f);
		mantarBar.material.SetColor("_Color",Color.white);
		isCoffeeActive = false;
	}

	public IEnumerator Pill () {		
		gm.PillUsed();

		int ind = gm.FindMissionIndex(13);
		if (ind!=-1){
			ActiveMission am = gm.GetActiveMission(ind);
			int temp = gm.ChangeTemp(ind, 1);
			if (temp >= am.number){
				gm.CompleteMission(13);
			}
		}

		// A pill counts toward mission 13 and ends the day in a trip at once, whatever z is.
		GoToTrip();
		yield return new WaitForSeconds(0f);
	}

	public IEnumerator Key () {
		// With no activeVault the key is not spent.
		if (activeVault == null) {
			yield break;
		} else {
			gm.KeyUsed ();
			uiController.DisableKeyButton ();

			StartCoroutine(activeVault.GetComponent<PlatformVault>().OpenVault());
			vaultSound.audio.Play ();
			yield return new WaitForSeconds (0.1f);

		}
	}
	
	private void OnTriggerEnter (Collider other) {		

		if (isDead){return;}
		if (isTut){
			string triggerName = other.gameObject.name;
			if (triggerName.StartsWith("tut_")){
				// Trigger names look like "tut_<id>"; for example "tut_3" opens tutorial step 3.
				int id = int.Parse(triggerName.Split('_')[1]);
				StartCoroutine(GameObject.Find("Tutorial").GetComponent<PlatformTutorial>().ActivateTut(id,true));
			}
		}

		string tag = other.gameObject.tag;		
		if (tag=="hell"){
			fallDownSound.audio.Play();
			gm.googleAnalytics.LogEvent (new EventHitBuilder ()
				.SetEventCategory ("Platform Day " + gm.GameDay)
					.SetEventAction ("Die")
				.SetEventLabel ("From Falling")
				.SetEventValue ((long)(Time.time - uiController.completeTime)));
			gm.googleAnalytics.LogEvent (new EventHitBuilder ()
				.SetEventCategory ("Coin")
					.SetEventAction ("Collect")
				.SetEventLabel ("Platform Day Lost " + gm.GameDay)
				.SetEventValue ((long)(z)));
			// Falling into a "hell" trigger logs the time since uiController.completeTime and the
			// z at death, then dies.
			die();
		}else if (tag=="coin"){			
			StartCoroutine(coin(other.gameObject));
		}else if (tag == "platformYeti") {
			// The enemy script sits on the collider's root object; the roller's script sits two
			// parents up, and an axe is passed itself.
			StartCoroutine(dieFromYeti(other.transform.root.gameObject));

		} else if (tag == "breakTheIce") {
			StartCoroutine(breakTheIce(other.gameObject));

		} else if (tag == "platformGnome") {
			StartCoroutine (dieFromGnomeMelee(other.transform.root.gameObject));

		} else if (tag == "platformGnomeAxe") {
			StartCoroutine(dieFromGnomeRanged(other.transform.gameObject));

		} else if (tag == "platformGnomeFlying") {
			StartCoroutine (dieFromGnomeFlying(other.transform.root.gameObject));

		} else if (tag == "snowman") {
			snowmanTrigger ();

		} else if (tag == "missile") {
			dieMissile ();

		} else if (tag == "platformRoller") {
			StartCoroutine (dieRoller(other.transform.parent.parent.gameObject));

		} else if (tag == "barrel") {
			dieBarrel ();

		} else if (tag == "platformKey") {
			StartCoroutine(keyGained (other.gameObject));
		} else if (tag == "desertSpike") {
			StartCoroutine(dieFromDesertSpike ());
		} else if (tag == "cactus") {
			StartCoroutine(dieFromCactus());
		}
	}

	private IEnumerator keyGained (GameObject gift) {

		// The key is parented to the camera, so the tween moves it to local (0,0,2), in front of
		// the camera, over 1.5 s. It is counted and the button enabled before the tween ends.
		gift.transform.parent = GameObject.Find ("Main Camera").transform;
		TweenPosition.Begin(gift, 1.5f, new Vector3(0,0,2)).method = UITweener.Method.EaseInOut;

		gm.KeyGained();
		uiController.EnableKeyButton ();
		yield return new WaitForSeconds (1.5f);
		gift.SetActive (false);
	}

	/// <summary>
	/// There is no underAttack check here, so every barrel contact knocks the character back at
	/// speed 10, costs 1 of z and drops 2 mushrooms.
	/// </summary>
	private void dieBarrel () {
		if (!isDead){
			rigidbody.AddForce(direction * -10f,ForceMode.VelocityChange);
			BloodPlay();			
			StartCoroutine(AnimateZ(-1f));
			SpreadCoin(2);
		}
	}

	private IEnumerator dieRoller (GameObject go) {
		if (!isDead && !underAttack){
			underAttack = true;
			// The push follows the roller's own direction, not the character's.
			rigidbody.AddForce(go.GetComponent<PlatformRoller>().direction * 10f,ForceMode.VelocityChange);
			BloodPlay();			
			StartCoroutine(AnimateZ(-1f));
			SpreadCoin(1);
			yield return new WaitForSeconds (0.5f);
			underAttack = false;
		}
	}

	private IEnumerator dieFromDesertSpike () {
		if (!isDead && !underAttack){
			underAttack = true;
			BloodPlay();			
			StartCoroutine(AnimateZ(-2f));
			SpreadCoin(2);
			yield return new WaitForSeconds (0.5f);
			underAttack = false;
		}
	}

	private IEnumerator dieFromCactus () {
		if (!isDead && !underAttack){
			underAttack = true;
			BloodPlay();			
			StartCoroutine(AnimateZ(-2f));
			SpreadCoin(2);
			yield return new WaitForSeconds (0.5f);
			underAttack = false;
		}
	}

	private void dieMissile () {
		if (!isDead){
			BloodPlay();			
			// Missiles, like barrels, skip the underAttack check: each hit costs 3 of z and drops
			// 3 mushrooms.
			StartCoroutine(AnimateZ(-3f));
			SpreadCoin(3);
		}
	}

	private void snowmanTrigger () {
		// A snowman only counts toward mission 17 and does no damage.
		int ind = gm.FindMissionIndex(17);
		if (ind!=-1){
			ActiveMission am = gm.GetActiveMission(ind);
			int temp = gm.ChangeTemp(ind, 1);
			if (temp >= am.number){
				gm.CompleteMission(17);
			}
		}
	}

	public void JumpFromEnemy () {
		Vector3 vel = rigidbody.velocity;
		// Only the vertical velocity is replaced, with 1.2 times jumpForce (24 with the default
		// 20); horizontal movement is kept.
		vel.y = jumpForce*1.2f;
		rigidbody.velocity = vel;
	}

	private IEnumerator breakTheIce (GameObject go) {
		// The trigger is turned off at once so the ice counts only one contact. The child "Cube"
		// collider goes 0.75 s later, and the object is hidden 1.5 s after that.
		go.collider.enabled = false;
		yield return new WaitForSeconds(0.75f);
		go.transform.Find("Cube").collider.enabled = false;
		go.GetComponent<Animation>().Play();
		go.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(1.5f);

		go.SetActive(false);

		int ind = gm.FindMissionIndex(16);
		if (ind!=-1){
			ActiveMission am = gm.GetActiveMission(ind);
			int temp = gm.ChangeTemp(ind, 1);
			if (temp >= am.number){
				gm.CompleteMission(16);
			}
		}
	}

	private void dieFromStress () {
		if (!isDead){

			// In the tutorial, stress resurrects the character instead of killing it, as die does.
			if (isTut) {
				StartCoroutine(GameObject.Find("Tutorial").GetComponent<PlatformTutorial>().Resurrect());
				return;
			}

			deathSound.audio.Play ();
			walkSound.SetActive (false);

			// The ragdoll goes on before die stops the animation, so the body falls limp.
			SetRagdoll(true,new Vector3(0,10f,10f));
			gm.googleAnalytics.LogEvent (new EventHitBuilder ()
				.SetEventCategory ("Platform Day " + gm.GameDay)
					.SetEventAction ("Die")
				.SetEventLabel ("From Stress")
				.SetEventValue ((long)(Time.time - uiController.completeTime)));
			gm.googleAnalytics.LogEvent (new EventHitBuilder ()
				.SetEventCategory ("Coin")
					.SetEventAction ("Collect")
				.SetEventLabel ("Platform Day Lost " + gm.GameDay)
				.SetEventValue ((long)(z)));
			die();
		}
	}
	
	private IEnumerator dieFromGnomeFlying (GameObject gnome) {

		if (!isDead && !underAttack){
			underAttack = true;
			BloodPlay();
			StartCoroutine(AnimateZ(-0.5f));
			SpreadCoin(1);
			yield return new WaitForSeconds (0.5f);
			underAttack = false;
		}
	}
	
	private IEnumerator dieFromGnomeRanged (GameObject axe) {
		if (!isDead & !underAttack) {

			// Each axe hit taken counts toward mission 19.
			int ind = gm.FindMissionIndex(19);
			if (ind!=-1){
				ActiveMission am = gm.GetActiveMission(ind);
				int temp = gm.ChangeTemp(ind, 1);
				if (temp >= am.number){
					gm.CompleteMission(19);
				}
			}

			underAttack = true;
			if (axe != null){
				Destroy(axe);
			}
			BloodPlay();
			StartCoroutine(AnimateZ(-2f));
			SpreadCoin(2);
			yield return new WaitForSeconds (0.5f);
			underAttack = false;
		}
	}
		
	public IEnumerator dieFromYeti (GameObject y) {
		if (!isDead & !underAttack) {
			underAttack = true;
			PlatformYeti yeti = y.GetComponent<PlatformYeti> ();
			// The contact blocks hits for 0.5 s even when the yeti isn't attacking, but it only
			// hurts while attacking.
			if (yeti.attacking) {
				BloodPlay ();
				SpreadCoin (3);
				StartCoroutine (AnimateZ (-3f));
			}
			yield return new WaitForSeconds (0.5f);
			underAttack = false;
		}
	}

	public IEnumerator dieFromGnomeMelee (GameObject gnome) {
		if (!isDead & !underAttack) {
			underAttack = true;
			PlatformGnomeMelee g = gnome.GetComponent<PlatformGnomeMelee> ();
			if (g.attacking) {
				BloodPlay ();
				StartCoroutine (AnimateZ (-3f));
				SpreadCoin (2);
			}
			yield return new WaitForSeconds (0.5f);
			underAttack = false;
		}
	}

	private void BloodPlay () {
		painSound.audio.Play();
		// GetComponentsInChildren includes blood itself, so its own particle system plays along
		// with all those under it.
		ParticleSystem[] pars = blood.transform.GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem p in pars){
			p.Play();
		}
	}
	
	public void die () {
		if (!isDead){

			if (isTut) {
				StartCoroutine(GameObject.Find("Tutorial").GetComponent<PlatformTutorial>().Resurrect());
				return;
			}

			walkSound.SetActive(false);
			anim.Stop();
			// isDead is set only here, so a tutorial death never ends the run.
			isDead = true;
			StartCoroutine(uiController.loseMenu());
		}
	}
	
	public void PlayAudio (string name, bool doLoop) {
		if (name=="walk"){
			if (doLoop){
				walkSound.SetActive(true);
			}else{
				walkSound.SetActive(false);
			}
		}else if (name=="jump"){
			jumpSound.audio.Play();
		}else if (name=="fall"){
			if (!fallPlayed){
				fallSound.audio.Play();
				fallPlayed = true;
			}else{
				// Later "fall" calls in the same air time turn off looping on this object's own
				// AudioSource.
				audio.loop = false;
			}
		}else if (name=="doubleJump"){
			doubleJumpSound.audio.Play();
		}
	}	

	/// <summary>
	/// Public and unguarded: each call costs 2 of z and drops 2 mushrooms.
	/// </summary>
	public void dieSpike () {
		BloodPlay();
		SpreadCoin(2);
		StartCoroutine(AnimateZ(-2f));
	}	

	private IEnumerator AnimateZ (float f) {
		// The change is applied in ten equal steps with short waits. For example, -3 becomes ten
		// steps of -0.3.
		float ch = f / 10f;
		for (int i=0;i<10;i++){
			z += ch;
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	private IEnumerator coin(GameObject coin) {		

		// A mushroom is counted once: a second touch in the same physics step, by another of the
		// character's colliders, finds its collider already off.
		if (!eatingMushroom || coin.GetComponent<Collider> ().enabled) {

			eatingMushroom = true;

			// The collider is turned off first so a repeat contact fails the check above.
			// Parenting to the camera makes the tween target (-7.5, 4) a fixed point in camera
			// space.
			coin.GetComponent<Collider> ().enabled = false;
			coin.transform.parent = cam.transform;

			gm.TotalMushrooms += mushIncrease;
			StartCoroutine (AnimateZ (mushIncrease));
			privateMushrooms += mushIncrease;

			// The flag is cleared after the next physics step, when a same-step double contact can
			// no longer happen.
			yield return new WaitForFixedUpdate();
			eatingMushroom = false;

			TweenPosition.Begin (coin, 0.5f, new Vector3 (-7.5f, 4f, coin.transform.localPosition.z)).method = UITweener.Method.EaseOut;
			coin.audio.Play ();
			yield return new WaitForSeconds (0.5f);

			pool.DeSpawnMushroom(coin);

			int ind = gm.FindMissionIndex (0);
			if (ind != -1) {
				ActiveMission am = gm.GetActiveMission (ind);
				// Mission 0 compares mushrooms eaten this run, each counted as mushIncrease, not
				// the running total.
				if (privateMushrooms >= am.number) {
					gm.CompleteMission (0);
				}
			}


		}
	}

	public void SetRagdoll (bool active, Vector3 force) {
		// Turning the ragdoll on disables the animation, the main rigidbody and the body collider,
		// and lets the limb colliders and rigidbodies take over; turning it off reverses each of
		// these.
		anim.enabled = !active;
		gameObject.rigidbody.isKinematic = active;
		GameObject.Find("Physical Collider").collider.enabled = !active;
		Collider[] cols = GameObject.Find("Fukko_Hip_Control").GetComponentsInChildren<Collider>();
		foreach (Collider col in cols){
			col.enabled = active;
		}
		Rigidbody[] rigs = GameObject.Find("Fukko_Hip_Control").GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody rig in rigs){
			rig.isKinematic = !active;
		}
	}

	public void SetController (bool set) {
		controller.isEnabled = set;
		// Turning control off also stops the meter drain, and turning it back on resumes it.
		isCoffeeActive = !set;
		StartCoroutine(PlayAnim());
	}

	private IEnumerator PlayAnim () {
		yield return new WaitForSeconds(0.5f);
		anim.CrossFade("fukko_wakeup");
		// After the wake-up clip finishes, idle follows with no crossfade.
		anim.CrossFadeQueued("fukko_idle",0f,QueueMode.CompleteOthers);
	}
}

/*
 * Runs the player character: it pushes the character right at a speed that grows with time, shapes
 * its vertical motion with its own gravity and drag, and turns tagged trigger contacts into deaths
 * or a collection flag. Update works out the meters, the animation and the gravity and drag pair
 * for the current input, and FixedUpdate then applies that pair to the rigidbody. NiceUpdate
 * repeats every 0.2 s to check the distance missions and raise the speed. The death paths share
 * isDead as a one-way latch, and an active aura absorbs one hit instead. Most deaths switch the
 * body to a ragdoll before Die hands over to the UI controller's level-end coroutine.
 */
using UnityEngine;
using System.Collections;

public class D3TripCharacter : MonoBehaviour
{
    /// <summary>
    /// Downward force rate applied by FixedUpdate. It holds this start value until Update first
    /// assigns 60, 30 or 120. Update leaves the current value in place while jump is held and the
    /// vertical speed stays within ±0.1.
    /// </summary>
    private float customGravity = 65;
    /// <summary>
    /// Turned off by Start when the game manager reports no aura, or by DisableAura after a hit.
    /// While it is true, kabak, acne and boss hits are absorbed and do not kill.
    /// </summary>
    private bool auraActive=true;

    /// <summary>
    /// Recomputed every 0.2 s as horizontalSpeedBase times difficulty. Update forces the x velocity
    /// to this value every frame.
    /// </summary>
    public float horizontalSpeed;
    public float horizontalSpeedBase;
    public float jumpForce;
    public float density;
    private float distToGround;
    public bool canJump;
    /// <summary>
    /// Fraction of vertical velocity removed on each physics step. A negative value such as -0.1
    /// makes a fall 10% faster per step.
    /// </summary>
    private float customDrag;
    private D3TripUIController uiController;
    private Animation anim;
    /// <summary>
    /// Copy of the rigidbody velocity, written after each FixedUpdate.
    /// </summary>
    public Vector3 hiz;
    UILabel metersText;
    /// <summary>
    /// One-way latch. Once it is true, Update, FixedUpdate and NiceUpdate stop, and every die path
    /// returns at once.
    /// </summary>
    public bool isDead;
    /// <summary>
    /// Grows as 1 + seconds/25. For example, after 50 s it is 3, so the horizontal speed is three
    /// times its base.
    /// </summary>
    private float difficulty=1;
    /// <summary>
    /// Selects layer 11 only, the layer that D3TripLandCreator gives to its platforms.
    /// </summary>
    private int layerMask;

    public int meters;
    private GameManager gm;
    /// <summary>
    /// Set by any trigger tagged coin. It blocks mission 18 for the rest of the run.
    /// </summary>
    private bool hasCollected;
    
    
    private GameObject aura;
    public PhysicMaterial bounceMat;
    private WhiteScreen whiteScreen;
    private GameObject dieSound;
    private GameObject falldownSound;
    private GameObject jumpSound;
    private D3TripPool pool;
    private bool eating;
    
    void Awake()
    {
        whiteScreen = GameObject.Find("WhiteScreen").GetComponent<WhiteScreen>();
        pool=GameObject.Find("Pool").GetComponent<D3TripPool>();
    }

    void Start()
    {
        // Looked up in Start, after every Awake has run, so a GameManager that D3TripPool.Awake
        // created is found here.
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();

        aura=transform.Find("aura").gameObject;
        if (!gm.CheckAura())
        {
            aura.SetActive(false);
            auraActive = false;
        }
        

        // With the magnet, the trig sphere grows to radius 4, so triggers are reached from farther
        // away.
        if (gm.CheckMagnet())
            transform.FindChild("trig").gameObject.GetComponent<SphereCollider>().radius=4;

    
        

        // Mass is derived from this density and the attached colliders' volume.
        rigidbody.SetDensity(density);
        anim = transform.FindChild("Goblin").GetComponent<Animation>();
        uiController = GameObject.Find("UI Controller").GetComponent<D3TripUIController>();
        anim["trip_run"].speed = 2f;
        // trip_land2 runs on layer 1, limited to Fukko_Spine1 and the bones below it, and plays
        // once, so it can blend over the run cycle on that part of the body.
        Transform mixTransform = GameObject.Find("Fukko_Spine1").transform;
        anim["trip_land2"].AddMixingTransform(mixTransform);
        anim["trip_land2"].layer = 1;
        anim["trip_land2"].wrapMode = WrapMode.Once;
        // Half the height of the main collider. isGrounded casts this far plus 0.2.
        distToGround = transform.FindChild("Physical Collider").collider.bounds.extents.y;
        canJump = true;
        layerMask = (1 << 11);
        metersText = GameObject.Find("saniye").GetComponent<UILabel>();
        // Starts in animated mode: limb colliders off, limb bodies kinematic, main collider on. It
        // must come after anim is assigned, because SetRagdoll writes anim.enabled.
        SetRagdoll(false, Vector3.zero);
        hasCollected = false;

        InvokeRepeating("NiceUpdate", 0, 0.2f);

        jumpSound = transform.Find("jumpSound").gameObject;
        falldownSound = transform.Find("falldownSound").gameObject;
        dieSound = transform.Find("dieSound").gameObject;

        // Google Analytics Code
        if (uiController.isTut)
        {
            gm.googleAnalytics.LogScreen("Trip Tutorial");
        }
        else
        {
            gm.googleAnalytics.LogScreen("Trip Day " + gm.GameDay);   
        }
    }

    /// <summary>
    /// Runs five times a second instead of every frame, because the mission checks and the speed
    /// update do not need frame rate.
    /// </summary>
    void NiceUpdate()
    {
        if (isDead)
            return;

        //mission controls

        int ind = gm.FindMissionIndex(2);
        // An index of -1 means mission 2 is not active. Otherwise the mission completes once
        // meters reaches that mission's number.
        if (ind != -1)
        {
            ActiveMission am = gm.GetActiveMission(ind);
            if (meters >= am.number)
            {
                    
                gm.CompleteMission(2);
            }
        }

            ind = gm.FindMissionIndex(18);
            // Mission 18 completes only while no mushroom has been collected in this run.
            if (ind != -1&&!hasCollected)
            {
                ActiveMission am = gm.GetActiveMission(ind);
                if (meters >= am.number)
                {
                    gm.CompleteMission(18);
                }
            }


        // For example, 25 s after load the difficulty is 2, so horizontalSpeed is twice
        // horizontalSpeedBase.
        difficulty = 1 + Time.timeSinceLevelLoad / 25f;
        horizontalSpeed = horizontalSpeedBase * difficulty;
    }

    void Update()
    {
        // The rigidbody is kinematic while ragdolled or during a death sequence, so normal
        // movement is skipped then.
        if (isDead || rigidbody.isKinematic)
            return;
        // Distance is x minus 1, scaled by 0.75 and truncated. For example, x = 41 gives 30
        // meters.
        meters = (int)( (transform.position.x-1) * 0.75f);
        metersText.text = meters + " M.";

        // On the ground, cross-fade to the run cycle. In the air, a still-playing run cycle is cut
        // to the jump at once, with the float animation queued after it.
        if (isGrounded())        //isGrounded ile animasyon controlu
        {
            anim.CrossFade("trip_run", 0.1f);
        }
        else
        {
            if (anim.IsPlaying("trip_run"))
                anim.PlayQueued("trip_jump",QueueMode.PlayNow);
            anim.CrossFadeQueued("trip_float", 0.3f);
        }

    

        canJump = (isGrounded() && ( !Input.GetMouseButtonDown(0) || !Input.GetButton("Jump") ) );
        
        // Holding jump while rising gives no drag and gravity 60. Holding it while falling gives
        // gravity 30 with 1% drag, a slow glide. Released, gravity is 120, and a fall speeds up by
        // 10% per step, otherwise the motion is damped by 5%.
        if (Input.GetMouseButton(0)|| Input.GetButton("Jump"))
        {
            if (rigidbody.velocity.y > 0.1f)
            {
                customDrag = 0f;
                customGravity = 60f;
            }
            else if (rigidbody.velocity.y < -0.1f)
            {
                customDrag = 0.01f;
                customGravity = 30f;
            }
        }
        else
        {
            if (rigidbody.velocity.y < -0.1f)
            {
                customDrag = -0.1f;
                customGravity = 120f;
            }
            else
            {
                customDrag = 0.05f;
                customGravity = 120f;
            }
        }


        //clamp horizontal speed
        Vector3 v = Vector3.right;
        // v becomes (1, vy/h, 0), so scaling by h gives (h, vy, 0). For example, h = 10 and vy =
        // -5 give (1, -0.5, 0) and then (10, -5, 0). x is pinned, y is kept and z is zeroed, and
        // horizontalSpeed must be nonzero.
        v.y = rigidbody.velocity.y / horizontalSpeed;

        rigidbody.velocity = v * horizontalSpeed;
    }

    /// <summary>
    /// Applies the drag and gravity that Update chose. Inside FixedUpdate, Time.deltaTime returns
    /// the fixed step, so gravity 120 with a 0.02 s step pushes 2.4 per step.
    /// </summary>
    void FixedUpdate()
    {
        if (isDead | rigidbody.isKinematic)
            return;

        Vector3 v = rigidbody.velocity;
        v.y *= 1 - customDrag;
        rigidbody.velocity = v;

        rigidbody.AddForce(-Vector3.up * customGravity * Time.deltaTime);

        hiz = rigidbody.velocity;

    }

    /// <summary>
    /// Sends the contact on by the other object's tag. Any tag not listed here is ignored.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        
        string tag =other.gameObject.tag;
        if (tag == "hell")
        {
            dieFromHell();
        }
        else if (tag == "tripAcne")
        {
            StartCoroutine(dieFromAcne(other.gameObject));
        }
        else if (tag == "tripKabak")
        {
            StartCoroutine(dieFromKabak(other.gameObject));
        }
        else if (tag == "coin")
        {
            StartCoroutine(coin(other.gameObject));
        }
        else if (tag == "tripBoss")
        {
            
            dieFromBoss(other.gameObject);
        }
    }

    /// <summary>
    /// Falling has no aura check, so it always kills.
    /// </summary>
    public void dieFromHell()
    {
        if (!isDead)
        {
            falldownSound.audio.Play();
            
            isDead = true;
            gm.googleAnalytics.LogEvent(new EventHitBuilder()
                                            .SetEventCategory("Trip Day "+ gm.GameDay)
                                            .SetEventAction("Die")
                                            .SetEventLabel("From Falling")
                                            .SetEventValue(meters)
             );
            Die();
        }
    }

    /// <summary>
    /// Final step of every death path. It starts the UI controller's level-end coroutine.
    /// </summary>
    public void Die()
    {
        isDead = true;
        StartCoroutine(uiController.ShowLevelEnd());
    }

    /// <summary>
    /// Sequence: turn the kabak to face the character for 0.2 s, flash white, fling the ragdoll
    /// away at impulse 40, count mission 15, wait 1.5 s, turn the kabak back, then Die.
    /// </summary>
    IEnumerator dieFromKabak(GameObject o)
    {
        if (!isDead)
        {
            // The hit only uses up the aura. The character lives and this coroutine ends.
            if (auraActive)
            {
                StartCoroutine(DisableAura());
                yield break;

            }
            else
            {
            // Google Analytics Code
                gm.googleAnalytics.LogEvent(new EventHitBuilder()
                                            .SetEventCategory("Trip Day " + gm.GameDay)
                                            .SetEventAction("Die")
                                            .SetEventLabel("From Kabak")
                                            .SetEventValue(meters)
             );

             //isDead is true
            isDead = true;
            
            //find the central-colliders direction reversed
            Vector3 dieDirection = transform.position - o.transform.position;

            //play sounds
            dieSound.audio.Play();

            //kink out the pumpkin so it looks ugly.
            UITweener firstAction = o.GetComponent<UITweener>();
            // The kabak's own tweener is paused so TweenRotation can turn it. It is enabled again
            // after the wait.
            firstAction.enabled = false;

            //so physics doesnt bother to add extra force
            rigidbody.isKinematic = true;

            // dieDirection points from the kabak to the character, so the kabak turns to face it.
            TweenRotation.Begin(o, 0.2f, Quaternion.LookRotation(dieDirection));
            yield return new WaitForSeconds(.2f);
            

            whiteScreen.EnableWhite(0.1f);
            yield return new WaitForSeconds(0.1f);
            whiteScreen.DisableWhite(0.2f);

            SetRagdoll(true, dieDirection.normalized  * 40);

            int ind = gm.FindMissionIndex(15);
            if (ind != -1)
            {
                ActiveMission am = gm.GetActiveMission(ind);
                // The mission completes when the value ChangeTemp returns for this step of 1
                // reaches the mission's number.
                int temp = gm.ChangeTemp(ind,1);
                if (temp >= am.number)
                {
                    gm.CompleteMission(15);
                }
            }

            yield return new WaitForSeconds(1.5f);
 
             TweenRotation.Begin(o, 0.5f, Quaternion.Euler(0,180,0));
             firstAction.enabled = true;
            

            Die();
            }
        }
    }

/// <summary>
/// The flag clears at once, so a second hit during the 0.5 s shrink kills. The aura object is
/// deactivated only after it has shrunk to zero.
/// </summary>
private IEnumerator DisableAura()
    {
        gm.AuraUsed();
        
        auraActive = false;
        TweenScale.Begin(aura, 0.5f, Vector3.zero);
        yield return new WaitForSeconds(0.5f);
        aura.SetActive(false);
    }

    /// <summary>
    /// Freezes the animation and physics, flashes for 0.3 s, then throws the ragdoll with a fixed
    /// impulse up and to the right. It counts mission 14, waits 1.5 s, then calls Die.
    /// </summary>
    IEnumerator dieFromAcne(GameObject gnome)
    {
        if (!isDead)
        {
            if (auraActive)
            {
                StartCoroutine(DisableAura());
                yield break;
            }
            else
            {
            // Google Analytics Code
                gm.googleAnalytics.LogEvent(new EventHitBuilder()
                                                .SetEventCategory("Trip Day " + gm.GameDay)
                                                .SetEventAction("Die")
                                                .SetEventLabel("From Acne")
                                                .SetEventValue(meters)
             );


            isDead = true;
            dieSound.audio.Play();

            anim.enabled = false;
            rigidbody.isKinematic = true;

            whiteScreen.EnableWhite(0.1f);
            yield return new WaitForSeconds(0.1f);
            whiteScreen.DisableWhite(0.2f);
            yield return new WaitForSeconds(0.2f);

            SetRagdoll(true, new Vector3(25, 50, 0));
            int ind = gm.FindMissionIndex(14);


            if (ind != -1)
            {
                ActiveMission am = gm.GetActiveMission(ind);
                int temp = gm.ChangeTemp(ind,1);
                if ( temp>= am.number)
                {
                    gm.CompleteMission(14);
                }
            }

            yield return new WaitForSeconds(1.5f);

            Die();
            }
        }
    }
    /// <summary>
    /// Runs synchronously with no delays. The ragdoll gets zero impulse, so the body simply
    /// collapses where it is.
    /// </summary>
    private void dieFromBoss(GameObject boss)
    {
        if (!isDead)
        {
            if (auraActive)
                  {
                    StartCoroutine(DisableAura());
                    return;
                }

            // Google Analytics Code
                gm.googleAnalytics.LogEvent(new EventHitBuilder()
                                            .SetEventCategory("Trip Day " + gm.GameDay)
                                            .SetEventAction("Die")
                                            .SetEventLabel("From Boss")
                                            .SetEventValue(meters)
             );

            SetRagdoll(true, Vector3.zero);
            dieSound.audio.Play();

            int ind = gm.FindMissionIndex(20);
            isDead = true;
            if (ind != -1)
            {
                ActiveMission am = gm.GetActiveMission(ind);
                int temp = gm.ChangeTemp(ind,1);
                if (temp>= am.number)
                {
                    gm.CompleteMission(20);
                }
            }
            Die();
        }
    }

    /// <summary>
    /// Only marks that something was collected. The touched object itself is left alone here.
    /// </summary>
    IEnumerator coin(GameObject coin)
    {
        hasCollected = true;
        yield return null;
    }

    /// <summary>
    /// Sets the vertical speed straight to jumpForce, replacing any current fall speed instead of
    /// adding to it.
    /// </summary>
    public void Jump()
    {
        Vector3 v= rigidbody.velocity;
        v.y = jumpForce;
        rigidbody.velocity = v;
        canJump = false;
        jumpSound.audio.Play();
    }

    /// <summary>
    /// Switches between the animated body, with one main collider, and physics limbs under
    /// Fukko_Hip_Control. Limbs get bounceMat and a frozen Z so they stay in the play plane. The
    /// impulse goes only to the root bone, and only when the ragdoll is turned on.
    /// </summary>
    public void SetRagdoll(bool active, Vector3 force)
    {
        anim.enabled = !active;


        gameObject.rigidbody.isKinematic = active;
        GameObject.Find("Physical Collider").collider.enabled = !active;



        Collider[] colliders = GameObject.Find("Fukko_Hip_Control").GetComponentsInChildren<Collider>();
        foreach (Collider c in colliders)
        {
            c.enabled = active;
            c.material = bounceMat;
        }

        Rigidbody[] rigidbodies = GameObject.Find("Fukko_Hip_Control").GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody r in rigidbodies)
        {
            r.isKinematic = !active;
            r.constraints = RigidbodyConstraints.FreezePositionZ;
        }

        if (active)
            transform.Find("Goblin/Fukko_Root_Control/Fukko_Up_Body_Control/Fukko_Hip_Control/Fukko_RootBone").rigidbody.AddForce(force, ForceMode.Impulse);
    }

    /// <summary>
    /// Two rays start 0.5 in front of and 0.5 behind the character and cast down distToGround + 0.2
    /// against layer 11. A hit from either one counts as grounded.
    /// </summary>
    public bool isGrounded()  // sag ve sol raycast ile iki raycast eğer tutuyorsa ziplayabilecek true degilse canJump false fonk
    {
        return Physics.Raycast(transform.position + Vector3.forward * 0.5f, -Vector3.up, distToGround + 0.2f, layerMask) || Physics.Raycast(transform.position + Vector3.back * 0.5f, -Vector3.up, distToGround + 0.2f, layerMask);
    }
}

/*
 * Runs the shop scene. It reads ownership and the active costume from PlayerPrefs, and balances
 * from the GameManager. Awake labels every item in four horizontally scrolling lists, and Start
 * fades the scene in and opens one list. Update turns taps, swipes, clicks and keys into list
 * switches, item scrolling, purchases, equips and scene changes. Shared fields such as activeList,
 * activelistIndex and activelistSize say which list and item is in focus. Every buy or equip reads
 * those fields, so SetActiveList must have run before any purchase can happen.
 */
using System;
using System.Collections;
using UnityEngine;

public class ShopControllerNew : MonoBehaviour
{
    /// <summary>
    /// Costume arrays run parallel to each other and to gm.costumeRequiredLevels, indexed by the N
    /// in a child named "item-N" minus one.
    /// </summary>
    public int[] costumeCosts;
    public int[] costumeGreenCosts;
    public string[] costumeNames;

    /// <summary>
    /// Tool prices and PlayerPrefs ownership keys. Indexes 4, 5 and 6 are the tools shown with a
    /// counter instead of an owned label.
    /// </summary>
    public int[] toolsCost;
    public string[] toolNames;

    /// <summary>
    /// Red mushroom rewards and ownership keys for the free-mushroom items, which are granted once
    /// the player comes back from an opened page.
    /// </summary>
    public int[] freeMushroomCosts;
    public string[] freeMushroomNames;

    /// <summary>
    /// Printed with a trailing " $" next to the matching getMushroomEarnings entry. Only the first
    /// five entries are read.
    /// </summary>
    public float[] getMushroomCosts;
    public string[] getMushroomNames;
      
    UILabel totalMushrooms;
    UILabel greenMushrooms;

    public UISprite toolsButton;
    public UISprite costumesButton;
    public UISprite buyMushroomsButton;
    public UISprite getMushroomsButton;
    UISprite activeButton;

    GameObject activeList;
    int activelistSize;
    /// <summary>
    /// One-based position of the focused item in activeList, kept between 1 and activelistSize by
    /// SwipeList.
    /// </summary>
    int activelistIndex = 1;
    GameObject[] activeWidgets;
    
    /// <summary>
    /// Off-screen offset used when hiding a list. Its negation is the point a new list slides in
    /// from.
    /// </summary>
    Vector3 hiddenPosition = new Vector3(0, -1000, 0);

    public GameObject toolsList;
    public int toolListSize;

    public GameObject costumesList;
    public int costumesListSize;

    public GameObject freeMushroomList;
    public int freeMushroomListSize;

    public GameObject getMushroomList;
    public int getMushroomListSize;
    public int[] getMushroomEarnings;

    bool swipeStarted;
    float startX;
    /// <summary>
    /// Horizontal distance between neighbouring items. Awake sets it to 600, so item 3 sits at x =
    /// -1200 when focused.
    /// </summary>
    float itemSwipeX;

    GameManager gm;
    Camera cam;
    GameObject loading;
    WhiteScreen whiteScreen;

    bool useMouse;
    /// <summary>
    /// Set while SetActiveList is animating, so that overlapping list changes are dropped.
    /// </summary>
    bool listchanging;

    GameObject buySound;
    GameObject equipSound;
    GameObject notEnoughSound;
    GameObject buttonSound;

    /// <summary>
    /// Holds the time an external page was opened, then gets overwritten with the seconds elapsed
    /// once the app resumes.
    /// </summary>
    float actionTime;
    /// <summary>
    /// True from opening a free-mushroom page until the resume check in OnApplicationPause handles
    /// it.
    /// </summary>
    bool onAction;

    GameObject popup;

    /// <summary>
    /// The pop-up slides between these two local positions. It is shown when green mushrooms run
    /// short.
    /// </summary>
    Vector3 popupHidden = new Vector3(0f, 550f, -5f);
    Vector3 popupVisible = new Vector3(0f, 50f, -5f);
	
    void Awake()
    {	
        // Creates a GameManager if the scene has none, so the Find and GetComponent on the next
        // line return a manager.
        if (GameObject.Find("GameManager") == null)
        {
            GameObject go = new GameObject();
            go.AddComponent<GameManager>();
            go.name = "GameManager";
        }
		
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        cam = GameObject.Find("Camera").camera;

        whiteScreen = GameObject.Find("WhiteScreen").GetComponent<WhiteScreen>();

        // With sound turned off in the GameManager, audio is paused and muted for the whole scene.
        if (!gm.GetSound()) {
            AudioListener.pause = true;
            AudioListener.volume = 0;
        }

        loading = GameObject.Find("Loading");
        // The loading texture stays hidden until LoadLevel switches it on.
        loading.guiTexture.enabled = false;
		
        totalMushrooms = GameObject.Find("totalMushrooms").GetComponent<UILabel>();
        totalMushrooms.text = gm.TotalMushrooms.ToString();
		
		greenMushrooms = GameObject.Find("greenMushrooms").GetComponent<UILabel>();
        greenMushrooms.text = gm.GreenMushrooms.ToString();

        popup = GameObject.Find("PopUp");

        // The seven costume items are labelled in one of three states from CheckWithIndex: 0 not
        // owned, 1 owned, 2 currently worn.
        itemSwipeX = 600;

        for (int i = 0; i < 7; i++)
        {
            Transform costume = costumesList.transform.FindChild("item-" + (i+1));
            switch (CheckWithIndex(0, i))
            {
                case 0:
                    int requiredLvl = gm.costumeRequiredLevels[i];
                    // Integer division turns gm.Level into a player level, e.g. Level 7 gives 7 /
                    // 3 + 1 = 3. A costume whose required level is above this keeps its lock icon
                    // and shows the required level instead of a price.
                    int playerLvl = (gm.Level / 3) + 1;
					if (requiredLvl <= playerLvl) {
                    	costume.FindChild("buttons/lock-icon").gameObject.SetActive(false);
						costume.FindChild("buttons/cost").GetComponent<UILabel>().text = costumeCosts[i].ToString();
					} else {
						costume.FindChild("buttons/cost").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.level, " " + requiredLvl.ToString());
					}
					// A green cost of zero or less hides the whole green purchase path for that
					// costume.
					if (costumeGreenCosts[i] > 0)
					{
						costume.FindChild("buttons/green-cost").GetComponent<UILabel>().text = costumeGreenCosts[i].ToString();
					} else {
                        costume.FindChild("buttons/green-cost").gameObject.SetActive(false);
                        costume.FindChild("buttons/buy-green").gameObject.SetActive(false);
                        costume.FindChild("buttons/green-mushroom-icon").gameObject.SetActive(false);
					}
                    costume.FindChild("buttons/equip-label").gameObject.SetActive(false);
                    costume.FindChild("buttons/equip-button").gameObject.SetActive(false);
                    break;
                case 1:
                    costume.FindChild("buttons/equip-label").gameObject.SetActive(true);
                    costume.FindChild("buttons/equip-button").gameObject.SetActive(true);
                    costume.FindChild("buttons/equip-label").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.equipButton);
                    costume.FindChild("buttons/cost").gameObject.SetActive(false);
                    costume.FindChild("buttons/buy-normal").gameObject.SetActive(false);
                    costume.FindChild("buttons/buy-green").gameObject.SetActive(false);
                    costume.FindChild("buttons/red-mushroom-icon").gameObject.SetActive(false);
                    costume.FindChild("buttons/green-mushroom-icon").gameObject.SetActive(false);
                    costume.FindChild("buttons/lock-icon").gameObject.SetActive(false);
                    costume.FindChild("buttons/green-cost").gameObject.SetActive(false);
                    break;
                case 2:
                    costume.FindChild("buttons/equip-label").gameObject.SetActive(true);
                    costume.FindChild("buttons/equip-button").gameObject.SetActive(true);
                    costume.FindChild("buttons/equip-label").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.unequipButton);
                    costume.FindChild("buttons/cost").gameObject.SetActive(false);
                    costume.FindChild("buttons/buy-normal").gameObject.SetActive(false);
                    costume.FindChild("buttons/buy-green").gameObject.SetActive(false);
                    costume.FindChild("buttons/red-mushroom-icon").gameObject.SetActive(false);
                    costume.FindChild("buttons/green-mushroom-icon").gameObject.SetActive(false);
                    costume.FindChild("buttons/lock-icon").gameObject.SetActive(false);
                    costume.FindChild("buttons/green-cost").gameObject.SetActive(false);
                    break;
            }
        }

        // The tool index comes from the child's name, e.g. "item-5" gives index 4, so child order
        // in the hierarchy does not matter.
        foreach (Transform tool in toolsList.transform)
        {
            int index = int.Parse(tool.gameObject.name.Split('-')[1]) - 1;
            switch (CheckWithIndex(1, index))
            {
                case 0:
                    tool.FindChild("cost").GetComponent<UILabel>().text = toolsCost[index].ToString();
                    break;
                case 1:
                    // Owned tools at indexes 4 to 6 show "N OF 3" from their GameManager counters.
                    // Other owned tools show the localized owned label. Either way the buy icon is
                    // hidden and the text is centred.
                    if (index == 4)
                    {
                        tool.FindChild("cost").GetComponent<UILabel>().text = gm.MagnetCounter + " OF 3";
                        tool.FindChild("buy-icon").gameObject.SetActive(false);
                        ToCenter(tool.FindChild("cost"));
                    } else if (index == 5) {
                        tool.FindChild("cost").GetComponent<UILabel>().text = gm.HolyPlatformCounter + " OF 3";
                        tool.FindChild("buy-icon").gameObject.SetActive(false);
                        ToCenter(tool.FindChild("cost"));
                    } else if (index == 6) {
                        tool.FindChild("cost").GetComponent<UILabel>().text = gm.HolyTripCounter + " OF 3";
                        tool.FindChild("buy-icon").gameObject.SetActive(false);
                        ToCenter(tool.FindChild("cost"));
                    } else {
                        tool.FindChild("cost").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.owned);
                        tool.FindChild("buy-icon").gameObject.SetActive(false);
                        ToCenter(tool.FindChild("cost"));
                    }

                    break;
            }
        }

        foreach (Transform freeMush in freeMushroomList.transform)
        {
            int index = int.Parse(freeMush.gameObject.name.Split('-')[1]) - 1;
            switch (CheckWithIndex(2, index))
            {
                case 0:
                    freeMush.FindChild("cost").GetComponent<UILabel>().text = "+" + freeMushroomCosts[index].ToString();
                    break;
                case 1:
                    freeMush.FindChild("cost").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.owned);
                    freeMush.FindChild("buy-icon").gameObject.SetActive(false);
                    ToCenter(freeMush.FindChild("cost"));
                    break;
            }
        }

        // Fills the labels of packs pack1 through pack5 from entries 0 to 4 of the earnings and
        // cost arrays.
        for (int i = 1; i < 6; i++)
        {
            GameObject.Find("pack" + i + "-Desc").GetComponent<UILabel>().text = getMushroomEarnings[i - 1].ToString();
            GameObject.Find("pack" + i + "-cost").GetComponent<UILabel>().text = getMushroomCosts[i - 1].ToString() + " $";
        }

        // The camera stays off until Start enables it, and Update ignores input while it is off.
        cam.enabled = false;

        buySound = transform.Find("buySound").gameObject;
        equipSound = transform.Find("equipSound").gameObject;
        notEnoughSound = transform.Find("notEnoughSound").gameObject;
        buttonSound = transform.Find("buttonSound").gameObject;

        // When rate_status is 0, the third free-mushroom item is hidden and the list size drops to
        // 2, so swiping cannot reach it.
        if (WebSettings.rate_status == 0)
        {
            freeMushroomListSize = 2;
            freeMushroomList.transform.FindChild("item-3").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fades out the white overlay and enables the camera after half a second. After another half
    /// second it opens either the costumes list (when gm.BuyCostume is set, clearing the flag) or
    /// the tools list. Only the tools path logs the screen view.
    /// </summary>
    IEnumerator Start()
    {
        whiteScreen.DisableWhite(0.5f);
        yield return new WaitForSeconds(0.5f);
        cam.enabled = true;
        yield return new WaitForSeconds(0.5f);

        if (gm.BuyCostume)
        {
            StartCoroutine(SetActiveList(0));
            gm.BuyCostume = false;
            yield break;
        }

        StartCoroutine(SetActiveList(1));
        gm.googleAnalytics.LogScreen("Shop");
    }

    /// <summary>
    /// A call made while listchanging is true does nothing, so a second tap during the animation is
    /// lost rather than queued.
    /// </summary>
    IEnumerator SetActiveList(int list)
    {
        if (listchanging == false)
        {
            listchanging = true;

            // Before switching lists, the tab sprite of the previous list is reset.
            if (activeButton != null)
            {
                activeButton.spriteName = "bg";
            }

            if (activeList != null)
            {
                // The outgoing list drops to y = -1000 but keeps its current x, so it slides
                // straight down from wherever it was scrolled.
                Vector3 tmphiddenPosition = hiddenPosition;
                tmphiddenPosition.x = activeList.transform.localPosition.x;
                TweenPosition.Begin(activeList, 0.3f, tmphiddenPosition).method = UITweener.Method.EaseInOut;
                yield return new WaitForSeconds(0.3f);
            }

            buttonSound.audio.Play();

            // Any list number other than 0 to 3 leaves the previous list selected. It is still
            // re-focused on item 1 and slid back in.
            switch (list)
            {
                case 0:
                    activeButton = costumesButton;
                    activeList = costumesList;
                    activelistSize = costumesListSize;
                    activelistIndex = 1;
                    break;
                case 1:
                    activeButton = toolsButton;
                    activeList = toolsList;
                    activelistSize = toolListSize;
                    activelistIndex = 1;
                    break;
                case 2:
                    activeButton = getMushroomsButton;
                    activeList = freeMushroomList;
                    activelistSize = freeMushroomListSize;
                    activelistIndex = 1;
                    break;
                case 3:
                    activeButton = buyMushroomsButton;
                    activeList = getMushroomList;
                    activelistSize = getMushroomListSize;
                    activelistIndex = 1;
                    break;
            }

            // Focus resets to the first item, because activelistIndex was set back to 1 above.
            SetActiveItem(0);

            // The new list starts at (0, 1000, 0) and tweens to the origin, which is also the x of
            // item 1.
            activeList.transform.localPosition = hiddenPosition * -1;

            TweenPosition.Begin(activeList, 0.3f, Vector3.zero).method = UITweener.Method.EaseInOut;
            yield return new WaitForSeconds(0.3f);

            activeButton.spriteName = "active";
            listchanging = false;
        }
    }

    /// <summary>
    /// Gives the item whose "item-N" name matches index + 1 full opacity and every other item an
    /// alpha of 0.2. Only the focused item's "buy" collider stays enabled, so a raycast can hit
    /// that button only on the centred item. Every direct child of an item is expected to carry a
    /// UIWidget.
    /// </summary>
    void SetActiveItem(int index)
    {
        Color opaque = new Color(1f, 1f, 1f, 1f);
        Color translucent = new Color(1f, 1f, 1f, 0.2f);
        Color targetCol;
        foreach (Transform item in activeList.transform)
        {
            int itemIndex = int.Parse(item.gameObject.name.Split('-')[1]) - 1;
            if (itemIndex == index)
            {
                targetCol = opaque;
            } else
            {
                targetCol = translucent;
            }
            foreach (Transform part in item)
            {
                part.GetComponent<UIWidget>().color = targetCol;
                if (itemIndex == index && (part.name == "buy"))
                {
                    part.collider.enabled = true;
                } else if (itemIndex != index && (part.name == "buy"))
                {
                    part.collider.enabled = false;
                }
            }
            
            // Costume items keep their buttons in a nested "buttons" object. Those buttons are
            // tinted and their colliders toggled separately, so that only the focused costume's
            // buy and equip buttons take hits.
            if (activeList == costumesList) {
                foreach (Transform part in item.FindChild("buttons"))
                {
                    part.GetComponent<UIWidget>().color = targetCol;
                    if (part.collider) {
                        part.collider.enabled = (itemIndex == index);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Silently returns while IAP is not ready. The index selects both the product id and the green
    /// mushroom reward, e.g. a tap on "pack2" gives index 1.
    /// </summary>
    void InAppPurchase(int index)
    {
        if (!gm.IAPReady)
        {
            return;
        }

        string productID = gm.IAPids[index];

        IAP.purchaseConsumableProduct(productID, delegate(bool didSucceed, string param) {
            if (didSucceed)
            {
                // The reward and label update happen only in the success callback, so a failed or
                // cancelled purchase changes nothing.
                gm.GreenMushrooms += getMushroomEarnings[index];
                buySound.audio.Play();
				greenMushrooms.text = gm.GreenMushrooms.ToString();

                // Buying any pack other than the first also sets gm.AdsRemoved to 1.
                if (index > 0)
                {
                    gm.AdsRemoved = 1;
                }

                gm.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Purchase").SetEventAction(productID).SetEventLabel("Success"));
            }
        });
    }

    void Update()
    {
        // Input is ignored while the camera is off, during the fade-in and after LoadLevel starts.
        if (!cam.enabled)
        {
            return;
        }

        if (activeList == null)
        {
            return;
        }

        // The mouse branch handles clicks and arrow keys. The else branch handles touch swipes,
        // drags and taps. Both map hit object names to the same actions.
        if (useMouse)
        {
            if (Input.GetMouseButtonUp(0))
            {
                Ray ray = cam.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // A click that hits any collider returns at the end of this block, so arrow keys
                // and Escape are not checked in that frame.
                if (Physics.Raycast(ray, out hit))
                {
                    string hitname = hit.transform.name;
                    if (hitname == "costumes-button")
                    {
                        StartCoroutine(SetActiveList(0));
                    } else if (hitname == "tools-button")
                    {
                        StartCoroutine(SetActiveList(1));
                    } else if (hitname == "free-mushrooms-button")
                    {
                        StartCoroutine(SetActiveList(2));
                    } else if (hitname == "buy-mushrooms-button")
                    {
                        StartCoroutine(SetActiveList(3));
                    } else if (hitname == "back-button")
                    {
                        // GameDay 1 returns to scene 1. Any other day returns to scene 2.
                        if (gm.GameDay == 1)
                        {
                            StartCoroutine(LoadLevel(1));
                        } else {
                            StartCoroutine(LoadLevel(2));
                        }
                    } else if (hitname == "buy")
                    {
                        BuyAction();
                    } else if (hitname.StartsWith("pack"))
                    {
                        Debug.Log(hitname[4]);
                        // Reads the single character after "pack" as the pack number, so only
                        // packs 1 to 9 can be addressed. "pack3" buys index 2.
                        int index = int.Parse(hitname[4].ToString());
                        InAppPurchase(index - 1);
                    } else if (hitname == "back-popup-button")
                    {
                        HidePopUp();
                    } else if (hitname == "buy-more-green-button")
                    {
                        HidePopUp();
                        StartCoroutine(SetActiveList(3));
                    } else if (hitname == "buy-green")
                    {
                        BuyGreen();
                    } else if (hitname == "buy-normal")
                    {
                        BuyNormal();
                    } else if (hitname == "equip-button")
                    {
                        Equip();
                    }
                    return;
                }
            }

            if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                StartCoroutine(SwipeList(true));
            } else if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                StartCoroutine(SwipeList(false));
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (gm.GameDay == 1)
                {
                    StartCoroutine(LoadLevel(1));
                } else {
                    StartCoroutine(LoadLevel(2));
                }
            }
        } else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (gm.GameDay == 1)
                {
                    StartCoroutine(LoadLevel(1));
                } else {
                    StartCoroutine(LoadLevel(2));
                }
            }

            if (Input.touchCount == 0)
            {
                return;
            }

            // Only the first touch is tracked, and a swipe is measured from where that touch
            // began.
            Touch touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began)
            {
                swipeStarted = true;
                startX = touch.position.x;
                return;
            }

            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                swipeStarted = false;
                // Movement beyond 15 pixels counts as a swipe. A finger moving right (positive
                // difference) brings the previous item into view, and a finger moving left brings
                // the next one. Anything smaller is treated as a tap and raycast.
                float diffX = touch.position.x - startX;
                if (diffX > 15f)
                {
                    StartCoroutine(SwipeList(false));
                } else if (diffX < -15f)
                {
                    StartCoroutine(SwipeList(true));
                } else
                {
                    Ray ray = cam.ScreenPointToRay(touch.position);

                    RaycastHit hit;
            
                    if (Physics.Raycast(ray, out hit))
                    {
                        string hitname = hit.transform.name;
                        if (hitname == "costumes-button")
                        {
                            StartCoroutine(SetActiveList(0));
                        } else if (hitname == "tools-button")
                        {
                            StartCoroutine(SetActiveList(1));
                        } else if (hitname == "free-mushrooms-button")
                        {
                            StartCoroutine(SetActiveList(2));
                        } else if (hitname == "buy-mushrooms-button")
                        {
                            StartCoroutine(SetActiveList(3));
                        } else if (hitname == "back-button")
                        {
                            if (gm.GameDay == 1)
                            {
                                StartCoroutine(LoadLevel(1));
                            } else {
                                StartCoroutine(LoadLevel(2));
                            }
                        } else if (hitname == "buy")
                        {
                            BuyAction();
                        } else if (hitname.StartsWith("pack"))
                        {
                            Debug.Log(hitname[4]);
                            int index = int.Parse(hitname[4].ToString());
                            InAppPurchase(index - 1);
                        } else if (hitname == "back-popup-button")
                        {
                            HidePopUp();
                        } else if (hitname == "buy-more-green-button")
                        {
                            HidePopUp();
                            StartCoroutine(SetActiveList(3));
                        } else if (hitname == "buy-green")
                        {
                            BuyGreen();
                        } else if (hitname == "buy-normal")
                        {
                            BuyNormal();
                        } else if (hitname == "equip-button")
                        {
                            Equip();
                        }
                    }
                }
                return;
            }

            // While the finger moves, the list follows at twice the finger's speed. The SwipeList
            // tween started on release snaps it back onto an item position.
            if (touch.phase == TouchPhase.Moved)
            {
                if (swipeStarted)
                {
                    Vector3 curPos = activeList.transform.localPosition;
                    curPos.x += touch.deltaPosition.x * 2;
                    activeList.transform.localPosition = curPos;
                }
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

    /// <summary>
    /// Buys the focused costume with green mushrooms. Unlike BuyNormal, this path does not check
    /// the required level. When the balance is short, it shows the pop-up that leads to the
    /// buy-mushrooms list.
    /// </summary>
    void BuyGreen()
    {
        int index = activelistIndex - 1;

        if (gm.GreenMushrooms < costumeGreenCosts[index])
        {
			ShowPopUp();
			return;
        } else {
			gm.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Purchase").SetEventAction("Costume " + index).SetEventLabel("With Green Mushroom"));
            gm.GreenMushrooms -= costumeGreenCosts[index];
            // Marking the costume owned and making it active at once means CheckWithIndex reports
            // it as state 2 when ArrangeCostumeLabels relabels it.
            PlayerPrefs.SetInt(costumeNames[index] + "-owned", 1);
            PlayerPrefs.SetString("active-costume", costumeNames[index]);
            ArrangeCostumeLabels();
            buySound.audio.Play();
            totalMushrooms.text = gm.TotalMushrooms.ToString();
            greenMushrooms.text = gm.GreenMushrooms.ToString();
        }
    }

    /// <summary>
    /// Buys the focused costume with red mushrooms. While the costume is level-locked, the tap is
    /// handed to BuyGreen. With required level 3 and gm.Level 4, the player level is 2, so green
    /// mushrooms are used.
    /// </summary>
    void BuyNormal()
    {
        int index = activelistIndex - 1;
        
        int requiredLvl = gm.costumeRequiredLevels[index];
        int playerLvl = (gm.Level / 3) + 1;
        
        if (requiredLvl > playerLvl) {
            BuyGreen();
            return;
        }

        if (gm.TotalMushrooms < costumeCosts[index])
        {
            notEnoughSound.audio.Play();
            return;
        } else {
			gm.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Purchase").SetEventAction("Costume " + index).SetEventLabel("With Red Mushroom"));
            gm.TotalMushrooms -= costumeCosts[index];
            PlayerPrefs.SetInt(costumeNames[index] + "-owned", 1);
            PlayerPrefs.SetString("active-costume", costumeNames[index]);
            ArrangeCostumeLabels();
            buySound.audio.Play();
            totalMushrooms.text = gm.TotalMushrooms.ToString();
            greenMushrooms.text = gm.GreenMushrooms.ToString();
        }
    }

    /// <summary>
    /// Equipping and unequipping go through the same state switch as buying.
    /// </summary>
    void Equip()
    {
        BuyAction();
    }

    /// <summary>
    /// Acts on the focused item of whichever list is active. Unowned items are bought if the red
    /// balance allows it. Owned costumes are equipped, and the worn costume is swapped for
    /// "original". Owned tools and free items are left alone. The red balance label is refreshed at
    /// the end unless an early return skipped it.
    /// </summary>
    void BuyAction()
    {
        if (activeList == costumesList)
        {
            int index = activelistIndex - 1;

            // A costume bought here through "buy" costs only red mushrooms and is not
            // level-checked, unlike BuyNormal.
            switch (CheckWithIndex(0, index))
            {
                case 0:
                    if (CheckMushrooms(costumeCosts[index]))
                    {
                        gm.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Purchase").SetEventAction("Costume " + index).SetEventLabel("With Red Mushroom"));
                        gm.TotalMushrooms -= costumeCosts[index];
                        PlayerPrefs.SetInt(costumeNames[index] + "-owned", 1);
                        PlayerPrefs.SetString("active-costume", costumeNames[index]);
                        ArrangeCostumeLabels();
                        buySound.audio.Play();
                    } else
                    {
                        notEnoughSound.audio.Play();
                    }
                    break;
                case 1:
                    PlayerPrefs.SetString("active-costume", costumeNames[index]);
                    ArrangeCostumeLabels();
                    equipSound.audio.Play();
                    break;
                case 2:
                    PlayerPrefs.SetString("active-costume", "original");
                    ArrangeCostumeLabels();
                    equipSound.audio.Play();
                    break;
            }
        } else if (activeList == toolsList)
        {
            int index = activelistIndex - 1;
            switch (CheckWithIndex(1, index))
            {
                case 0:
                    if (CheckMushrooms(toolsCost[index]))
                    {
                        gm.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Purchase").SetEventAction("Tool " + index).SetEventLabel("With Red Mushroom"));
                        gm.TotalMushrooms -= toolsCost[index];
                        PlayerPrefs.SetInt(toolNames[index] + "-owned", 1);
                        Transform toolSelected = toolsList.transform.FindChild("item-" + activelistIndex);
                        // Buying tool 4, 5 or 6 fills its GameManager counter to 3. The item then
                        // shows "3 OF 3" instead of the owned label.
                        if (index == 4)
                        {
                            gm.MagnetCounter = 3;
                            toolSelected.FindChild("buy-icon").gameObject.SetActive(false);
                            toolSelected.FindChild("cost").GetComponent<UILabel>().text = gm.MagnetCounter + " OF 3";
                            ToCenter(toolSelected.FindChild("cost"));
                        } else if (index == 5)
                        {
                            gm.HolyPlatformCounter = 3;
                            toolSelected.FindChild("buy-icon").gameObject.SetActive(false);
                            toolSelected.FindChild("cost").GetComponent<UILabel>().text = gm.HolyPlatformCounter + " OF 3";
                            ToCenter(toolSelected.FindChild("cost"));
                        } else if (index == 6)
                        {
                            gm.HolyTripCounter = 3;
                            toolSelected.FindChild("buy-icon").gameObject.SetActive(false);
                            toolSelected.FindChild("cost").GetComponent<UILabel>().text = gm.HolyTripCounter + " OF 3";
                            ToCenter(toolSelected.FindChild("cost"));
                        } else {
                            toolSelected.FindChild("buy-icon").gameObject.SetActive(false);
                            toolSelected.FindChild("cost").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.owned);
                            ToCenter(toolSelected.FindChild("cost"));
                        }

                        buySound.audio.Play();
                    } else
                    {
                        notEnoughSound.audio.Play();
                    }
                    break;
                case 1:
                    return;
            }
        } else if (activeList == freeMushroomList)
        {
            int index = activelistIndex - 1;
            switch (CheckWithIndex(2, index))
            {
                case 0:
                    // Free mushrooms are not granted here. The open time is recorded, and
                    // OnApplicationPause decides on the reward once the app resumes.
                    onAction = true;
                    actionTime = Time.realtimeSinceStartup;

                    if (index == 2)
                    {
                        string url = "market://details?id=net.solnozo.mushboom";

                        Application.OpenURL(url);
                    } else if (index == 0)
                    {
                        Application.OpenURL("http://www.facebook.com/mushboomgame");
                    } else if (index == 1)
                    {
                        Application.OpenURL("http://twitter.com/home?status=I'm%20trippin'%20with%20MUSHBOOM%20right%20now!%20Check%20it%20out!%0Ahttp://play.google.com/store/apps/details?id=net.solnozo.mushboom");
                    }
                    break;
                case 1:
                    return;
            }
        }

        totalMushrooms.text = gm.TotalMushrooms.ToString();
    }

    /// <summary>
    /// When the app resumes after a free-mushroom page was opened, it measures how long the player
    /// was away. The reward is granted only if the free list is still active and the focused item
    /// is still unowned. If either check fails, onAction stays set.
    /// </summary>
    public void OnApplicationPause(bool paused)
    {
        if (!paused && onAction)
        {
            actionTime = Time.realtimeSinceStartup - actionTime;
            if (activeList == freeMushroomList)
            {
                int index = activelistIndex - 1;
                switch (CheckWithIndex(2, index))
                {
                    case 0:
                        onAction = false;
                        // The player must stay away more than 7 seconds. For example, opening at
                        // 100.0 and resuming at 109.5 gives 9.5, and the reward is paid and the
                        // item marked owned.
                        if (actionTime > 7)
                        {
                            gm.TotalMushrooms += freeMushroomCosts[index];
                            PlayerPrefs.SetInt(freeMushroomNames[index] + "-owned", 1);
                            Transform freeMushSelected = freeMushroomList.transform.FindChild("item-" + activelistIndex);
                            freeMushSelected.FindChild("buy-icon").gameObject.SetActive(false);
                            freeMushSelected.FindChild("cost").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.owned);
                            ToCenter(freeMushSelected.FindChild("cost"));
                            buySound.audio.Play();
                            totalMushrooms.text = gm.TotalMushrooms.ToString();
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Relabels all seven costumes from their current state, with the same rules as Awake. It runs
    /// after every costume purchase or equip so that the worn and owned markers move with the
    /// change. It only deactivates elements and never reactivates them.
    /// </summary>
    void ArrangeCostumeLabels()
    {
        for (int i = 0; i < 7; i++)
        {
            Transform costume = costumesList.transform.FindChild("item-" + (i+1));
            switch (CheckWithIndex(0, i))
            {
                case 0:
                    int requiredLvl = gm.costumeRequiredLevels[i];
                    int playerLvl = (gm.Level / 3) + 1;
                    if (requiredLvl <= playerLvl) {
                        costume.FindChild("buttons/lock-icon").gameObject.SetActive(false);
                        costume.FindChild("buttons/cost").GetComponent<UILabel>().text = costumeCosts[i].ToString();
                    } else {
                        costume.FindChild("buttons/cost").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.level, " " + requiredLvl.ToString());
                    }
                    if (costumeGreenCosts[i] > 0)
                    {
                        costume.FindChild("buttons/green-cost").GetComponent<UILabel>().text = costumeGreenCosts[i].ToString();
                    } else {
                        costume.FindChild("buttons/green-cost").gameObject.SetActive(false);
                        costume.FindChild("buttons/buy-green").gameObject.SetActive(false);
                        costume.FindChild("buttons/green-mushroom-icon").gameObject.SetActive(false);
                    }
                    costume.FindChild("buttons/equip-label").gameObject.SetActive(false);
                    costume.FindChild("buttons/equip-button").gameObject.SetActive(false);
                    break;
                case 1:
                    costume.FindChild("buttons/equip-label").gameObject.SetActive(true);
                    costume.FindChild("buttons/equip-button").gameObject.SetActive(true);
                    costume.FindChild("buttons/equip-label").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.equipButton);
                    costume.FindChild("buttons/cost").gameObject.SetActive(false);
                    costume.FindChild("buttons/buy-normal").gameObject.SetActive(false);
                    costume.FindChild("buttons/buy-green").gameObject.SetActive(false);
                    costume.FindChild("buttons/red-mushroom-icon").gameObject.SetActive(false);
                    costume.FindChild("buttons/green-mushroom-icon").gameObject.SetActive(false);
                    costume.FindChild("buttons/lock-icon").gameObject.SetActive(false);
                    costume.FindChild("buttons/green-cost").gameObject.SetActive(false);
                    break;
                case 2:
                    costume.FindChild("buttons/equip-label").gameObject.SetActive(true);
                    costume.FindChild("buttons/equip-button").gameObject.SetActive(true);
                    costume.FindChild("buttons/equip-label").GetComponent<UILabel>().SetLocalText((int)GameManager.Labels.unequipButton);
                    costume.FindChild("buttons/cost").gameObject.SetActive(false);
                    costume.FindChild("buttons/buy-normal").gameObject.SetActive(false);
                    costume.FindChild("buttons/buy-green").gameObject.SetActive(false);
                    costume.FindChild("buttons/red-mushroom-icon").gameObject.SetActive(false);
                    costume.FindChild("buttons/green-mushroom-icon").gameObject.SetActive(false);
                    costume.FindChild("buttons/lock-icon").gameObject.SetActive(false);
                    costume.FindChild("buttons/green-cost").gameObject.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Moves focus one item right or left, clamped to 1 through activelistSize. It then tweens the
    /// list so the focused item sits at the centre, at x = -600 * (index - 1). At either end the
    /// index stays put, and the tween snaps the list back from a drag. Opacity and colliders are
    /// updated only after the 0.3 second tween.
    /// </summary>
    IEnumerator SwipeList(bool goToRight)
    {
        if (activeList == null)
        {
            yield break;
        }

        if (goToRight)
        {
            if (activelistSize != activelistIndex)
            {
                activelistIndex++;
            }

            Vector3 nextPosition = activeList.transform.localPosition;
            nextPosition.x = (-1 * itemSwipeX * (activelistIndex - 1));
            TweenPosition.Begin(activeList, 0.3f, nextPosition).method = UITweener.Method.EaseInOut;
        } else
        {
            if (activelistIndex != 1)
            {
                activelistIndex--;
            }
            
            Vector3 nextPosition = activeList.transform.localPosition;
            nextPosition.x = (-1 * itemSwipeX * (activelistIndex - 1));
            TweenPosition.Begin(activeList, 0.3f, nextPosition).method = UITweener.Method.EaseInOut;
        }

        yield return new WaitForSeconds(0.3f);
        
        SetActiveItem(activelistIndex - 1);
    }

    /// <summary>
    /// Succeeds when the red balance covers the cost exactly or more. A cost of 10 with 10
    /// mushrooms passes.
    /// </summary>
    bool CheckMushrooms(int cost)
    {
        if (cost > gm.TotalMushrooms)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// An item counts as owned only when its "-owned" PlayerPrefs key holds 1. A missing key reads
    /// as 0, which means not owned.
    /// </summary>
    bool Check(string str)
    {
        return (PlayerPrefs.GetInt(str + "-owned") == 1);
    }

    /// <summary>
    /// Sets only the local x to zero and keeps y and z, so a label moves over to fill the space
    /// left by a hidden buy icon.
    /// </summary>
    void ToCenter(Transform go)
    {
        Vector3 pos = go.localPosition;
        go.localPosition = new Vector3(0, pos.y, pos.z);
    }

    /// <summary>
    /// Returns 0 when not owned and 1 when owned. For costumes, 2 means currently worn. A worn
    /// costume reports 2 before ownership is checked. List 3 always returns 0, and any other list
    /// returns -1, which no caller's switch handles.
    /// </summary>
    int CheckWithIndex(int list, int index)
    {
        switch (list)
        {
            case 0:
                string currentActiveCostume = PlayerPrefs.GetString("active-costume");

                if (currentActiveCostume == costumeNames[index])
                {
                    return 2;
                } else if (Check(costumeNames[index]))
                {
                    return 1;
                } else
                {
                    return 0;
                }
            case 1:
                if (Check(toolNames[index]))
                {
                    return 1;
                } else
                {
                    return 0;
                }
            case 2:
                if (Check(freeMushroomNames[index]))
                {
                    return 1;
                } else
                {
                    return 0;
                }
            case 3:
                return 0;
        }
        return -1;
    }

    /// <summary>
    /// Resets time scale and disables the camera, which also stops Update from handling input. It
    /// fades to white and shows the loading texture, then loads the scene in the background with
    /// activation held back until the end of the method.
    /// </summary>
    IEnumerator LoadLevel(int lvl)
    {
        Time.timeScale = 1;
        cam.enabled = false;
        whiteScreen.EnableWhite(0.1f);
        yield return new WaitForSeconds(0.1f);
        loading.guiTexture.enabled = true;
        AsyncOperation async = Application.LoadLevelAsync(lvl);     
        async.allowSceneActivation = false;
        while (async.isDone)
        {
            yield return new WaitForEndOfFrame();
        }
        async.allowSceneActivation = true;
    }
}

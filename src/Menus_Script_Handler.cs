/*
 * Drives the main menu and level-select scene, with PlayerPrefs as the state shared with the
 * gameplay scene. Awake sets the privacy link and sprite from the store flags, collects the level
 * buttons from levelParent, and shows or hides the offer buttons from the RemoveAds,
 * UnlockAllcars, UnlockGame and unlockLevel keys. Start runs the loading screen and hands this
 * scene's sliders to the sound manager. playButton opens level selection, where levelCheck removes
 * lock overlays and PlayLevel stores the chosen level and loads scene 2. Purchase results come
 * back through PurchaseSuccessful and PurchaseFailed, and rewarded videos through
 * rewardedAdCompleted; each can raise unlockLevel and refresh the locks, so the level array must
 * be filled in Awake first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu and level selection: store-specific privacy link, ad and unlock buttons, quality
/// settings, and purchase and rewarded-video results.
/// </summary>
public  class Menus_Script_Handler : MonoBehaviour, IGSSInAppPurchases
{
    [Header("######### Main Menu Screen Stuff #########")]
    public GameObject PlayButton;
    public GameObject loadingScreenObject;
    public GameObject main_menu_screen;
    public GameObject level_selection;
    public GameObject unlockAllButton;
    public GameObject RemoveAdsButton;
    public GameObject restore;
    public GameObject rewardedAdsButton;
    public GameObject privacyButton;
    public GameObject inAppSheet;
    [Header("######### About Us Screen Stuff #########")]
    public GameObject aboutUs_Dialoug;
    public GameObject aboutUsButton;
    public string aboutUs_text;
    public Text aboutUs_Text_UI;
    public GameObject[] aboutUsDialoug_InteractiveButtons;

    [Header("######### Settings Screen Stuff #########")]
    public GameObject settings_Dialoug;
    public Image lowButton;
    public Image mediumButton;
    public Image highButton;
    public Sprite lowButton_ON;
    public Sprite mediumButton_ON;
    public Sprite highButton_ON;
    public Sprite lowButton_OFF;
    public Sprite mediumButton_OFF;
    public Sprite highButton_OFF;
    public string fb_Link;
    public string youTube_Link;
    public string gPlus_Link;
    public string twitterLink;

    [Header("######### Level Selection Screen Stuff #########")]
    [Header("-- No need to assign automatically assigned from Levels Parent --")]
    [SerializeField]
    GameObject[] level;
    public GameObject levelParent;
    /// <summary>
    /// Overwritten by every levelCheck call, so a value set in the Inspector does not last past the
    /// first check.
    /// </summary>
    public int playerPrefUnlockValue = 0;


    [Header("######### Other Important Variables Stuff #########")]
    public bool inLevelSelection;

    public bool vitalStore;
    public bool gssStore;
    public bool titanStore;
    public bool whiplashStore;
    public bool bravarenStore;
    public bool nagStore;
    public bool bradeTroStore;
    public Slider volumeSilder_ref;
    public Slider musicSilder_ref;
    public bool showSocialMediaButtons;
    public string currentPrivacyLink;
    public string[] privacyLinks;
    public Sprite[] privacyImages;
     [Header("######### CLEAR ALL DATA (EDITOR ONLY) #########")]
    public bool clearData;


    public static Menus_Script_Handler msh;

    public GameObject unlockGameDilog,
                     unlockGameButton;
    

    private void Awake()
    {   

        // Gameplay's next button loads this scene without resetting the time scale, and its
        // complete or fail dialog leaves it near zero. Without this reset the 5-second wait in
        // loadScreenDisplay, which runs on scaled time, would practically never end.
        Time.timeScale = 1;
        aboutUs_Text_UI.text = aboutUs_text;//Setting the about us text

        // Only the first store flag that is set counts. privacyLinks and privacyImages need at
        // least as many entries as the index that flag uses, up to 7.
        if(vitalStore)
        {
            currentPrivacyLink = privacyLinks[0];
            privacyButton.GetComponent<Image>().sprite = privacyImages[0];

        }
        else if(gssStore)
        {
            currentPrivacyLink = privacyLinks[1];
            privacyButton.GetComponent<Image>().sprite = privacyImages[1];
        }
        else if(titanStore)
        {
            currentPrivacyLink = privacyLinks[2];
            privacyButton.GetComponent<Image>().sprite = privacyImages[2];
        }
        else if(whiplashStore)
        {
            currentPrivacyLink = privacyLinks[3];
            privacyButton.GetComponent<Image>().sprite = privacyImages[3];
        }
        else if(bravarenStore)
        {
            currentPrivacyLink = privacyLinks[4];
            privacyButton.GetComponent<Image>().sprite = privacyImages[4];
        }
        else if(nagStore)
        {
            currentPrivacyLink = privacyLinks[5];
            privacyButton.GetComponent<Image>().sprite = privacyImages[5];
        }
        else if(bradeTroStore)
        {
            currentPrivacyLink = privacyLinks[6];
            privacyButton.GetComponent<Image>().sprite = privacyImages[6];
        }
        
        // SetNativeSize resizes the button to the pixel size of the sprite chosen above, so store
        // images of different sizes keep their proportions.
        if(privacyButton.GetComponent<Image>()!=null)
        privacyButton.GetComponent<Image>().SetNativeSize();
        
        // The buttons are only ever hidden here; when the flag is true they keep whatever active
        // state the scene gave them.
        if(!showSocialMediaButtons)
        {
            for (int i = 0; i < aboutUsDialoug_InteractiveButtons.Length; i++)
            {         
                aboutUsDialoug_InteractiveButtons[i].SetActive(false);
            }
        }

        // The Remove Ads button is hidden if the ads were bought or ConsoliAds reports ads hidden.
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 1 ||
            ConsoliAds.Instance.isHideAd())
        {
            RemoveAdsButton.SetActive(false);
        }
        else
        {
            RemoveAdsButton.SetActive(true);
        }


        // Level buttons are taken from levelParent's children in order; child i stands for level
        // i+1, as PlayLevel uses levelNumber - 1.
        level = new GameObject[levelParent.transform.childCount];
        for (int i = 0; i < levelParent.transform.childCount; i++)
        {
            level[i] = levelParent.transform.GetChild(i).gameObject;
        }
        // The unlock-game offer goes away when all three parts are owned separately, or when
        // UnlockGame is set below.
        if (PlayerPrefs.GetInt("RemoveAds",0)==1 &&
            PlayerPrefs.GetInt("UnlockAllcars", 0) == 1 &&
            PlayerPrefs.GetInt("unlockLevel") >= level.Length)
        {
            unlockGameButton.SetActive(false);
            unlockGameDilog.SetActive(false);
        }

        if (PlayerPrefs.GetInt("UnlockGame", 0) == 1)
        {
            unlockGameButton.SetActive(false);
            unlockGameDilog.SetActive(false);
        }

        // Once every level is open, neither the unlock-all purchase nor the rewarded video has
        // anything left to unlock, so both offers are hidden.
        if (PlayerPrefs.GetInt("unlockLevel") >= level.Length)
        {
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
        }

    }

    /// <summary>
    /// Subscribing in OnEnable and leaving in OnDisable keeps a disabled or destroyed menu from
    /// receiving reward events.
    /// </summary>
    private void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent += rewardedAdCompleted;
    }

    private void OnDisable()
    {   
        ConsoliAds.onRewardedVideoAdShownEvent -= rewardedAdCompleted;
    }

    public void privacyButton_Click()
    {
        if(SoundManager_Script._instance!=null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // If no store flag was set in Awake, this opens whatever link the Inspector assigned to
        // currentPrivacyLink.
        Application.OpenURL(currentPrivacyLink);
    }
    // Start is called before the first frame update
    void Start()
    {
       
        //Fetching Home Screen Ready(loading view)
        StartCoroutine(loadScreenDisplay());

        //Initializing Music Instance
        SoundManager_Script._instance.playMusic_MM();
        // The sliders belong to this scene, so they are handed to the sound manager again each
        // time the menu starts.
        SoundManager_Script._instance.volumeSilder = volumeSilder_ref;
        SoundManager_Script._instance.musicSilder = musicSilder_ref;
        // The defaults 1 and 0.5 apply only until a volume has been saved.
        SoundManager_Script._instance.set_AudioListinerVolume(PlayerPrefs.GetFloat("savedVolume",1f));
        SoundManager_Script._instance.set_AudioListinerMusic(PlayerPrefs.GetFloat("savedMusicVolume", 0.5f));
    }

    void UnLockevEveryThing()
    {
        // Sets the same keys and hides the same buttons as the whole-game branch of
        // PurchaseSuccessful, except for the level count.
        PlayerPrefs.SetInt("UnlockGame", 1);
        unlockGameButton.SetActive(false);
        unlockGameDilog.SetActive(false);
        unlockAllButton.SetActive(false);
        rewardedAdsButton.SetActive(false);
        // Unlocks 10 levels, a fixed number, while the purchase path below uses level.Length.
        PlayerPrefs.SetInt("unlockLevel", 10);
        ConsoliGSSUtills.removeAds();
        PlayerPrefs.SetInt("UnlockAllcars", 1);
    }

    public void showRewardedAd()
    {
        // The reward arrives later through the rewarded-video event subscribed in OnEnable, which
        // runs rewardedAdCompleted, and not as a return value.
        ConsoliGSSUtills.showRewardedVideo();
    }

    /// <summary>
    /// Each finished rewarded video unlocks exactly one more level. For example, unlockLevel 3
    /// becomes 4 and levelCheck opens the fourth button.
    /// </summary>
    void rewardedAdCompleted()
    {
        // The counter is written through GameConstant.unlocklevel, while the log and the check
        // below read the literal "unlockLevel". Both must name the same PlayerPrefs entry for them
        // to see the new value.
        PlayerPrefs.SetInt(GameConstant.unlocklevel,
               PlayerPrefs.GetInt(GameConstant.unlocklevel, 1) + 1);
        CustomAnalytics.logDesignEvent("User Unlocked Level No: " + PlayerPrefs.GetInt("unlockLevel", 1) + " from Rewarded Ad");
        // For example, with 10 buttons, the reward that raises unlockLevel to 10 also hides both
        // offers.
        if (PlayerPrefs.GetInt("unlockLevel") >= level.Length)
        {
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
        }
        // levelCheck only hides lock overlays and never shows them again, so calling it after
        // every reward is harmless.
        levelCheck();
    }
    public void loadStore()
    {
        MyStoreHandler.myStoreInstance.initStore();
    }

    void showMainMenuAds()
    {
        ConsoliGSSUtills.showAd(1);
    }

    IEnumerator loadScreenDisplay()
    {
        // The banner is requested before the loading screen appears, while the interstitial waits
        // until the loading screen is gone.
        Debug.Log("Banner Call Sent Now Show Ad = Banner");
        ConsoliGSSUtills.showBanner();
        loadingScreenObject.SetActive(true);
        // This waits 5 seconds of scaled time, which is why Awake first sets the time scale to 1.
        yield return new WaitForSeconds(5);
        loadingScreenObject.SetActive(false);
        showMainMenuAds();
    }

    /// <summary>
    /// Escape leaves level selection when inside it, and otherwise asks for the app-exit ad.
    /// </summary>
    private void LateUpdate()
    {
        // inLevelSelection is set by playButton and cleared by backButton, so Escape always acts
        // on the screen currently shown.
        if(!inLevelSelection)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Debug.Log("Interstitial Call Sent Now Show Ad = AppExit Interstitial");
                ConsoliGSSUtills.showExitAd();
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                backButton();
            }
        }

        
    }
    //AboutUs_Performance_Settings For Main menu(Buttons OnClick Functions)
    public void aboutUsDialoug(bool show)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        // The else-if branch covers every false value, so the dialog always ends up in the state
        // passed in.
        if (show)
        {          
            aboutUs_Dialoug.SetActive(true);
        }else if(!show)
        {
            aboutUs_Dialoug.SetActive(false);
        }
    }

    public void settingsDialoug(bool show)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        if (show)
        {
            settings_Dialoug.SetActive(true);
        }
        else if(!show)
        {
            settings_Dialoug.SetActive(false);
        }
    }

    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.highwayracing");
        CustomAnalytics.logDesignEvent("User Rated from Main Menu Button");
    }

    public void moreAppsButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
        CustomAnalytics.logDesignEvent("More Apps clicked from Main Menu Button");
    }

    public void visitFacebook()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        Application.OpenURL(fb_Link);
    }

    public void visitYoutube()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        Application.OpenURL(youTube_Link);
    }

    public void visitTwitter()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        Application.OpenURL(twitterLink);
    }

    public void visitGooglePlus()
    {
        // Unlike the other link buttons, this one plays no click sound.
        Application.OpenURL(gPlus_Link);
    }

    public void playButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        main_menu_screen.SetActive(false);
        level_selection.SetActive(true);
        inLevelSelection = true;
        // Initialization runs after the screen is activated, so the lock overlays are refreshed on
        // every visit, including after purchases made from the main menu.
        level_selection_initaliztion();
    }

    public void changeQuality_Settings(int quality)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        // Values other than 1, 2 and 3 match no case, so neither the quality level nor the button
        // sprites change.
        switch (quality)
        {
            // The cases 1, 2 and 3 map to quality indices 1, 3 and 5 in the project's quality
            // list. Only high turns antialiasing on, and false defers expensive changes.
            case 1:
                QualitySettings.SetQualityLevel(1, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 0;
                lowButton.sprite = lowButton_ON;
                mediumButton.sprite = mediumButton_OFF;
                highButton.sprite = highButton_OFF;
                break;
            case 2:
                QualitySettings.SetQualityLevel(3, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 0;
                lowButton.sprite = lowButton_OFF;
                mediumButton.sprite = mediumButton_ON;
                highButton.sprite = highButton_OFF;
                break;
            case 3:
                QualitySettings.SetQualityLevel(5, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 2;
                lowButton.sprite = lowButton_OFF;
                mediumButton.sprite = mediumButton_OFF;
                highButton.sprite = highButton_ON;
                break;
        }
    }

    public void RestoreButtonClick()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // this is passed as the IGSSInAppPurchases listener, so any result comes back through
        // PurchaseSuccessful or PurchaseFailed on this object.
        GSSInAppPurchases.restorePurchases(this);
    }

    /// <summary>
    /// Level Selection Screen Buttons and Stuff
    /// </summary>
    public void level_selection_initaliztion()
    {
        // A second reset covers reaching level selection after something has changed the time
        // scale since Awake.
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt(GameConstant.unlocklevel) >= level.Length)
        {
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
        }
        CustomAnalytics.logDesignEvent("Showing Level Selection Screen");
        levelCheck();
    }
    /// <summary>
    /// Child 0 of each level button is its lock overlay; hiding it for the first unlockLevel
    /// buttons marks them as playable.
    /// </summary>
    public void levelCheck()
    {
        // The default of 1 leaves the first button open on a fresh install. For example,
        // unlockLevel 3 hides the overlays on buttons 0, 1 and 2.
        playerPrefUnlockValue = PlayerPrefs.GetInt(GameConstant.unlocklevel, 1);
        // Stops at level.Length, so values set past the number of buttons, like 10, cannot go out
        // of range.
        for (int i = 0; i < playerPrefUnlockValue && i < level.Length; i++)
        {
            level[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// levelNumber is 1-based. Clicks on a button whose lock overlay is still active do nothing.
    /// </summary>
    public void PlayLevel(int levelNumber)
    {
        // For example, levelNumber 1 reads level[0]. A value of 0, or one above the number of
        // buttons, throws an index-out-of-range error.
        if (!level[levelNumber - 1].transform.GetChild(0).gameObject.activeSelf)
        {
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.buttonClickSound();
            }

            loadingScreenObject.SetActive(true);
            // Stores the 1-based number, which the gameplay scene uses directly as a child index.
            PlayerPrefs.SetInt(GameConstant.selectedlevel, levelNumber);
            // The ad is requested before the synchronous scene load, so it is asked for while this
            // scene is still running.
            ConsoliGSSUtills.showAd(5);
            SceneManager.LoadScene(2);
        }
    }

    public void backButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        main_menu_screen.SetActive(true);
        level_selection.SetActive(false);
        inLevelSelection = false;
        // Each return to the main menu requests the main menu interstitial again.
        showMainMenuAds();
    }

    public void handlerIAPItem(string id)
    {
        // Routes every purchase button through the same call, with this object as the callback
        // target for the result.
        GSSInAppPurchases.PurchaseItem(id, this);
    }

    public void unlockAllLevelButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // SKUS index 1 is the all-levels item, matching the branch for index 1 in
        // PurchaseSuccessful.
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[1].ID);
    }

    public void unlockAllCarsButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // SKUS index 2 only sets UnlockAllcars when bought; this class reads that key only in
        // Awake's unlock-game check.
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[2].ID);
    }

    public void unlockAllGameButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[3].ID);
    }
    public void RemoveAdsButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[0].ID);
    }
    /// <summary>
    /// Only failures for SKUs 0 and 1 are logged; other failures leave no trace here.
    /// </summary>
    public void PurchaseFailed(string Id)
    {
        if (GSSInAppPurchases.instance.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }
        if (GSSInAppPurchases.instance.SKUS[1].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
    }

    /// <summary>
    /// Each SKU index must match the buttons above: 0 is remove ads, 1 is all levels, 2 is all
    /// cars, 3 is the whole game. The checks are separate ifs, so one id can match several.
    /// </summary>
    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[0].ID))
        {
            CustomAnalytics.logDesignEvent("Remove Ads In Apps Purchased Successfully");
            ConsoliGSSUtills.removeAds();
            RemoveAdsButton.SetActive(false);
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[1].ID))
        {

            CustomAnalytics.logDesignEvent("Unlock All(Levels) In Apps Purchased Successfully");
            // unlockLevel is set to the button count, for example 10 for 10 buttons, so levelCheck
            // opens every button and Awake's checks hide both offers on later launches.
            PlayerPrefs.SetInt("unlockLevel", level.Length);
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
            levelCheck();

        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[2].ID))
        {
            CustomAnalytics.logDesignEvent("Unlock All(Cars) In Apps Purchased Successfully");
            // Together with RemoveAds and a full unlockLevel, this key lets Awake hide the
            // unlock-game offer on later launches.
            PlayerPrefs.SetInt("UnlockAllcars", 1);
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[3].ID))
        {
            CustomAnalytics.logDesignEvent("Unlock All(Game) In Apps Purchased Successfully");

            // With UnlockGame at 1, Awake hides the unlock-game offer on every later launch,
            // whatever the other keys hold.
            PlayerPrefs.SetInt("UnlockGame", 1);
            unlockGameButton.SetActive(false);
            unlockGameDilog.SetActive(false);
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
            PlayerPrefs.SetInt("unlockLevel", level.Length);
            // The whole-game item also does the work of the remove-ads and all-cars items, so
            // buying it makes those separate purchases unnecessary.
            ConsoliGSSUtills.removeAds();
            PlayerPrefs.SetInt("UnlockAllcars", 1);
            levelCheck();
        }
    }
}

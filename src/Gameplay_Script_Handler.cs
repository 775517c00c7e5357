/*
 * Runs one gameplay scene: on wake it collects the level objects under totalLevels_Parent,
 * activates the one picked by the Selected_level preference and, after a two-second loading
 * screen, shows that level's objective text either directly or after its cut-scene coroutine.
 * Buttons and dialogs call the public methods to pause, resume, restart, go home or continue,
 * while level_complete_dailoug and level_fail_dailoug end the level, the first of them also
 * raising the unlock preference. Pausing and ending slow Time.timeScale to almost zero after a
 * short delay, and every scene change here first restores it to 1. The static gsh field exposes
 * the current instance to level objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gameplay_Script_Handler : MonoBehaviour
{
    [Header("### Objective Screen ###")]
    public GameObject objective_dailoug;
    public Text objectives;
    /// <summary>
    /// Set true when the primary text is shown; Ok_dailoug_pressed then hides the gameplay buttons
    /// for two seconds.
    /// </summary>
    public bool showingPrimaryObjectives;

    [Header("### Assign Gameplay Button ###")]
    public GameObject gp_1, gp_2, gp_3;

    [Header("### Loading Screen ###")]
    public GameObject loadingScreenObject;

    [Header("### Level Paused Dialoug ###")]
    public GameObject pause_dailoug;

    [Header("### Level Failed Dialoug ###")]
    public GameObject level_fail;

	[Header("### Level Complete Dialoug ###")]
    public GameObject level_complete;
	
	[Header("### Total Levels in Scene ###")]
    [Header("-- No need to assign levels here automatically assigned on runtime --")]
    [SerializeField]
    GameObject[] totalLevels;
    /// <summary>
    /// Its children, in hierarchy order, become the levels, and the child index equals the
    /// Selected_level value, so the default value 1 picks the second child.
    /// </summary>
    public GameObject totalLevels_Parent;

    [Header("### Other Gameplay Variables ###")]
    public bool level_complete_or_fail_event;
    public bool displayAdsOnce;
    /// <summary>
    /// Inspector switches: LateUpdate clears each one before calling the matching end dialog, so
    /// each setting fires once.
    /// </summary>
    public bool level_complete_test;
    public bool level_fail_test;
    public GameObject rate_us_dialoug;
    public int selectedLevel_Prefs;
    public int unlockedLevel_Prefs;
    /// <summary>
    /// Assigned in Awake so LevelViewModel_Handler can reach the active handler; a later instance
    /// overwrites it.
    /// </summary>
    public static Gameplay_Script_Handler gsh;

    private void Awake()
    {
        gsh = this;

        // Rebuilt on every wake from the parent's current children, replacing whatever the
        // inspector held.
        totalLevels = new GameObject[totalLevels_Parent.transform.childCount];

        for (int i = 0; i < totalLevels_Parent.transform.childCount; i++)
        {
            totalLevels[i] = totalLevels_Parent.transform.GetChild(i).gameObject;
        }

        if (SoundManager_Script._instance != null)
        {

            SoundManager_Script._instance.playMusic_GP();
            SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = true;
        }
        selectedLevel_Prefs = PlayerPrefs.GetInt("Selected_level", 1);
        Debug.Log("Hide Banner and Log Screen Event Call Sent");
        unlockedLevel_Prefs = PlayerPrefs.GetInt("unlockLevel", 1);
        // Time.timeScale is global and survives scene loads, so a run left paused or ended would
        // otherwise start this scene nearly frozen.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("ChartBoastPart", 1);

        //To Load Levels Selected From Main menu
        if (selectedLevel_Prefs < totalLevels.Length)
        {
            // Only activates the chosen child; the other children keep the active state saved in
            // the scene.
            loadNextLevel(selectedLevel_Prefs);
        }

        //Coroutine To Load Game Play Screen
        StartCoroutine(loadScreenDisplay());

    }

    void loadNextLevel(int levelNumber)
    {
        totalLevels[levelNumber].SetActive(true);
    }

    IEnumerator loadScreenDisplay()
    {
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        loadingScreenObject.SetActive(false);

        // A level with a cut scene runs its coroutine on this handler, and that coroutine shows
        // the primary objectives itself after its own two-second wait.
        if (!totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().containsCutScene)
        {
            showPrimaryObjectives();//show objectives
        }
        else
        {
            StartCoroutine(totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().cutSceneInitilized());
        }


    }

    void initializeObjective_Text()
    {
        objectives.text = totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().objectiveText;
        objective_dailoug.SetActive(true);
        showingPrimaryObjectives = true;
    }

    /// <summary>
    /// objectiveIndex indexes secObjective, so it must be below that array's length. This overload leaves
    /// showingPrimaryObjectives as it was.
    /// </summary>
    void initializeObjective_Text(int objectiveIndex)
    {
        objectives.text = totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>().secObjective[objectiveIndex];
        objective_dailoug.SetActive(true);
    }

    /// <summary>
    /// Gives other scripts the LevelViewModel_Handler of the level chosen by selectedLevel_Prefs,
    /// or null if that child has no such component.
    /// </summary>
    public LevelViewModel_Handler returnCurrentLevelViewModel()
    {
        return totalLevels[selectedLevel_Prefs].GetComponent<LevelViewModel_Handler>();
    }

    public void showPrimaryObjectives()
    {
        initializeObjective_Text();
    }

    public void showSecondaryObjectives(int objectiveIndex)
    {
        initializeObjective_Text(objectiveIndex);
    }

    private void LateUpdate()
    {
        // Escape, which Unity also reports for the Android back button, opens the pause dialog.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pause_game_play();
        }
        if (level_complete_test)
        {
            level_complete_test = false;
            level_complete_dailoug();
        }
        if (level_fail_test)
        {
            level_fail_test = false;
            level_fail_dailoug();
        }
    }

    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
       
    }

    public void hide_all_game_play_buttons()
    {
        gp_1.SetActive(false);
        gp_2.SetActive(false);
        gp_3.SetActive(false);
    }
    public void show_all_game_play_buttons()
    {
        gp_1.SetActive(true);
        gp_2.SetActive(true);
        gp_3.SetActive(true);
    }
    /// <summary>
    /// Closes the objective dialog for both primary and secondary text.
    /// </summary>
    public void Ok_dailoug_pressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        objective_dailoug.SetActive(false);

        if (showingPrimaryObjectives)
        {
            // The buttons stay hidden for two seconds of scaled time.
            StartCoroutine(disable_game_play_buttons_on_start(2));
        }
    }

    IEnumerator disable_game_play_buttons_on_start(float disable_time)
    {
        hide_all_game_play_buttons();
        yield return new WaitForSeconds(disable_time);
        show_all_game_play_buttons();
    }

    public void pause_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Stop();
        }

        hide_all_game_play_buttons();
        // Started by name because StopCoroutine with a string, used in resume_game_play, only
        // stops coroutines started by name.
        StartCoroutine("delayedTimeScaler_Pause");
        pause_dailoug.SetActive(true);
    }

    IEnumerator delayedTimeScaler_Pause()
    {
        yield return new WaitForSeconds(0.5f);      
        // A tiny nonzero scale rather than 0; WaitForSeconds runs on scaled time, so any scaled
        // wait in this scene barely advances until the scale is restored.
        Time.timeScale = 0.0000001f;
        Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");
        ConsoliGSSUtills.showAd(3);

    }

    public void resume_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Resume();
        }

        show_all_game_play_buttons();
        // Resuming within 0.5 s of pausing cancels the pending slowdown and ad.
        StopCoroutine("delayedTimeScaler_Pause");
        Time.timeScale = 1f;
        pause_dailoug.SetActive(false);
    }
    public void restart_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        Time.timeScale = 1f;
        // Reloads the current scene by build index; Awake then re-reads the preferences and starts
        // the level fresh.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void home()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        Time.timeScale = 1f;
        // Scene index 1 is the menu, loaded here and by next_button_pressed; the menu's PlayLevel
        // loads the gameplay scene, index 2. The build order of scenes must match.
        SceneManager.LoadScene(1);
    }

    public void not_now_rate()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        rate_us_dialoug.SetActive(false);
        level_complete.SetActive(true);
    }

    public void level_fail_dailoug()
    {
        if (!level_complete_or_fail_event)
        {
            level_complete_or_fail_event = true;

            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound
               (SoundManager_Script._instance.levelFail);

            }


            hide_all_game_play_buttons();
            Handheld.Vibrate();
            level_fail.SetActive(true);
            totalLevels[selectedLevel_Prefs].SetActive(false);

            if (SoundManager_Script._instance != null)
            {
                // Switches off the sound manager's AudioListener, which Awake enabled, while the
                // fail dialog shows.
                SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false;
            }

            StartCoroutine(delayedTimeScaler_CompleteFail());
        }
    }
    public void level_complete_dailoug()
    {
        if (!level_complete_or_fail_event)
        {
            level_complete_or_fail_event = true;
            // Unlocks the next level only when finishing the highest unlocked one: Selected_level
            // 3 with unlockLevel 3 raises it to 4, while replaying level 2 with unlockLevel 4
            // changes nothing.
            if (PlayerPrefs.GetInt("Selected_level", 1) == PlayerPrefs.GetInt("unlockLevel", 1))
            {
                PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("unlockLevel", 1) + 1);

                unlockedLevel_Prefs = PlayerPrefs.GetInt("unlockLevel", 1);
            }
            Handheld.Vibrate();

            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound
                    (SoundManager_Script._instance.levelComplete);
            }

            hide_all_game_play_buttons();

            // The rating prompt opens once ever, on the first completion of level 3, since GetInt
            // returns 0 for an absent key; the complete dialog is activated as well, and
            // not_now_rate closes the prompt and activates it again.
            if(PlayerPrefs.GetInt("Selected_level",1) ==3 && 
                PlayerPrefs.GetInt("rateDialoug_show")!=1)
            {
                PlayerPrefs.SetInt("rateDialoug_show", 1);
                rate_us_dialoug.SetActive(true);
            }
            level_complete.SetActive(true);

            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false;
            }
            totalLevels[selectedLevel_Prefs].SetActive(false);
            StartCoroutine(delayedTimeScaler_CompleteFail());
        }
    }

    IEnumerator delayedTimeScaler_CompleteFail()
    {
        // One scaled second passes at normal speed before time is nearly stopped and showAds runs.
        yield return new WaitForSeconds(1f);
        Time.timeScale = 0.0000001f;
        showAds();
    }

    public void next_button_pressed()
    {

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound();
        }

        // Writes two PlayerPrefs flags, then loads scene index 1, the same scene home loads.
        PlayerPrefs.SetString("Coming_From_GP","Yes");
        PlayerPrefs.SetInt("ChartBoastPart", 0);
        SceneManager.LoadScene(1);
  
    }

    void showAds()
    {
        // displayAdsOnce limits this to the first call per handler instance; the body only logs
        // and sets a preference.
        if (!displayAdsOnce)
        {
            displayAdsOnce = true;            
            PlayerPrefs.SetInt("ChartBoastPart", 1);
            Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
        }
    }
}

/*
 * Tracks the health of a criminal car that loses a fixed, level-dependent fraction per hit and
 * shows it on a fill bar and a text label. When health runs out, CarBroken plays a timed wreck
 * sequence. It then calls CheckLevelComplete, which decrements this level's remaining-target count
 * in HR_GamePlayHandler.Instance. If targets remain, ResetCriminalCar restores the car seven
 * seconds later. Otherwise the game ends and the player's car control is cut. The iscarBroken flag
 * blocks hits from the breakdown until the reset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class fireHandler : MonoBehaviour
{
    public Image healthBar;
    public Text healthText;
    public GameObject Explosion;
    public GameObject mainCarbody;
    public HR_PlayerHandler playerHandler;
    private int currentLevel;
    bool iscarBroken;

    private void OnEnable()
    {
        currentLevel = PlayerPrefs.GetInt(GameConstant.selectedlevel);

        // Sets the fraction of full health lost per hit, which shrinks at higher levels. For
        // example, level 1 at 0.004 takes about 250 hits and level 10 at 0.00185 about 541. Other
        // levels keep the current value.
        switch (currentLevel)
        {
            case 1:
                damage = 0.004f;
                break;
            case 2:
                damage = 0.00375f;
                break;
            case 3:
                damage = 0.0035f;
                break;
            case 4:
                damage = 0.0033f;
                break;
            case 5:
                damage = 0.0030f;
                break;
            case 6:
                damage = 0.00275f;
                break;
            case 7:
                damage = 0.0025f;
                break;
            case 8:
                damage = 0.00225f;
                break;
            case 9:
                damage = 0.0020f;
                break;
            case 10:
                damage = 0.00185f;
                break;
        }

        print("Enable called");
        StartCoroutine(InitateCriminal());
    }

    IEnumerator InitateCriminal()
    {
        // Uses a realtime wait, so it is unaffected by timeScale. It fills in playerHandler if it
        // is unassigned, because CheckLevelComplete dereferences it.
        yield return new WaitForSecondsRealtime(10);
        if (playerHandler == null)
        {
            playerHandler = FindObjectOfType<HR_PlayerHandler>();
        }
        gameObject.GetComponent<CriminalCarHandler>().InitailizeEnemyIndicators(true);
    }

    private float damage = 0.004f;

    public void FireGotHit()
    {
        // Hits are ignored while the car is broken, so one breakdown starts CarBroken once and
        // decrements the count once.
        if (iscarBroken)
        {
            return;
        }
        healthBar.fillAmount -= damage;
        // Truncates the value for display, e.g. fillAmount 0.996 gives 99.6 and shows "99/100".
        healthText.text = "" + (int)(healthBar.fillAmount * 100) + "/100";
        if (healthBar.fillAmount <= 0.0f)
        {
            healthBar.gameObject.SetActive(false);
            StartCoroutine(CarBroken());  
        }
    }

    IEnumerator CarBroken()
    {
        iscarBroken = true;
        // Drops the "Criminal" tag and layer 8 while wrecked; ResetCriminalCar restores both.
        gameObject.tag = "Untagged";
        gameObject.layer = 0;
        Explosion.SetActive(true);
        healthBar.transform.parent.gameObject.SetActive(false);
        gameObject.GetComponent<CriminalCarHandler>().InitailizeEnemyIndicators(false);
        // Depends on hierarchy order: child 1 is hidden here and re-shown after half a second.
        gameObject.transform.GetChild(1).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        HR_GamePlayHandler.Instance.helicopeter.SetActive(false);
        gameObject.transform.GetChild(1).gameObject.SetActive(true);
        mainCarbody.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForSeconds(0.8f);
        gameObject.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        gameObject.transform.GetChild(gameObject.transform.childCount - 1).gameObject.SetActive(false);
        CheckLevelComplete();
    }

    void CheckLevelComplete()
    {
        // The slot index is the selected level minus one, so level 1 uses slot 0.
        HR_GamePlayHandler.Instance.levelBaseTaskCount[PlayerPrefs.GetInt(GameConstant.selectedlevel) - 1]--;

        if (HR_GamePlayHandler.Instance.levelBaseTaskCount[PlayerPrefs.GetInt(GameConstant.selectedlevel) - 1] <= 0)
        {
            HR_GamePlayHandler.Instance.OnGameComplete();
            GameConstant.gameOver = true;
            playerHandler.gameOver = true;
            playerHandler.carController.canControl = false;
            playerHandler.carController.engineRunning = false;
        }
        else if(HR_GamePlayHandler.Instance.levelBaseTaskCount[PlayerPrefs.GetInt(GameConstant.selectedlevel) - 1] > 0)
        {
            // Shows remaining over original count, e.g. "2 / 3".
            HR_GamePlayHandler.Instance.enemyCounter.text = "" + HR_GamePlayHandler.Instance.levelBaseTaskCount[PlayerPrefs.GetInt(GameConstant.selectedlevel) - 1] + " / " + HR_GamePlayHandler.Instance.levelBaseTaskCountBackup[PlayerPrefs.GetInt(GameConstant.selectedlevel) - 1];
            StartCoroutine(ResetCriminalCar());
        }
    }

    IEnumerator ResetCriminalCar()
    {
        // The explosion turns off after 2 seconds and the car returns 5 seconds later.
        yield return new WaitForSeconds(2f);
        Explosion.SetActive(false);
        yield return new WaitForSeconds(5f);
        iscarBroken = false;
        mainCarbody.SetActive(true);
        gameObject.transform.GetChild(gameObject.transform.childCount - 1).gameObject.SetActive(true);
        gameObject.GetComponent<CriminalCarHandler>().InitailizeEnemyIndicators(true);
        HR_GamePlayHandler.Instance.EnableHelicopter();
        gameObject.tag = "Criminal";
        gameObject.layer = 8;
        // Resets the car to full health, so the label reads "100/100".
        healthBar.fillAmount = 1f;
        healthText.text = "" + (int)(healthBar.fillAmount * 100) + "/100";
        healthBar.gameObject.SetActive(true);
        healthBar.transform.parent.gameObject.SetActive(true);
        gameObject.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
    }

    private void OnDisable()
    {
        // Turns the enemy indicators off whenever the car is disabled.
        gameObject.GetComponent<CriminalCarHandler>().InitailizeEnemyIndicators(false);
    }
}

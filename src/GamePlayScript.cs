/*
 * Runs one timed race level. Start reads the current level from the C_Level pref, sets the clock
 * from LevelTime and plays a 3-2-1 intro that enables the controls and the AI car. Update then
 * drains currentTime, and reaching zero triggers the failure path, while the public
 * ShowGameComplete ends the race as a win, awarding RewardCashAmount and unlocking the next level.
 * Both end paths set GameComplete to stop the clock and show a banner. Two seconds later an ad is
 * shown, and one second after that the result dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GamePlayScript : MonoBehaviour
{
    public Text TimeText, levelText, StartText;
    /// <summary>
    /// Static, so these keep their values across scene loads; only ShowStartText and the two end
    /// paths assign them.
    /// </summary>
    public static bool GameStart, GameComplete;
    public static float currentTime;
    public GameObject Controls, PauseDialouge, CompleteDialog, FailDialog, completeImg, failedImg;
    public Text CashText;
    /// <summary>
    /// Both arrays are indexed by level minus one, so C_Level must be between 1 and their length;
    /// level 1 uses LevelTime[0] seconds.
    /// </summary>
    public int[] LevelTime, RewardCashAmount;

    void Awake()
    {
        Time.timeScale = 1;
        GameObject.Find("MainmenuSound").GetComponent<AudioSource>().volume = .1f;
    }

	void Start ()
    {
        int lvl = PlayerPrefs.GetInt("C_Level");
        levelText.text = "Level" + lvl;
        currentTime = LevelTime[lvl-1];
        StartCoroutine(ShowStartText());
    }

    void Update()
    {
        // The clock runs from the end of the countdown until the race is won or lost.
        if (GameStart && !GameComplete)
        {
            currentTime -= Time.deltaTime;
            TimeText.text = ToMinuteSeconds(currentTime);
            // currentTime can drop slightly below zero before this check; the label has already
            // been updated, so -0.2 shows as 0 : 00.
            if (currentTime <= 0)
            {
                ShowGameOver();
            }
        }
    }

    IEnumerator ShowStartText()
    {
        StartText.text = "3";
        yield return new WaitForSeconds(1);
        StartText.text = "2";
        yield return new WaitForSeconds(1);
        StartText.text = "1";
        yield return new WaitForSeconds(1);
        levelText.gameObject.SetActive(false);
        GameStart = true;
        GameComplete = false;
        Controls.SetActive(true);

        // The AI car stays disabled until the countdown ends; each lookup takes the first object
        // tagged AICar.
        GameObject.FindGameObjectWithTag("AICar").GetComponent<RCC_AICarController>().enabled = true;
        GameObject.FindGameObjectWithTag("AICar").GetComponent<RCC_CarControllerV3>().enabled = true;
    }

    public void ShowGameOver()
    {
        failedImg.SetActive(true);
        GameComplete = true;
        Controls.SetActive(false);
        // Invoke runs on scaled time, so a pause during this delay also holds back the ad and the
        // dialog.
        Invoke("ShowAdGameOver", 2f);
    }

    void ShowAdGameOver()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
        Invoke("GameOverFun", 1f);
    }

    void GameOverFun()
    {
        failedImg.SetActive(false);
        FailDialog.SetActive(true);
    }
    public void ShowGameComplete() {
        print("Show Game Complete fun Call ");
        completeImg.SetActive(true);
        Controls.SetActive(false);
        // T_Levels holds the highest unlocked level, defaulting to 1. It grows only when that
        // level is cleared: clearing level 3 with T_Levels 3 makes it 4, while replaying level 2
        // leaves it unchanged.
        int tLvl = PlayerPrefs.GetInt("T_Levels",1);
		int cLvl = PlayerPrefs.GetInt("C_Level");
        int Ctotal = PlayerPrefs.GetInt("Cash");

        // The reward is saved immediately, before the completion dialog appears.
        Ctotal += RewardCashAmount[cLvl - 1];

		CashText.text = Ctotal + string.Empty;
		PlayerPrefs.SetInt("Cash", Ctotal);

        if (cLvl == tLvl)
        {
            tLvl++;
            print("NEXT LEVEL");
            PlayerPrefs.SetInt("T_Levels", tLvl);
        }
        GameComplete = true;
        Invoke("ShowAdGameComplete",2f);
    }

    void ShowAdGameComplete()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Invoke("GameCompleteFun", 1f);
    }

    void GameCompleteFun()
    {
        
        completeImg.SetActive(false);
        CompleteDialog.SetActive(true);
    }

    /// <summary>
    /// Truncates to whole seconds: 65.9 gives 1 minute and 5 seconds, shown as 1 : 05 with the zero
    /// pad, and 75.4 gives 1 : 15.
    /// </summary>
    string ToMinuteSeconds(float time)
    {
        int minutes = (int)time / 60;
        int seconds = (int)time % 60;
        if(seconds < 10)
        {
            return minutes + " : 0" + seconds;
        }
        else
        {
          return minutes + " : " + seconds;
        }
    }

    public void pausebuttonclicked() {
        GameObject.Find("PauseMenuSound").GetComponent<AudioSource>().Play();
        // With timeScale at 0, Time.deltaTime is 0, so the clock in Update stops and any pending
        // Invoke calls wait.
        Time.timeScale = 0;
        print("Show unity Ad");
        PauseDialouge.SetActive(true);
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
    }
}

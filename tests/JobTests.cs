/*
 * Each test feeds command lines to Program.Run exactly as standard input would, then reads the
 * outcome through active objects, their Text, Image and Button components, PlayerPrefs,
 * Application.loadedLevel and the captured console. Timings are counted in frames of 1/8 s, and
 * every command but "wait" adds one frame of its own. Objects from an earlier test stay in
 * Engine.Objects until a test's first "load" destroys the ones not kept. For that reason each test
 * loads a scene before it looks anything up.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job driven through the example's own scenes and commands. The engine's state is static, so
/// each test starts from empty saved data and the ad stand-in's defaults, as a new install would.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Debug.Log and Program's messages go to the console, so tests search this text for lines such
    /// as "Interstitial ad shown".
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        Engine.Quit = false;
        GamePlayScript.GameStart = false;
        Console.SetOut(output);
    }

    void Run(params string[] lines)
    {
        foreach (var line in lines)
            Program.Run(line);
    }

    /// <summary>
    /// GameObject.Find sees only objects active in the hierarchy. Active is therefore false for
    /// hidden objects, while Text and Enabled throw on them.
    /// </summary>
    static bool Active(string name) => GameObject.Find(name) != null;

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static bool Enabled(string button) => GameObject.Find(button).GetComponent<Button>().enabled;

    [Fact]
    public void ShopBrowsing()
    {
        // Vehicle2Status 1 marks shop vehicle 2 as owned before the scene loads. The first "right"
        // shows Vehicle1, which is locked at 100$; the second shows Vehicle2 with SelectButton and
        // no price.
        Run("pref Vehicle2Status 1", "load CharacterSelection");
        Assert.False(Enabled("left"));
        Run("click right");
        Assert.True(Active("Vehicle1") && Active("Info1") && Active("Locked") && Active("BuyButton"));
        Assert.False(Active("Vehicle0") || Active("Info0") || Active("SelectButton"));
        Assert.Equal("100$", Text("Price"));
        Run("click right");
        Assert.True(Active("SelectButton"));
        Assert.False(Active("Locked") || Active("BuyButton"));
        Assert.Equal("", Text("Price"));
        Run("click right");
        // Vehicle3 is the last of four, so right is disabled there.
        Assert.False(Enabled("right"));
        Run("click left");
        Assert.True(Active("Vehicle2") && Enabled("right"));
    }

    [Fact]
    public void ShopBuying()
    {
        // 150 cash covers the 100 price of Vehicle1 and leaves 50. The next vehicle costs more
        // than 50, so BuyButton opens the not-enough-cash dialog instead of BuyDialog.
        Run("pref Cash 150", "load CharacterSelection", "click right", "click BuyButton");
        Assert.True(Active("BuyDialog"));
        Run("click Cancel");
        Assert.False(Active("BuyDialog"));
        Assert.Equal(150, PlayerPrefs.GetInt("Cash"));
        Run("click BuyButton", "click Confirm");
        Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle1Status"));
        Assert.Equal("50", Text("Cash"));
        Assert.True(Active("SelectButton"));
        Assert.False(Active("BuyDialog") || Active("BuyButton") || Active("Locked"));
        Run("click right", "click BuyButton");
        Assert.True(Active("NotEnoughCashDialog"));
        Assert.False(Active("BuyDialog"));
        Run("click Ok");
        Assert.False(Active("NotEnoughCashDialog"));
        Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void ShopRewardedVideo()
    {
        // A finished video adds 10 (5 → 15) and a skipped one adds nothing. With no ad ready, the
        // one frame that "show" runs is enough to hide VideoButton.
        Run("pref Cash 5", "load CharacterSelection", "click VideoButton");
        Assert.Equal(15, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("15", Text("Cash"));
        Advertisement.result = ShowResult.Skipped;
        Run("click VideoButton");
        Assert.Equal(15, PlayerPrefs.GetInt("Cash"));
        Advertisement.ready = false;
        Run("show");
        Assert.False(Active("VideoButton"));
    }

    [Fact]
    public void ShopSelect()
    {
        // Back loads scene 0 and leaves SelectedVehicle at 0.
        Run("pref SelectedVehicle 2", "load CharacterSelection", "click Back");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedVehicle"));
        // The click frame plus 6 frames is 0.875 s, with Loading shown and no interstitial yet.
        // Two more frames, 1.125 s, bring the interstitial. The scene index then stays 1 until the
        // later load of LevelSelection.
        Run("load CharacterSelection", "click SelectButton", "wait 0.75");
        Assert.True(Active("Loading"));
        Assert.DoesNotContain("Interstitial", output.ToString());
        Run("wait 0.25");
        Assert.Contains("Interstitial ad shown", output.ToString());
        Run("wait 0.75");
        Assert.Equal(1, Application.loadedLevel);
        Run("wait 0.5");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void GarageBrowsing()
    {
        Run("load VehicleSelection");
        Assert.False(Enabled("left"));
        Run("click right");
        Assert.True(Active("Vehicle2") && Active("Locked"));
        Assert.False(Active("Vehicle1"));
        // The garage's second vehicle fills the three bars to 0.4, 0.5 and 0.6.
        Assert.Equal(new[] { 0.4f, 0.5f, 0.6f }, new[] { "Power", "Handling", "Brake" }.Select(n => GameObject.Find(n).GetComponent<Image>().fillAmount));
        Assert.Equal("100$", Text("Price"));
        Run("click right", "click right");
        Assert.True(Active("Vehicle4"));
        Assert.False(Enabled("right"));
    }

    [Fact]
    public void GarageSelectAndPlay()
    {
        // After 0.875 s the garage is still loaded. Within 0.5 s more, Level1 (index 4) loads with
        // SelectedVehicle 1, so ManagerScript activates Cars[0], which is Car1.
        Run("pref C_Level 1", "pref SelectedVehicle 3", "load VehicleSelection", "click SelectButton", "wait 0.75");
        Assert.True(Active("Loading"));
        Assert.Equal(3, Application.loadedLevel);
        Run("wait 0.5");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedVehicle"));
        Assert.True(Active("Car1"));

        // Play reaches Level1 within the click frame plus 10 frames.
        Run("load VehicleSelection", "click Play", "wait 1.25");
        Assert.Equal(4, Application.loadedLevel);

        Run("load VehicleSelection", "click right");
        // The method is called directly, bypassing the active and enabled checks that
        // Program.Click makes. With no cash saved, selecting the locked Vehicle2 opens the
        // not-enough-cash dialog.
        UnityEngine.Object.FindObjectOfType<VehicleSelectionScript>().SelectButtonClicked();
        Assert.True(Active("NotEnoughCashDialog"));
        // The garage's Back goes to LevelSelection, index 2.
        Run("click Back");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void GarageMoreAppsAndExit()
    {
        Run("load VehicleSelection", "click MoreApps");
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", output.ToString());
        // Exit shows an ad and opens ExitDialog without quitting. Only Yes sets Engine.Quit, which
        // would end Main's loop.
        Run("click Exit");
        Assert.Contains("Unity ad shown", output.ToString());
        Assert.True(Active("ExitDialog"));
        Assert.False(Engine.Quit);
        Run("click Yes");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void LevelStart()
    {
        // StartText counts 3, 2, 1 a second apart. At 3 s Controls appears, LevelText hides, and
        // both AI controllers are enabled.
        Run("pref C_Level 1", "pref SelectedVehicle 2", "load Level1");
        Assert.Equal("Level1", Text("LevelText"));
        Assert.Equal("3", Text("StartText"));
        // SelectedVehicle 2 leaves Car2 as the only active Player car.
        Assert.Equal(new[] { "Car2" }, Engine.Objects.Where(g => g.tag == "Player" && g.activeSelf).Select(g => g.name));
        Run("wait 1");
        Assert.Equal("2", Text("StartText"));
        Run("wait 1");
        Assert.Equal("1", Text("StartText"));
        var ai = GameObject.Find("AICar");
        Assert.False(Active("Controls") || ai.GetComponent<RCC_AICarController>().enabled);
        Run("wait 1");
        Assert.True(Active("Controls"));
        Assert.False(Active("LevelText"));
        Assert.True(ai.GetComponent<RCC_AICarController>().enabled && ai.GetComponent<RCC_CarControllerV3>().enabled);
    }

    [Fact]
    public void Checkpoints()
    {
        // A second touch of Point1 adds nothing, and Point2 is activated. The AI car advances the
        // same static counter.
        Run("pref C_Level 1", "pref SelectedVehicle 1", "load Level1", "touch Player Point1", "touch Player Point1");
        Assert.Equal(1, LevelsHandlerScript.point);
        Assert.True(Active("Point2"));
        Assert.False(Active("Point3"));
        Run("touch AICar Point2", "touch AICar Point2");
        Assert.Equal(2, LevelsHandlerScript.point);
        Assert.True(Active("Point3"));
        Run("touch Player Point3");
        Assert.Equal(3, LevelsHandlerScript.point);
        // Reloading builds fresh points with only Point1 active, and LevelsHandlerScript's Awake
        // resets the counter to 0.
        Run("load Level1");
        Assert.Equal(0, LevelsHandlerScript.point);
        Assert.False(Active("Point2"));
    }

    [Fact]
    public void FinishWon()
    {
        // Winning level 1 adds its 100 reward (10 → 110), unlocks level 2 and hides Controls. A
        // second later both cars are kinematic and the AI's controllers are destroyed, so
        // GetComponent finds neither.
        Run("pref C_Level 1", "pref SelectedVehicle 1", "pref Cash 10", "load Level1", "wait 3", "touch Player Finish");
        Assert.True(Active("CompleteImage"));
        Assert.Equal(110, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(2, PlayerPrefs.GetInt("T_Levels"));
        Assert.False(Active("Controls"));
        Run("wait 1");
        Assert.True(GameObject.Find("Car1").GetComponent<Rigidbody>().isKinematic);
        var ai = GameObject.Find("AICar");
        Assert.True(ai.GetComponent<Rigidbody>().isKinematic);
        Assert.Null(ai.GetComponent<RCC_AICarController>());
        Assert.Null(ai.GetComponent<RCC_CarControllerV3>());
        // The interstitial comes at about one second and the complete dialog a second after it. By
        // then both result images are hidden.
        Run("touch AICar Finish", "wait 1");
        Assert.Contains("Interstitial ad shown", output.ToString());
        Assert.False(Active("CompleteDialog"));
        Run("wait 1");
        Assert.True(Active("CompleteDialog"));
        Assert.False(Active("CompleteImage") || Active("FailedImage"));

        // A level below the highest unlocked pays, but unlocks nothing.
        Run("pref T_Levels 3", "load Level1", "touch Player Finish");
        // The finish here comes right after the load, before the countdown ends, and still pays
        // 100 (110 → 210).
        Assert.Equal(210, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(3, PlayerPrefs.GetInt("T_Levels"));
    }

    [Fact]
    public void FinishLost()
    {
        // With no ad ready, the loss path still shows its interstitial after 2 s and FailDialog
        // after 3 s.
        Advertisement.ready = false;
        // The AI reaching Finish first turns the player's finish into a loss, which pays nothing.
        Run("pref C_Level 1", "pref SelectedVehicle 1", "pref Cash 10", "load Level1", "wait 3", "touch AICar Finish", "touch Player Finish");
        Assert.True(Active("FailedImage"));
        Assert.False(Active("CompleteImage") || Active("Controls"));
        Run("wait 2");
        Assert.Contains("Interstitial ad shown", output.ToString());
        Run("wait 1");
        Assert.True(Active("FailDialog"));
        Assert.False(Active("FailedImage"));
        Assert.Equal(10, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void Pause()
    {
        // Pause plays its sound, shows an ad and sets timeScale to 0. Engine.Frame then adds zero
        // to Time.time, so the clock stands still.
        Run("pref C_Level 1", "pref SelectedVehicle 1", "load Level1", "wait 3", "click Pause");
        Assert.Contains("PauseMenuSound plays", output.ToString());
        Assert.Contains("Unity ad shown", output.ToString());
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("PauseDialog"));
        float paused = Time.time;
        Run("wait 2");
        Assert.Equal(paused, Time.time);
        Run("click Home");
        // Home restores timeScale 1 and loads scene 0.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void AfterTheRace()
    {
        // Next saves C_Level 2 and reloads Level1, which shows Level2 and restarts the countdown.
        Run("pref C_Level 1", "pref SelectedVehicle 1", "load Level1", "wait 3", "touch Player Finish", "wait 3", "click Next");
        Assert.Equal(2, PlayerPrefs.GetInt("C_Level"));
        Assert.Equal("Level2", Text("LevelText"));
        Assert.Equal("3", Text("StartText"));

        // Restart from FailDialog replays the same level.
        Run("wait 3", "touch AICar Finish", "wait 3", "click Restart");
        Assert.Equal("Level2", Text("LevelText"));
        Assert.False(Active("FailDialog"));

        Run("wait 3", "touch AICar Finish", "wait 3", "click Home");
        Assert.Equal(0, Application.loadedLevel);

        // Level 12 is the last, so Next returns to scene 0 instead.
        Run("pref C_Level 12", "load Level1", "wait 3", "touch Player Finish", "wait 3", "click Next");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void Music()
    {
        // Music 0.5 is stored as a float because of its ".".
        Run("pref Music 0.5", "pref C_Level 1", "pref SelectedVehicle 1", "load CharacterSelection");
        var music = GameObject.Find("MainmenuSound");
        Assert.Equal(0.5f, music.GetComponent<AudioSource>().volume);
        Run("load Level1");
        // The same MainmenuSound object survives the load to Level1, where its volume drops to
        // 0.1. Back in the garage, one copy remains at 0.5.
        Assert.Same(music, GameObject.Find("MainmenuSound"));
        Assert.Equal(0.1f, music.GetComponent<AudioSource>().volume);
        Run("load VehicleSelection");
        Assert.Single(Engine.Objects, g => g.name == "MainmenuSound");
        Assert.Equal(0.5f, music.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void GarageBuying()
    {
        Run("pref Cash 150", "load VehicleSelection");
        // Unlike the shop, the garage shows cash with a leading space at first; after a purchase
        // it reads "50".
        Assert.Equal(" 150", Text("Cash"));
        Run("click right", "click BuyButton", "click Confirm");
        Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle2Status"));
        Assert.Equal("50", Text("Cash"));
        Assert.True(Active("SelectButton"));
        Run("click right", "click BuyButton");
        Assert.True(Active("NotEnoughCashDialog"));
        Assert.False(Active("BuyDialog"));
    }

    [Fact]
    public void LevelClock()
    {
        // During the 3 s countdown the clock text stays empty.
        Run("pref C_Level 1", "pref SelectedVehicle 1", "load Level1", "wait 3");
        Assert.Equal("", Text("Time"));
        Run("wait 1");
        // One second into level 1's 60 s the clock reads 0 : 59. At 59.875 s the race is not yet
        // lost, and the next frame reaches 0 : 00 and fails it.
        Assert.Equal("0 : 59", Text("Time"));
        Run("wait 58.875");
        Assert.False(Active("FailedImage"));
        Run("wait 0.125");
        Assert.Equal("0 : 00", Text("Time"));
        Assert.True(Active("FailedImage"));
        Assert.False(Active("Controls"));
        Run("wait 3");
        Assert.True(Active("FailDialog"));

        // FailDialog's Restart: a clean countdown, then pausing stops the clock.
        Run("click Restart", "wait 4", "click Pause", "wait 1");
        // Restart gives a 3 s countdown plus 1 s of racing, which reads 0 : 59. Pausing then keeps
        // it there for the second waited.
        Assert.Equal("0 : 59", Text("Time"));

        // This Restart is the pause dialog's copy, the only active one. After the win, 2 s more
        // leave the clock text unchanged.
        Run("click Restart", "wait 3", "touch Player Finish");
        string won = Text("Time");
        Run("wait 2");
        Assert.Equal(won, Text("Time"));
    }
}

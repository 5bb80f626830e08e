// The scenes of the build, in build order, as the engine's scene files would lay them out: the
// objects, their fields and the buttons' listeners.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    public static void Register()
    {
        // The list order is the build index: MainMenu 0, CharacterSelection 1, LevelSelection 2,
        // VehicleSelection 3, Level1 4. The tests compare Application.loadedLevel against these
        // numbers.
        Engine.Scenes.Add(("MainMenu", Common));
        Engine.Scenes.Add(("CharacterSelection", Shop));
        Engine.Scenes.Add(("LevelSelection", Common));
        Engine.Scenes.Add(("VehicleSelection", Garage));
        Engine.Scenes.Add(("Level1", Level));
    }

    static GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        // Engine.Wake does nothing while a scene is being built. So scripts added here get Awake
        // only after the builder returns, when Load wakes each active new object, and by then
        // every field set below is in place.
        var g = new GameObject(name) { parent = parent };
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// AddComponent gives the component its object's name, which Program.Click and Show print and
    /// match.
    /// </summary>
    static T Make<T>(string name, bool active = true) where T : Component, new() => Make(name, active).AddComponent<T>();

    static GameObject Button(string name, Action listener, bool active = true, GameObject parent = null)
    {
        var g = Make(name, active, parent);
        g.AddComponent<Button>().onClick = listener;
        return g;
    }

    /// <summary>Objects named prefix + first .. prefix + last, each with setup applied.</summary>
    static GameObject[] Numbered(string prefix, int first, int last, Func<int, bool> active, Action<GameObject> setup = null)
    {
        // The range is inclusive: Numbered("Vehicle", 1, 4, …) makes last − first + 1 = 4 objects,
        // Vehicle1 to Vehicle4.
        return Enumerable.Range(first, last - first + 1).Select(i =>
        {
            var g = Make(prefix + i, active(i));
            // Setup runs after SetActive, so tags and components can be added to an object that
            // starts inactive.
            setup?.Invoke(g);
            return g;
        }).ToArray();
    }

    static void Common()
    {
        // Each builder calls Common, so every load makes a fresh MainmenuSound with musicScript.
        // The Music test expects only one to remain across loads.
        var music = Make("MainmenuSound");
        music.AddComponent<AudioSource>();
        music.AddComponent<musicScript>();
        Make<GoogleMobileAdsDemoScript>("Ads");
    }

    /// <summary>What the shop and the garage share: their fields and buttons have the same names.</summary>
    static void Store(dynamic store)
    {
        // Through dynamic, each field and method is bound by name at run time. The same code
        // therefore wires CharacterSelectionScript and VehicleSelectionScript, and a name either
        // one lacks fails only when its scene is built.
        store.cashText = Make<Text>("Cash");
        store.VehiclePriceText = Make<Text>("Price");
        store.Locked = Make("Locked", false);
        store.Loading = Make("Loading", false);
        // Both dialogs start hidden. Their buttons are children, so Confirm, Cancel and Ok are
        // inactive, and Program.Click refuses them, until a script opens the dialog.
        GameObject buy = Make("BuyDialog", false), noCash = Make("NotEnoughCashDialog", false);
        store.BuyDialog = buy;
        store.NotEnoughCashDialog = noCash;
        store.VehiclePrices = new[] { 100, 200, 300 };
        // Each lambda captures the script and looks up its method only when clicked.
        store.right = Button("right", () => store.RightClicked());
        store.left = Button("left", () => store.LeftClicked());
        // BuyButton starts hidden; the scripts show it for a vehicle not yet owned, as
        // ShopBrowsing expects.
        store.BuyButton = Button("BuyButton", () => store.BuyButtonClicked(), false);
        store.SelectButton = Button("SelectButton", () => store.SelectButtonClicked());
        Button("Back", () => store.BackButtonClicked());
        Button("Confirm", () => store.ConfirmBuy(), true, buy);
        Button("Cancel", () => store.CancleBuy(), true, buy);
        Button("Ok", () => store.NocashClicked(), true, noCash);
    }

    static void Shop()
    {
        Common();
        var shop = Make<CharacterSelectionScript>("CharacterSelection");
        // The shop's vehicles are 0-based and all active. Only Info0 starts shown.
        shop.Vehicles = Numbered("Vehicle", 0, 3, i => true);
        shop.CharacterInfo = Numbered("Info", 0, 3, i => i == 0);
        Store(shop);
        shop.VideoButton = Button("VideoButton", shop.ShowRewardedAd);
    }

    static void Garage()
    {
        Common();
        var garage = Make<VehicleSelectionScript>("VehicleSelection");
        // The garage numbers its vehicles from 1, matching the Vehicle2Status key that
        // GarageBuying checks.
        garage.Vehicles = Numbered("Vehicle", 1, 4, i => true);
        garage.VehicleInfo = new[] { Make<Image>("Power"), Make<Image>("Handling"), Make<Image>("Brake") };
        Store(garage);
        Button("Play", garage.PlayClicked);
        Button("MoreApps", garage.MoreAppsClicked);
        var exit = Make("ExitDialog", false);
        // The listener calls the script and then opens ExitDialog itself, which makes its child
        // Yes clickable.
        Button("Exit", () =>
        {
            garage.showExitDialouge();
            exit.SetActive(true);
        });
        Button("Yes", garage.YesClickedExitDial, true, exit);
    }

    static void Level()
    {
        Common();
        var manager = Make("GameManager");
        var play = manager.AddComponent<GamePlayScript>();
        var complete = manager.AddComponent<GameCompleteScript>();
        play.TimeText = Make<Text>("Time");
        play.levelText = Make<Text>("LevelText");
        play.StartText = Make<Text>("StartText");
        play.CashText = Make<Text>("CashText");
        // Twelve levels, with LevelTime 60, 70, …, 170 and RewardCashAmount 100, 200, …, 1200. The
        // tests see level 1 as a 60 s clock (LevelClock) and a 100 cash reward (10 → 110 in
        // FinishWon).
        play.LevelTime = Enumerable.Range(0, 12).Select(i => 60 + 10 * i).ToArray();
        play.RewardCashAmount = Enumerable.Range(1, 12).Select(i => 100 * i).ToArray();
        // Controls starts hidden, and Pause is its child, so Pause is clickable only once the
        // countdown shows Controls.
        play.Controls = Make("Controls", false);
        Button("Pause", play.pausebuttonclicked, true, play.Controls);
        // Every dialog gets its own Restart and Home with the same names. Program.Click picks
        // whichever one is active.
        GameObject Dialog(string name)
        {
            var dialog = Make(name, false);
            Button("Restart", complete.RestartClicked, true, dialog);
            Button("Home", complete.HomeClicked, true, dialog);
            return dialog;
        }
        play.PauseDialouge = Dialog("PauseDialog");
        play.CompleteDialog = Dialog("CompleteDialog");
        // Only the complete dialog offers Next.
        Button("Next", complete.NextClicked, true, play.CompleteDialog);
        play.FailDialog = Dialog("FailDialog");
        play.completeImg = Make("CompleteImage", false);
        play.failedImg = Make("FailedImage", false);
        foreach (var name in new[] { "winerSoundEffect", "LoseAudioEffect", "PauseMenuSound" })
            Make<AudioSource>(name);

        // Only Point1 starts active. Each point gets the checkPoint tag and a Collider, because
        // Engine.Touch refuses objects without an enabled Collider.
        Make<LevelsHandlerScript>("LevelsHandler").Points = Numbered("Point", 1, 3, i => i == 1, g =>
        {
            g.tag = "checkPoint";
            g.AddComponent<Collider>();
        });
        // All four cars start inactive. ManagerScript's Awake activates one of them, and Load
        // wakes it because the Manager object itself is active.
        Make<ManagerScript>("Manager").Cars = Numbered("Car", 1, 4, i => false, g =>
        {
            Car(g, "Player");
            g.AddComponent<pointScript>();
        });
        var ai = Make("AICar");
        Car(ai, "AICar");
        ai.AddComponent<RCC_AIBrakeZone>();
        // Both AI controllers start disabled; LevelStart expects them enabled once the countdown
        // ends.
        ai.AddComponent<RCC_CarControllerV3>().enabled = false;
        ai.AddComponent<RCC_AICarController>().enabled = false;
        var finish = Make("Finish");
        finish.AddComponent<Collider>();
        finish.AddComponent<FinalPositionScript>();
    }

    static void Car(GameObject car, string tag)
    {
        // The tag is what Program.Named falls back to, so "touch Player …" and "touch AICar …"
        // reach these cars.
        car.tag = tag;
        car.AddComponent<Collider>();
        car.AddComponent<Rigidbody>();
    }
}

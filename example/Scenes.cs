// The host's part of the scene files: builds the story scene, "MainMenu" and "GP" from the real scripts of
// src/, with their fields set as the scene files set them. Art (sprites, materials, clips) is blank placeholders.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Engine calls each builder while it is building, so SetActive sends no OnEnable during
/// construction. After the builder returns, Engine enables the active roots.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This is the name under which the story scene is registered and first loaded by
    /// Commands.Start.
    /// </summary>
    public const string Story = "Storyline";
    public const string StoryText = "The city banned street racing. One driver did not listen. Win ten stunt tracks and earn your garage.";

    // Plain data for the ten levels.
    public static readonly int[] CoinGoals = { 3, 3, 4, 4, 5, 5, 6, 6, 7, 8 };
    /// <summary>
    /// These arrays parallel CoinGoals: index i is level i + 1. BuildGP reads both for its ten
    /// levels, so each must keep ten entries.
    /// </summary>
    public static readonly float[] Timers = { 60, 60, 70, 70, 80, 80, 90, 90, 100, 120 };

    public static void Register()
    {
        // Registration must come before the first frame loads a scene. AddScene overwrites by
        // name, so registering again only replaces the builders.
        Engine.AddScene(Story, BuildStory);
        Engine.AddScene("MainMenu", BuildMainMenu);
        Engine.AddScene("GP", BuildGP);
    }

    /// <summary>
    /// Every node joins Engine.Objects when constructed, so creation order here is the order Find
    /// searches and Show prints. The parent is set before SetActive, so a node under an inactive
    /// parent stays inactive in the hierarchy.
    /// </summary>
    static GameObject Node(string name, GameObject parent = null, bool active = true)
    {
        GameObject node = new GameObject(name);
        if (parent != null)
            node.transform.parent = parent.transform;
        node.SetActive(active);
        return node;
    }

    /// <summary>
    /// The Text starts empty, and the scripts given it fill it in.
    /// </summary>
    static Text Label(string name, GameObject parent)
    {
        return Node(name, parent).AddComponent<Text>();
    }

    /// <summary>A button named after the method it calls, bound to that method as a scene file binds it.</summary>
    static GameObject Button(GameObject parent, MonoBehaviour target, string method, bool interactable = true)
    {
        // The node is named after the method, which is how "click playButton" finds it. Same-named
        // buttons such as BackButton on several panels are told apart only by which panel is
        // active, because Find skips inactive objects and takes the first match.
        GameObject node = Node(method, parent);
        Button button = node.AddComponent<Button>();
        button.interactable = interactable;
        // The delegate binds the method on this target instance by name. A name with no matching
        // parameterless method makes CreateDelegate throw here, while the scene is still being
        // built.
        button.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method));
        return node;
    }

    static void Buttons(GameObject parent, MonoBehaviour target, params string[] methods)
    {
        foreach (string method in methods)
            Button(parent, target, method);
    }

    static void BuildStory()
    {
        // The storyline manager, its text, its close button and its loading panel are all roots.
        // Only the loading panel starts inactive.
        StorylineManager story = Node("StorylineManager").AddComponent<StorylineManager>();
        story.storylineText = Label("StoryText", null);
        story.storylineStatements = StoryText;
        Button(null, story, "CloseStoryLine");
        story.LoadingPanel = Node("LoadingPanel", null, false);
    }

    static void BuildMainMenu()
    {
        GameObject manager = Node("GameManager");
        GameManagerMM menu = manager.AddComponent<GameManagerMM>();
        // The ad component sits on the same GameManager object, so buttons can target either
        // script there.
        UnityAdsForAdvertisment ads = manager.AddComponent<UnityAdsForAdvertisment>();
        menu.Asource = manager.AddComponent<AudioSource>();
        menu.Aclip = new AudioClip { name = "click" };
        menu.soundOn = new Sprite { name = "soundOn" };
        menu.soundOff = new Sprite { name = "soundOff" };
        // The menu's coin label is a root, visible whichever panel is open.
        menu.CoinText1 = Label("Coins", null);

        menu.MainMenuPanel = Node("MainMenuPanel");
        Buttons(menu.MainMenuPanel, menu, "playButton", "RateUs", "moreGames", "QuitButton", "My_CoinsGet", "playerprefsdelete");
        Button(menu.MainMenuPanel, ads, "GetExtraCoin");
        menu.sound = Button(menu.MainMenuPanel, menu, "SoundOnOff");
        // The sound button starts with the soundOn sprite, which Show prints as "sprite soundOn".
        menu.sound.AddComponent<Image>().sprite = menu.soundOn;

        menu.Players = Node("Players");
        menu.GaragePanel = Node("GaragePanel", null, false);
        GarageUpdation garage = menu.GaragePanel.AddComponent<GarageUpdation>();
        // The garage shares the menu's AudioSource and click clip instead of getting its own.
        garage.Asource = menu.Asource;
        garage.Aclip = menu.Aclip;
        garage.Garage = menu.GaragePanel;
        garage.CoinText = Label("GarageCoins", menu.GaragePanel);
        // Eight cars are created under Players, all inactive; the garage script gets the array to
        // work with.
        garage.CarsArray = new GameObject[8];
        for (int i = 0; i < 8; i++)
            garage.CarsArray[i] = Node("Car" + i, menu.Players, false);
        garage.LeftButton = Button(menu.GaragePanel, garage, "leftButton");
        garage.RightButton = Button(menu.GaragePanel, garage, "rightButton");
        // There are seven purchase buttons, one fewer than the cars: i = 0 gives Purchase1Func and
        // i = 6 gives Purchase7Func.
        garage.PurchaseButtons = new GameObject[7];
        for (int i = 0; i < 7; i++)
            garage.PurchaseButtons[i] = Button(menu.GaragePanel, garage, "Purchase" + (i + 1) + "Func");
        garage.GoButton = Button(menu.GaragePanel, garage, "goButton");
        Button(menu.GaragePanel, menu, "BackButton");

        // The chained assignment gives the menu and the garage the same panel object.
        menu.LevelSelectionPanel = garage.LevelSelectionPanel = Node("LevelSelectionPanel", null, false);
        LevelsUpdation levels = menu.LevelSelectionPanel.AddComponent<LevelsUpdation>();
        levels.levelButtons = new GameObject[10];
        // Level buttons start locked, so "click Level1" prints "Level1 is locked" until some
        // script sets interactable.
        for (int i = 0; i < 10; i++)
            levels.levelButtons[i] = Button(menu.LevelSelectionPanel, menu, "Level" + (i + 1), false);
        Buttons(menu.LevelSelectionPanel, menu, "BackButton", "My_levelsGet");
        Button(menu.LevelSelectionPanel, ads, "UnlockLevelAd");

        menu.QuitPanel = Node("QuitPanel", null, false);
        Buttons(menu.QuitPanel, menu, "QuitYes", "QuitNo");
        // The menu and the garage share one not-enough-price panel, whose own BackButton is the
        // only way out of it.
        menu.notEnoughPricePanel = garage.NotEnoughPrice = Node("NotEnoughPricePanel", null, false);
        Button(menu.notEnoughPricePanel, menu, "BackButton");
        menu.loadingScreen = Node("LoadingScreen", null, false);
    }

    static void BuildGP()
    {
        GameObject manager = Node("GameManager");
        GameManagerGP gp = manager.AddComponent<GameManagerGP>();
        UnityAdsForAdvertisment ads = manager.AddComponent<UnityAdsForAdvertisment>();
        manager.AddComponent<AudioSource>();
        // MobileControls is a root whose controller number Show prints, and gp keeps the reference
        // to it.
        gp.rccMobileButtonsScript = Node("MobileControls").AddComponent<RCC_MobileButtons>();
        GameObject mainCamera = Node("MainCamera");
        // Only the main camera starts active, and both cameras are handed to every car below.
        GameObject childCamera = Node("ChildCamera", null, false);

        GameObject hud = Node("HUD");
        // The timer object and its Text are the same node, as are the coin counter and its Text.
        gp.TimerObject = Node("Timer", hud);
        gp.TimerText = gp.TimerObject.AddComponent<Text>();
        gp.CoinsObject = Node("CoinCount", hud);
        gp.CoinText = gp.CoinsObject.AddComponent<Text>();
        gp.HealthSlider = Node("Health", hud).AddComponent<Slider>();
        gp.Gas = Node("Gas", hud);
        gp.Reverse = Node("Reverse", hud);
        Buttons(hud, gp, "PauseGameButton", "SettingsBtn");

        // The start panel is the only panel active when the scene loads; the pause, settings,
        // complete, fail, offer and loading panels start off.
        gp.StartPanel = Node("StartPanel");
        gp.StartMissionText = Label("MissionText", gp.StartPanel);
        Button(gp.StartPanel, gp, "startButton");

        gp.GamePausedPanel = Node("PausePanel", null, false);
        LevelPauseText pause = gp.GamePausedPanel.AddComponent<LevelPauseText>();
        pause.pauseText = Label("PauseText", gp.GamePausedPanel);
        Buttons(gp.GamePausedPanel, gp, "ResumeButton", "RestartButton", "MainmenuButton");

        gp.settingsPanel = Node("SettingsPanel", null, false);
        Buttons(gp.settingsPanel, gp, "tilt", "steering", "arrowbuttons", "playerprefsdel");

        gp.GameCompletePanel = Node("CompletePanel", null, false);
        PointsUpdation points = gp.GameCompletePanel.AddComponent<PointsUpdation>();
        // The complete panel's script gets a direct reference to the gameplay manager instead of
        // finding it.
        points.GameManagerGPScript = gp;
        points.winningText = Label("CompleteText", gp.GameCompletePanel);
        gp.TotalRewardOnComplete = Label("Reward", gp.GameCompletePanel);
        Buttons(gp.GameCompletePanel, gp, "NextButton", "RestartButton", "MainmenuButton");

        gp.GameFailPanel = Node("FailPanel", null, false);
        LevelfailText fail = gp.GameFailPanel.AddComponent<LevelfailText>();
        fail.failText = Label("FailText", gp.GameFailPanel);
        Buttons(gp.GameFailPanel, gp, "RestartButton", "MainmenuButton");

        gp.TimeRewardRewardedVideo = Node("TimeOfferPanel", null, false);
        Button(gp.TimeRewardRewardedVideo, ads, "GetExtraTime");
        // Canceladplay exists under both offer panels, so a click reaches whichever panel is
        // active. If both are active, the time panel wins because it was created first.
        Button(gp.TimeRewardRewardedVideo, gp, "Canceladplay");
        gp.HealthRewardRewardedVideo = Node("HealthOfferPanel", null, false);
        Button(gp.HealthRewardRewardedVideo, ads, "GetExtrahealth");
        Button(gp.HealthRewardRewardedVideo, gp, "Canceladplay");
        gp.LoadingPanel = Node("LoadingPanel", null, false);

        // Arrays are reference types, so gp holds these same instances, and any change made
        // through gp shows in Scenes.CoinGoals and Scenes.Timers.
        gp.coinstocollectarray = CoinGoals;
        gp.timerarray = Timers;
        gp.ObjectiveTextStrings = new string[10];
        pause.PauseTextStrings = new string[10];
        fail.FailTextStrings = new string[10];
        points.completeTextStrings = new string[10];
        gp.SkyboxMaterials = new Material[10];
        gp.Levels = new GameObject[10];
        gp.StartingPositions = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            string level = "Level " + (i + 1);
            // For i = 0 this gives "Level 1: collect 3 coins and reach the finish within 60
            // seconds."
            gp.ObjectiveTextStrings[i] = level + ": collect " + CoinGoals[i] + " coins and reach the finish within " + Timers[i] + " seconds.";
            pause.PauseTextStrings[i] = level + " paused";
            fail.FailTextStrings[i] = level + " failed";
            points.completeTextStrings[i] = level + " complete!";
            gp.SkyboxMaterials[i] = new Material { name = "Sky" + (i + 1) };
            // Each level root starts inactive, so its coins, finish and zones are invisible to
            // Find and to Touch until a script activates the level.
            gp.Levels[i] = Node("Level" + (i + 1), null, false);
            // Each level gets two coins beyond its goal: level 1 has Coin1 to Coin5 for a goal of
            // 3, and level 10 has 10 coins for a goal of 8.
            for (int c = 1; c <= CoinGoals[i] + 2; c++)
                Solid("Coin" + c, gp.Levels[i], "coin");
            Solid("Finish", gp.Levels[i], "levelcomplete");
            Solid("Obstacle", gp.Levels[i], "obstacles");
            Solid("GameOverZone", gp.Levels[i], "gameover");
            gp.StartingPositions[i] = Node("StartPoint", gp.Levels[i]).transform;
            // Start points are placed 100 apart along z: level 3 starts at (0, 2, 300).
            gp.StartingPositions[i].position = new Vector3(0, 2, 100 * (i + 1));
        }

        // Eight inactive cars each carry a Collider, an AudioSource, a PlayerManager and a
        // levelcompletetrigger. Touch finds a car only once one of them is active.
        gp.BikeModels = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject car = gp.BikeModels[i] = Node("Car" + i, null, false);
            car.AddComponent<Collider>();
            car.AddComponent<AudioSource>();
            PlayerManager player = car.AddComponent<PlayerManager>();
            player.GameManagerGPScript = gp;
            player.GameOverPanel = gp.GameFailPanel;
            player.GameCompletePanel = gp.GameCompletePanel;
            player.Gas = gp.Gas;
            player.Reverse = gp.Reverse;
            player.HealthSlider = gp.HealthSlider;
            player.MainCamera = mainCamera;
            player.ChildCamera = childCamera;
            car.AddComponent<levelcompletetrigger>();
        }
    }

    /// <summary>
    /// The Collider lets trigger and collide reach the object through Find, and the tag is the only
    /// thing that marks it as a coin, finish, obstacle or game-over zone.
    /// </summary>
    static void Solid(string name, GameObject level, string tag)
    {
        GameObject solid = Node(name, level);
        solid.tag = tag;
        solid.AddComponent<Collider>();
    }
}

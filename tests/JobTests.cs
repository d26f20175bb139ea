/*
 * Walks the example through each player task, one test per task, each starting from a fresh save
 * through Game.Start, Game.Menu or Game.Level and then feeding typed commands through Game.Run.
 * Within a test every Run goes on from the state the previous one left, so the order of clicks,
 * keys and waits is part of what is checked. Results are read from the scene name, which objects
 * are active, UI texts, the health slider, PlayerPrefs and Time.timeScale. Run also returns the
 * captured console output, which tests search for opened addresses, locked levels and shown ads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>One test a job of shared/jobs.md, in its order.</summary>
public class JobTests
{
    [Fact]
    public void Story_FirstStartTypesTheStoryAndCloseOpensTheMenu()
    {
        Game.Start();
        Game.Run("wait 1");
        // One second in, the story is only partly typed, so the test accepts a range of lengths
        // rather than one count.
        Assert.InRange(Game.Text("StoryText").Length, 22, 25);
        Game.Run("wait 4");
        // By five seconds in total the typing has finished and the full text is shown.
        Assert.Equal(Scenes.StoryText, Game.Text("StoryText"));
        Game.Run("click CloseStoryLine");
        Assert.Equal("MainMenu", Engine.SceneName);
        // The stored firstplay of 1 is the same key Game.Menu adds to skip the story.
        Assert.Equal(1, PlayerPrefs.GetInt("firstplay"));
    }

    [Fact]
    public void MainMenu_ShowsCoinsAndEscapeAndQuitButtonsSwitchPanels()
    {
        Game.Menu(("coins", 120));
        Assert.Equal("120", Game.Text("Coins"));
        // Escape switches between the main menu and the quit panel, so a second press returns to
        // the menu.
        Game.Run("key Escape");
        Assert.True(Game.Shown("QuitPanel") && !Game.Shown("MainMenuPanel"));
        Game.Run("key Escape");
        Assert.True(Game.Shown("MainMenuPanel") && !Game.Shown("QuitPanel"));
        // The quit button reaches the same panel as Escape, and QuitNo leads back.
        Game.Run("click QuitButton");
        Assert.True(Game.Shown("QuitPanel"));
        Game.Run("click QuitNo");
        Assert.True(Game.Shown("MainMenuPanel") && !Game.Shown("QuitPanel"));
    }

    [Fact]
    public void Sound_FlipsTheStoredSettingTheMuteAndTheSprite()
    {
        Game.Menu();
        // A stored Sound of 1 means off: one click stores 1, mutes the GameManager audio and swaps
        // the sprite, and a second click reverses all three.
        Game.Run("click SoundOnOff");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(Commands.Find<AudioSource>("GameManager").mute);
        Assert.Equal("soundOff", Commands.Find<UnityEngine.UI.Image>("SoundOnOff").sprite.name);
        Game.Run("click SoundOnOff");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.False(Commands.Find<AudioSource>("GameManager").mute);
        Assert.Equal("soundOn", Commands.Find<UnityEngine.UI.Image>("SoundOnOff").sprite.name);
    }

    [Fact]
    public void RateUsAndMoreGames_OpenTheStoreAddresses()
    {
        Game.Menu();
        // Only the start of each address is checked, so the ids after it are not fixed here.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Game.Run("click RateUs"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", Game.Run("click moreGames"));
    }

    [Fact]
    public void Garage_OpensOnCarZeroAndStepsThroughEightCars()
    {
        Game.Menu();
        Game.Run("click playButton");
        // The first car has no left button, and car 0 is playable without buying, so goButton
        // shows.
        Assert.True(Game.Shown("Car0") && Game.Shown("goButton") && !Game.Shown("leftButton"));
        Game.Run(Enumerable.Repeat("click rightButton", 7).ToArray());
        // Seven steps reach Car7, the last car, which has no right button; being unbought, it
        // shows its purchase button in place of goButton.
        Assert.True(Game.Shown("Car7") && Game.Shown("Purchase7Func") && !Game.Shown("goButton") && !Game.Shown("rightButton"));
        Game.Run("click leftButton");
        // Only the shown car and its own purchase button are active at any time.
        Assert.True(Game.Shown("Car6") && !Game.Shown("Car7") && Game.Shown("Purchase6Func") && !Game.Shown("Purchase7Func"));
    }

    [Fact]
    public void Buying_WorksWithTheExactPriceAndNotWithOneCoinLess()
    {
        Game.Menu(("coins", 749));
        Game.Run("click playButton", "click rightButton", "click Purchase1Func");
        // 749 - 499 = 250 is car 1's price, taken from the stored coins.
        Assert.Equal(499, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("carpurchased1"));
        Assert.True(Game.Shown("goButton") && !Game.Shown("Purchase1Func"));
        Game.Run("click rightButton", "click Purchase2Func");
        // With 499 coins car 2 cannot be bought, the garage and car are hidden behind the
        // not-enough panel, and nothing is stored.
        Assert.True(Game.Shown("NotEnoughPricePanel") && !Game.Shown("GaragePanel") && !Game.Shown("Car2"));
        Assert.Equal(0, PlayerPrefs.GetInt("carpurchased2"));
        Game.Run("click BackButton");
        // Back reopens the garage on car 0, which is why two right clicks are needed to reach car
        // 2 again.
        Assert.True(Game.Shown("GaragePanel") && Game.Shown("Car0"));
        // The purchase reads the coins from PlayerPrefs at click time, so setting them directly
        // works; 500 → 0 shows car 2 costs exactly 500.
        PlayerPrefs.SetInt("coins", 500);
        Game.Run("click rightButton", "click rightButton", "click Purchase2Func");
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.True(Game.Shown("goButton") && !Game.Shown("Purchase2Func"));
    }

    [Fact]
    public void Go_StoresTheShownCarAndOpensLevelSelection()
    {
        // Car 3 is marked as bought in the save, so goButton shows on it without a purchase.
        Game.Menu(("carpurchased3", 1));
        Game.Run("click playButton", "click rightButton", "click rightButton", "click rightButton", "click goButton");
        // goButton stores the shown car's index, which the level scene later uses to place the
        // car.
        Assert.Equal(3, PlayerPrefs.GetInt("car"));
        Assert.True(Game.Shown("LevelSelectionPanel") && !Game.Shown("GaragePanel") && !Game.Shown("Car3"));
    }

    [Fact]
    public void LevelSelection_OpensUnlockedLevelsAndStepsBackWithNoCarShown()
    {
        Game.Menu(("unlock", 1));
        Game.Run("click playButton", "click goButton");
        // With unlock at 1, Level3 is refused with a console message and the scene stays on the
        // menu.
        Assert.Contains("Level3 is locked", Game.Run("click Level3"));
        Assert.Equal("MainMenu", Engine.SceneName);
        Game.Run("click BackButton");
        Assert.True(Game.Shown("GaragePanel"));
        Game.Run(Enumerable.Repeat("click rightButton", 7).Append("click BackButton").ToArray());
        Assert.True(Game.Shown("MainMenuPanel"));
        // Leaving the garage from the last car back to the main menu must hide every car, 0 to 7.
        Assert.DoesNotContain(Enumerable.Range(0, 8), i => Game.Shown("Car" + i));
        Game.Run("click playButton", "click goButton", "click Level2");
        // Opening Level2 stores 1, the level number minus one, as unlocklevel before the GP scene
        // loads.
        Assert.Equal(1, PlayerPrefs.GetInt("unlocklevel"));
        Assert.Equal("GP", Engine.SceneName);
        Game.Menu(("unlock", 10));
        // With unlock at 10, building the selection must print no exception and leave Level10
        // clickable.
        Assert.DoesNotContain("Exception", Game.Run("click playButton", "click goButton"));
        Assert.True(Commands.Find<UnityEngine.UI.Button>("Level10").interactable);
    }

    [Fact]
    public void LevelStart_PlacesTheChosenCarAndFreezesUntilStart()
    {
        Game.Menu(("carpurchased7", 1), ("unlock", 2));
        Game.Run(Enumerable.Repeat("click rightButton", 7).Prepend("click playButton").Append("click goButton").ToArray());
        Game.Run("click Level3", "wait 1");
        // Single requires exactly one active object whose name starts with Car, so any other
        // active car fails the test.
        GameObject car = Engine.Objects.Single(o => o.name.StartsWith("Car") && o.activeInHierarchy);
        Assert.Equal("Car7", car.name);
        Assert.Equal(new Vector3(0, 2, 300), car.transform.position);
        Assert.StartsWith("Level 3: collect 4 coins", Game.Text("MissionText"));
        Assert.Equal("0 / 4", Game.Text("CoinCount"));
        // The one-second wait before start left the timer at 70 because the time scale is 0 until
        // startButton.
        Assert.Equal("70", Game.Text("Timer"));
        Assert.Equal("Sky3", RenderSettings.skybox.name);
        Assert.True(Game.Shown("Level3") && !Game.Shown("Level1"));
        Assert.Equal(5, Game.Health());
        Assert.Equal(0, Time.timeScale);
        Game.Run("click startButton", "wait 1");
        // After start, one second takes the timer from 70 to 69 and the start panel is gone.
        Assert.Equal("69", Game.Text("Timer"));
        Assert.False(Game.Shown("StartPanel"));
    }

    [Fact]
    public void Timer_WithNoAdReadyRunsOutAndFailsTheLevelAfterOneAndAHalfSeconds()
    {
        Game.Level(1);
        // With no ad ready, the timeout offers no extra time and goes straight to the fail path.
        Advertisement.isInitialized = false;
        Game.Run("wait 60.1");
        Assert.False(Game.Shown("TimeOfferPanel"));
        // The fail panel appears between 61.4 and 61.7 seconds in total, the window that brackets
        // the one-and-a-half-second delay.
        Game.Run("wait 1.3");
        Assert.False(Game.Shown("FailPanel"));
        Game.Run("wait 0.3");
        Assert.True(Game.Shown("FailPanel"));
        Assert.Equal("Level 1 failed", Game.Text("FailText"));
    }

    [Fact]
    public void CoinsAndFinish_CompleteTheLevelRewardAndUnlockTheNext()
    {
        Game.Level(1, ("coins", 10));
        Game.Run("trigger Coin1", "trigger Coin2", "trigger Coin3", "trigger Coin4");
        // Level 1 has four coins but needs three, and the count shows collected over needed.
        Assert.Equal("4 / 3", Game.Text("CoinCount"));
        Assert.False(Game.Shown("Coin1"));
        // After the finish the time scale drops to 0.33, and the complete panel appears between
        // 2.5 and 3.1 seconds.
        Game.Run("trigger Finish", "wait 2.5");
        Assert.Equal(0.33f, Time.timeScale);
        Assert.False(Game.Shown("CompletePanel"));
        Game.Run("wait 0.6");
        Assert.True(Game.Shown("CompletePanel"));
        Assert.Equal("Level 1 complete!", Game.Text("CompleteText"));
        Assert.Equal("54", Game.Text("Reward"));
        // The shown reward of 54 is added to the seeded 10, giving 64, and unlock rises from 0 to
        // 1.
        Assert.Equal(64, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("unlock"));
        Assert.False(Game.Shown("Finish"));
        Assert.Contains("Ad shown: interstitial", Game.Run("click NextButton"));
        Assert.True(Game.Shown("LevelSelectionPanel"));
    }

    [Fact]
    public void Damage_ObstacleCostsOneAndTheGameOverZoneFails()
    {
        Game.Level(1);
        Game.Run("collide Obstacle");
        // One obstacle hit takes health from 5 to 4.
        Assert.Equal(4, Game.Health());
        Game.Run("trigger GameOverZone", "wait 1.6");
        // The game-over zone empties health at once and fails the level within 1.6 seconds.
        Assert.Equal(0, Game.Health());
        Assert.True(Game.Shown("FailPanel"));
    }

    [Fact]
    public void Pause_ButtonsAndEscapeFreezeAndResume()
    {
        Game.Menu(("unlock", 1));
        Game.Run("click playButton", "click goButton", "click Level2", "key Escape", "click ResumeButton");
        // Pausing and resuming before startButton keeps the level frozen on the start panel.
        Assert.True(Game.Shown("StartPanel") && Time.timeScale == 0);
        Game.Run("key Escape", "key Escape");
        // Two Escapes before start open and close pause without unfreezing.
        Assert.True(Game.Shown("StartPanel") && !Game.Shown("PausePanel") && Time.timeScale == 0);
        Game.Run("click startButton", "click PauseGameButton");
        Assert.True(Game.Shown("PausePanel"));
        Assert.Equal("Level 2 paused", Game.Text("PauseText"));
        Assert.Equal(0, Time.timeScale);
        Game.Run("click ResumeButton");
        // After start, Resume sets the time scale back to 1, and Escape then toggles pause the
        // same way.
        Assert.True(!Game.Shown("PausePanel") && Time.timeScale == 1);
        Game.Run("key Escape");
        Assert.True(Game.Shown("PausePanel") && Time.timeScale == 0);
        Game.Run("key Escape");
        Assert.True(!Game.Shown("PausePanel") && Time.timeScale == 1);
    }

    [Fact]
    public void Offers_AdRewardsAddTimeAndRefillHealth()
    {
        Game.Level(1);
        Game.Run("wait 45.1");
        // At 45.1 seconds the time offer appears and freezes the level.
        Assert.True(Game.Shown("TimeOfferPanel") && Time.timeScale == 0);
        Game.Run("click GetExtraTime");
        // The extra-time reward sets the timer text to 45 and resumes.
        Assert.Equal("45", Game.Text("Timer"));
        Assert.True(!Game.Shown("TimeOfferPanel") && Time.timeScale == 1);
        Game.Run("collide Obstacle", "collide Obstacle", "collide Obstacle");
        // Three hits take health from 5 to 2, which brings up the health offer and freezes.
        Assert.True(Game.Shown("HealthOfferPanel") && Time.timeScale == 0);
        Game.Run("click GetExtrahealth");
        Assert.Equal(5, Game.Health());
        Assert.True(!Game.Shown("HealthOfferPanel") && Time.timeScale == 1);
    }

    [Fact]
    public void Offers_CancelGivesNoRewardAndTheOfferDoesNotComeBack()
    {
        Game.Level(1);
        Game.Run("collide Obstacle", "collide Obstacle", "collide Obstacle", "click Canceladplay", "wait 1");
        // Cancelling keeps health at 2 and resumes without a reward.
        Assert.Equal(2, Game.Health());
        Assert.True(!Game.Shown("HealthOfferPanel") && Time.timeScale == 1);
        Game.Run("wait 44.5", "click Canceladplay", "wait 1");
        // The time offer is cancelled too and does not return; the timer keeps running down to 14.
        Assert.Equal("14", Game.Text("Timer"));
        Assert.False(Game.Shown("TimeOfferPanel"));
    }

    [Fact]
    public void Settings_FreezeAndSetTheCarController()
    {
        Game.Level(1);
        foreach ((string button, int controller) in new[] { ("tilt", 1), ("steering", 2), ("arrowbuttons", 0) })
        {
            Game.Run("click SettingsBtn");
            Assert.True(Game.Shown("SettingsPanel") && Time.timeScale == 0);
            Game.Run("click " + button);
            // Each controller button stores its number on the mobile controls, closes settings and
            // unfreezes.
            Assert.Equal(controller, Commands.Find<RCC_MobileButtons>("MobileControls").controller);
            Assert.True(!Game.Shown("SettingsPanel") && Time.timeScale == 1);
        }
    }

    [Fact]
    public void Leaving_OpensTheMenuWhereTheButtonSaysAndShowsAds()
    {
        Game.Level(1);
        // Restarting from pause shows an interstitial and lands on level selection with time
        // running again.
        Assert.Contains("Ad shown: interstitial", Game.Run("click PauseGameButton", "click RestartButton"));
        Assert.True(Game.Shown("LevelSelectionPanel") && Time.timeScale == 1);
        // Leaving level selection shows a video ad, and goButton then opens level selection once
        // more.
        Assert.Contains("Ad shown: video", Game.Run("click BackButton"));
        Game.Run("click goButton", "click Level1", "click PauseGameButton");
        Assert.Contains("Ad shown: interstitial", Game.Run("click MainmenuButton"));
        Assert.True(Game.Shown("MainMenuPanel") && !Game.Shown("LevelSelectionPanel"));
    }

    [Fact]
    public void MenuRewards_AddCoinsAndUnlockLevels()
    {
        Game.Menu();
        Game.Run("click GetExtraCoin", "click My_CoinsGet");
        // The two coin rewards together give 100 coins from an empty save.
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Game.Run("click playButton", "click goButton", "click UnlockLevelAd");
        Assert.Equal(1, PlayerPrefs.GetInt("unlock"));
        // The unlock reward raises unlock from 0 to 1 and returns to the main menu, after which
        // Level2 is clickable.
        Assert.True(Game.Shown("MainMenuPanel") && !Game.Shown("LevelSelectionPanel"));
        Game.Run("click playButton", "click goButton");
        Assert.True(Commands.Find<UnityEngine.UI.Button>("Level2").interactable);
        Game.Run("click My_levelsGet");
        Assert.Equal(2, PlayerPrefs.GetInt("unlock"));
        Assert.True(Game.Shown("MainMenuPanel") && !Game.Shown("LevelSelectionPanel"));
    }

    [Fact]
    public void Reset_ClearsAllSavedProgressInTheMenuAndInTheLevel()
    {
        Game.Menu(("coins", 300), ("unlock", 4));
        Game.Run("click playerprefsdelete");
        // A key read with a default of -1 comes back as -1 only when it is absent, which shows the
        // menu reset removed it.
        Assert.All(new[] { "coins", "unlock", "firstplay" }, key => Assert.Equal(-1, PlayerPrefs.GetInt(key, -1)));
        Game.Level(1, ("coins", 300));
        Game.Run("click SettingsBtn", "click playerprefsdel");
        // The reset in the level's settings clears unlocklevel as well as coins and firstplay.
        Assert.All(new[] { "coins", "unlocklevel", "firstplay" }, key => Assert.Equal(-1, PlayerPrefs.GetInt(key, -1)));
    }
}

/*
 * Checks branches that the job tests do not reach: a returning player skipping the story, sound
 * muted from the stored setting at scene start, a finish with too few coins, and a finish on a
 * level already below the unlock progress. Each starts from a fresh save through the same Game
 * helpers.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void Story_LaterStartOpensTheMenuAfterHalfASecond()
    {
        Game.Start(("firstplay", 1));
        Game.Run("wait 0.4");
        Assert.Equal(Scenes.Story, Engine.SceneName);
        // A returning player sees an empty story for about half a second before the menu loads.
        Assert.Equal("", Game.Text("StoryText"));
        Game.Run("wait 0.2");
        Assert.Equal("MainMenu", Engine.SceneName);
    }

    [Fact]
    public void Sound_StoredOffMutesTheMenuAndThePlaySceneAtTheirStart()
    {
        Game.Menu(("Sound", 1));
        Assert.True(Commands.Find<AudioSource>("GameManager").mute);
        Game.Run("click playButton", "click goButton", "click Level1");
        // A stored Sound of 1 mutes the menu audio and, in the level, the car's audio too.
        Assert.True(Commands.Find<AudioSource>("GameManager").mute && Commands.Find<AudioSource>("Car0").mute);
    }

    [Fact]
    public void Finish_WithTooFewCoinsFailsTheLevel()
    {
        Game.Level(1, ("coins", 10));
        Game.Run("trigger Coin1", "trigger Coin2", "trigger Finish", "wait 1.6");
        Assert.True(Game.Shown("FailPanel"));
        Assert.False(Game.Shown("CompletePanel"));
        // Two of three coins fail the level at the finish, and no reward is added.
        Assert.Equal(10, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void Finish_OfALowerLevelKeepsTheUnlockAndALaterTimeoutShowsNoFailPanel()
    {
        Game.Level(1, ("unlock", 2));
        Game.Run("trigger Coin1", "trigger Coin2", "trigger Coin3", "trigger Finish", "wait 3.1");
        Assert.True(Game.Shown("CompletePanel"));
        // Finishing level 1 leaves the higher unlock of 2 as it was.
        Assert.Equal(2, PlayerPrefs.GetInt("unlock"));
        Advertisement.isInitialized = false;
        Game.Run("key Escape", "key Escape", "wait 61");
        Assert.Equal(1, Time.timeScale);
        // After the level is complete the timer keeps going below zero, yet no fail panel appears.
        Assert.Equal("-", Game.Text("Timer").Substring(0, 1));
        Assert.False(Game.Shown("FailPanel"));
    }
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

// The engine's state is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example as a player would: its scene builders and its typed commands.</summary>
static class Game
{
    /// <summary>A new start of the program with this save, on the story scene.</summary>
    public static void Start(params (string key, int value)[] save)
    {
        PlayerPrefs.DeleteAll();
        foreach ((string key, int value) in save)
            PlayerPrefs.SetInt(key, value);
        Advertisement.isInitialized = false;
        Commands.Start();
    }

    /// <summary>A later start, past the story to the main menu.</summary>
    public static void Menu(params (string key, int value)[] save)
    {
        Start(save.Append(("firstplay", 1)).ToArray());
        Run("wait 0.6");
    }

    /// <summary>From the menu with car 0 into level N, past the start panel.</summary>
    public static void Level(int level, params (string key, int value)[] save)
    {
        Menu(save);
        Run("click playButton", "click goButton", "click Level" + level, "click startButton");
    }

    public static string Run(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in lines)
                Commands.Run(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static bool Shown(string name)
    {
        return Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);
    }

    public static string Text(string name)
    {
        return Commands.Find<Text>(name).text;
    }

    public static float Health()
    {
        return Commands.Find<Slider>("Health").value;
    }
}

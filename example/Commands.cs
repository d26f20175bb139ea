// The host's input: typed commands press the scene's buttons, keys and triggers, and each runs one frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each command acts, then runs exactly one frame of FrameTime, except a blank line, which does
/// nothing, and wait, which runs only its own frames.
/// </summary>
public static class Commands
{
    /// <summary>
    /// These are real seconds per simulated frame, so wait 1 runs 1 / 0.02 = 50 frames.
    /// </summary>
    public const float FrameTime = 0.02f;

    /// <summary>Registers the scenes and loads the first one, the story scene.</summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Story);
        // The load only takes effect at the start of a frame, so this frame builds the story scene
        // and then sends its Start and Update.
        Engine.Frame(FrameTime);
    }

    public static void Run(string line)
    {
        // Null separators split on whitespace, and the limit 2 keeps the rest of the line as one
        // argument, inner spaces included. For example, "click  Level 1" gives "click" and "Level
        // 1".
        string[] words = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                Click(argument);
                break;
            case "key":
                if (Enum.TryParse(argument, out KeyCode key))
                    Engine.PressKey(key);
                else
                    Console.WriteLine("No key named " + argument);
                break;
            case "wait":
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                    Console.WriteLine("wait takes a number of seconds");
                // A failed parse leaves seconds at 0, so no frame runs. Math.Round rounds halves
                // to even: 0.01 / 0.02 = 0.5 gives 0 frames, while 1.5 / 0.02 = 75 gives 75.
                for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
                    Engine.Frame(FrameTime);
                // Returning instead of breaking keeps wait from adding one more frame after its
                // own.
                return;
            case "trigger":
            case "collide":
                Touch(argument, words[0] == "trigger");
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Commands: click NAME, key Escape, wait SECONDS, trigger NAME, collide NAME, show");
                break;
        }
        // Every other case runs a frame here, even the help text, so loads, invokes and coroutines
        // started by the command advance.
        Engine.Frame(FrameTime);
    }

    /// <summary>The component T of the active object of that name, or null.</summary>
    public static T Find<T>(string name)
    {
        // Objects inactive in the hierarchy are skipped. Among objects sharing a name, the first
        // one in creation order that has a T wins.
        return Engine.Objects.Where(o => o.name == name && o.activeInHierarchy)
            .Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    static void Click(string name)
    {
        Button button = Find<Button>(name);
        if (button == null)
            Console.WriteLine("No active button named " + name);
        else if (!button.interactable)
            Console.WriteLine(name + " is locked");
        else
            button.onClick.Invoke();
    }

    /// <summary>The active car enters the trigger of, or runs into, the object; both sides get the message.</summary>
    static void Touch(string name, bool trigger)
    {
        // The car is the first active object with a PlayerManager, and its own Collider is needed.
        // The ?. gives null when no PlayerManager is active.
        Collider car = UnityEngine.Object.FindObjectOfType<PlayerManager>()?.GetComponent<Collider>();
        Collider other = Find<Collider>(name);
        if (car == null || other == null)
            Console.WriteLine(car == null ? "No active car" : "No active object named " + name);
        else if (trigger)
        {
            // Both sides get the message, each with the other's Collider, and each Collision wraps
            // the other side's object.
            car.gameObject.SendMessage("OnTriggerEnter", other);
            other.gameObject.SendMessage("OnTriggerEnter", car);
        }
        else
        {
            car.gameObject.SendMessage("OnCollisionEnter", new Collision(other.gameObject));
            other.gameObject.SendMessage("OnCollisionEnter", new Collision(car.gameObject));
        }
    }

    static void Show()
    {
        Console.WriteLine("Scene " + Engine.SceneName + ", timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        // Only roots are listed here, and Print walks their children itself, so each object is
        // printed once.
        foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null))
            Print(root, 1);
    }

    static void Print(GameObject node, int depth)
    {
        // An object switched off by itself is skipped with its whole subtree, so its active
        // children never print either.
        if (!node.activeSelf)
            return;
        string line = new string(' ', 2 * depth) + node.name;
        Text text = node.GetComponent<Text>();
        Slider slider = node.GetComponent<Slider>();
        Button button = node.GetComponent<Button>();
        AudioSource audio = node.GetComponent<AudioSource>();
        Image image = node.GetComponent<Image>();
        RCC_MobileButtons controls = node.GetComponent<RCC_MobileButtons>();
        if (text != null)
            line += " text \"" + text.text + "\"";
        if (slider != null)
            line += " slider " + slider.value.ToString(CultureInfo.InvariantCulture) + "/" + slider.maxValue.ToString(CultureInfo.InvariantCulture);
        if (button != null)
            line += button.interactable ? " [button]" : " [button, locked]";
        if (audio != null)
            line += audio.mute ? " audio (muted)" : " audio";
        if (image != null)
            line += " sprite " + image.sprite?.name;
        if (controls != null)
            line += " controller " + controls.controller;
        // The position is shown only when it is not the origin. A StartPoint at (0, 2, 100) adds "
        // at (0.00, 2.00, 100.00)".
        if (!node.transform.position.Equals(default(Vector3)))
            line += " at " + node.transform.position;
        Console.WriteLine(line);
        for (int i = 0; i < node.transform.childCount; i++)
            Print(node.transform.GetChild(i).gameObject, depth + 1);
    }
}

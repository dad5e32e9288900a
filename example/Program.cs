/*
 * Runs the game as a text console on the stub's Engine loop: Start makes Scenes.Build the scene
 * builder and loads build index 0, then Main handles one line at a time until input ends or
 * Engine.quit is set, printing Show after each line. Command turns a line into axis values, key
 * states, a button click or a number of frames, and Show reads back what the active scene
 * displays. The tests call Start and Command directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static UnityEngine.Object;

/// <summary>The start: loads scene 0, then runs one command a line and prints what a player would see.</summary>
public static class Program
{
    /// <summary>
    /// Maps short command words to the axis names Input.GetAxis reads; a value stays set until
    /// another command changes it.
    /// </summary>
    private static readonly Dictionary<string, string> axisWords = new()
    {
        ["h"] = "Horizontal", ["v"] = "Vertical", ["rot"] = "Rotation", ["lt"] = "Left Trigger", ["rt"] = "Right Trigger"
    };

    public static void Main()
    {
        Start();
        Console.WriteLine(Show());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
            Console.WriteLine(Engine.quit ? "quit" : Show());
        }
    }

    public static void Start()
    {
        Engine.buildScene = Scenes.Build;
        Engine.Load(0);
    }

    public static void Command(string line)
    {
        // The appended empty string fills words[1] on a one-word line; no branch accepts it, so
        // "run" alone is reported as unreadable.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
        if (axisWords.TryGetValue(words[0], out var axis) && float.TryParse(words[1], out var value))
            Engine.axes[axis] = value;
        else if (words[0] is "press" or "hold" or "release" && Enum.TryParse<KeyCode>(words[1], true, out var key))
        {
            // A key-down is recorded only when the key was not already held, and Engine.Frame
            // clears it after one frame, so GetKeyDown sees it once.
            if (words[0] == "release")
                Engine.held.Remove(key);
            else if (Engine.held.Add(key))
                Engine.down.Add(key);
            // press holds the key for exactly one frame, then releases it.
            if (words[0] == "press")
            {
                Engine.Frame();
                Engine.held.Remove(key);
            }
        }
        // A button's click reaches the scene's script that has its public method.
        else if (words[0] == "click" && Engine.Scripts(false).FirstOrDefault(s => s.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null) is { } script)
        {
            // Disabled scripts count too, and DeclaredOnly skips inherited methods such as
            // Button.Select; the frame after the call lets a scene load that the method asked for
            // take effect.
            Engine.Send(script, words[1]);
            Engine.Frame();
        }
        else if (words[0] == "run" && int.TryParse(words[1], out var frames))
            for (int i = 0; i < frames && !Engine.quit; i++)
                Engine.Frame();
        else
            Console.WriteLine($"can't read \"{line}\" (the README lists the commands)");
    }

    private static string Shows(GameObject shown) => shown.activeSelf ? "shows" : "hidden";

    /// <summary>
    /// Scene 0 shows the controls panel, a scene holding a SelectLevel lists its buttons and
    /// shadows, and any other scene is read as a level through the texts Scenes.Level stored.
    /// </summary>
    public static string Show()
    {
        var scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
        var text = $"scene {scene}, selected: {Engine.selected?.gameObject.name ?? "none"}\n";
        if (scene == 0)
            return text + "controls panel " + Shows(FindObjectOfType<MainMenu>().controller);
        var select = FindObjectOfType<SelectLevel>();
        if (select != null)
            return text + string.Join("\n", new[] { select.level1, select.level2, select.level3, select.level4, select.level5, select.level6 }
                .Select(b => $"{b.gameObject.name}: {b.colors.normalColor}")) + $"\nshadow alpha {select.ombra.color.a:F2}, all-done shadow {Shows(select.ombraColor)}";
        var hand = FindObjectOfType<DragAndDrop>();
        text += $"timer {Scenes.minutes.text} {Scenes.seconds.text}, lose panel {Shows(FindObjectOfType<Timer>().lose)}, timeScale {Time.timeScale}, "
            + $"MoveVelocity {hand.MoveVelocity}, RotationVelocity {hand.RotationVelocity}, pieces left {FindObjectOfType<NextLevel>().pieceses}\n"
            + $"hand {hand.GetComponent<SpriteRenderer>().sprite?.name ?? "none"} at {hand.transform.position}";
        foreach (var piece in GameObject.FindGameObjectsWithTag("pice").Select(p => p.GetComponent<PieceController>()))
            text += $"\n{piece.transform.parent.gameObject.name} at {piece.transform.position} angle {piece.transform.eulerAngles.z:F1}: "
                + (piece.isPlaced ? "placed" : piece.isSelected ? "held" : "free") + (piece.transform.GetChild(0).gameObject.activeSelf ? ", highlighted" : "");
        return text;
    }
}

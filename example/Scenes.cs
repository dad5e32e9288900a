/*
 * Builds each scene in code when Engine.Load passes a build index: 0 is the main menu, 1 the level
 * select, and any higher index is level index minus one, so index 2 is level 1. Make creates
 * named, placed objects, and Set fills fields by name through reflection, as a saved scene would.
 * The last level's timer texts stay in the static fields for Show and the tests.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The game's scenes by build index, made in code; fields set as Unity's loader sets them.</summary>
public static class Scenes
{
    public static Text seconds, minutes;

    public static void Build(int buildIndex)
    {
        if (buildIndex == 0)
        {
            var menu = Make("Main Menu").AddComponent<MainMenu>();
            menu.play = Make("Play").AddComponent<Button>();
            menu.back = KeyCode.Backspace;
            menu.controller = Make("Controls");
        }
        else if (buildIndex == 1)
        {
            var select = Make("Level Select").AddComponent<SelectLevel>();
            for (int i = 1; i <= 6; i++)
            {
                var button = Make("Level" + i).AddComponent<Button>();
                button.colors.normalColor = new Color(0.5f, 0.5f, 0.5f, 1);
                Set(select, "level" + i, button);
            }
            select.ombra = Make("ombra").AddComponent<Image>();
            select.ombra.color = new Color(0, 0, 0, 0.2f);
            select.ombraColor = Make("ombraColor");
            select.ombraColor.SetActive(false);
        }
        else
            Level(buildIndex - 1);
    }

    // Level n has n + 1 pieces in a row, each to be moved down onto its place, every other one turned 10 degrees clockwise.
    private static void Level(int level)
    {
        Make("Main Camera").AddComponent<Camera>();
        var hand = Make("Hand");
        hand.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1);
        hand.AddComponent<Rigidbody>();
        hand.AddComponent<SpriteRenderer>();
        var drag = hand.AddComponent<DragAndDrop>();
        Set(drag, "closeHand", new Sprite { name = "closed hand" });
        Set(drag, "openHand", new Sprite { name = "open hand" });
        drag.Drag = new AudioClip { name = "Drag" };
        drag.Drop = new AudioClip { name = "Drop" };
        hand.AddComponent<Movement>();

        // This gives level + 1 pieces; for level 1, pieces 1 and 2 start at (-6, 2) and (-4, 2),
        // each straight above its place at y = -2.
        for (int i = 0; i <= level; i++)
        {
            var root = Make("Piece" + (i + 1), null, -6 + 2 * i, 3 - level % 3);
            // Movement on the root and Rotation on the tagged child start disabled; the tests see
            // both enabled only while the piece is held.
            root.AddComponent<Movement>().enabled = false;
            var piece = Make("pice", root);
            piece.tag = "pice";
            piece.AddComponent<BoxCollider>();
            piece.AddComponent<Rigidbody>();
            piece.AddComponent<AudioSource>();
            piece.AddComponent<Rotation>().enabled = false;
            var place = Make("Place" + (i + 1), null, -6 + 2 * i, -2).transform;
            // Odd i gives 350 degrees, so every second piece needs a ten-degree clockwise turn to
            // fit; even i gives 0.
            place.eulerAngles = new Vector3(0, 0, i % 2 * 350);
            piece.AddComponent<PieceController>().target = place;
            Make("Highlight", piece).SetActive(false);
        }

        var timerObject = Make("Timer");
        timerObject.AddComponent<AudioSource>();
        var timer = timerObject.AddComponent<Timer>();
        Set(timer, "SecondTimerGame", seconds = Make("Seconds").AddComponent<Text>());
        Set(timer, "MinutTimeGame", minutes = Make("Minutes").AddComponent<Text>());
        seconds.text = ": 59";
        minutes.text = "1";
        timer.lose = Make("Lose");
        timer.lose.SetActive(false);
        timer.LoseSound = new AudioClip { name = "Lose" };
        timer.Next = KeyCode.Return;
        Make("Pause Menu").AddComponent<AllBotton>();
        Make("Next Level").AddComponent<NextLevel>();
    }

    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var made = new GameObject(name);
        // Position is set before the parent, and the parent setter keeps world position, so a
        // child lands on its parent's position and x and y go unused.
        made.transform.position = parent == null ? new Vector3(x, y, 0) : parent.transform.position;
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>
    /// Non-public fields are included, so private serialized fields can be filled; a name the type
    /// lacks gives GetField null and the call throws.
    /// </summary>
    private static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
}

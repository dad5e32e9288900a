/*
 * Plays the game end to end through Program.Command on the stub's Engine, checking scenes,
 * buttons, piece positions and printed sound lines. The constructor, which xUnit runs before each
 * test, resets static state that would otherwise carry over between tests, captures console output
 * for Count and loads the main menu. HandOnPiece2 and AssertHeld name the steps and checks that
 * most level tests share.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The game's jobs, played through the start's scenes and commands on the stand-in's player loop.</summary>
public class GameTests
{
    private readonly StringWriter output = new();

    public GameTests()
    {
        SelectLevel.completed = new bool[6];
        SelectLevel.insert = false;
        Time.timeScale = 1;
        Cursor.visible = true;
        Engine.axes.Clear();
        Engine.quit = false;
        Console.SetOut(output);
        Program.Start();
    }

    private static void Do(params string[] lines) => Array.ForEach(lines, Program.Command);
    private static int Scene => SceneManager.GetActiveScene().buildIndex;
    private static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    /// <summary>
    /// Tagged pieces come in creation order, so n = 1 is the leftmost, at x = -6.
    /// </summary>
    private static PieceController Piece(int n) => GameObject.FindGameObjectsWithTag("pice")[n - 1].GetComponent<PieceController>();
    private int Count(string text) => output.ToString().Split('\n').Count(line => line.Contains(text));

    /// <summary>
    /// From scene 0, opens level 1, holds the stick left for 64 frames and up for the first 32 of
    /// them, then lets go.
    /// </summary>
    private static void HandOnPiece2() => Do("click Play", "click Level1", "h -1", "v 1", "run 32", "v 0", "run 32", "h 0");

    private static void AssertHeld(bool held, PieceController piece)
    {
        // Holding means all of these at once: the closed-hand sprite, the piece selected, its
        // Highlight child shown, Rotation on, and Movement on its root; dropping reverses every
        // one.
        Assert.Equal((held ? "closed hand" : "open hand", held, held, held, held), (Find<DragAndDrop>().GetComponent<SpriteRenderer>().sprite.name,
            piece.isSelected, piece.transform.GetChild(0).gameObject.activeSelf, piece.GetComponent<Rotation>().enabled, piece.GetComponentInParent<Movement>().enabled));
    }

    [Fact]
    public void MainMenu()
    {
        Assert.False(Cursor.visible);
        Assert.Equal("Play", Engine.selected.gameObject.name);
        // Backspace, the menu's back key, hides the controls panel; Quit sets Engine.quit, but
        // Command keeps working, so Play can still be clicked.
        Do("hold Backspace", "run 1", "release Backspace", "click Quit");
        Assert.False(Find<MainMenu>().controller.activeSelf);
        Assert.True(Engine.quit);
        Do("click Play");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void LevelSelectOpensLevelsAndBuildsUpProgress()
    {
        Do("click Play");
        Assert.Equal("Level1", Engine.selected.gameObject.name);
        // Level 2 is marked done by hand. Its button must turn white with a green selection while
        // level 1's does not, and one done level puts the shadow alpha at 0.3 instead of the built
        // 0.2.
        SelectLevel.completed[1] = true;
        for (int i = 1; i <= 6; i++)
        {
            Do("click Level" + i);
            Assert.Equal(i + 1, Scene);
            Do("press Escape");
        }
        var select = Find<SelectLevel>();
        Assert.Equal((Color.white, Color.green), (select.level2.colors.normalColor, select.level2.colors.selectedColor));
        Assert.NotEqual(Color.white, select.level1.colors.normalColor);
        Assert.Equal(0.3f, select.ombra.color.a, 3);
        Assert.False(select.ombraColor.activeSelf);
        Array.Fill(SelectLevel.completed, true);
        Do("click Level1", "press Escape");
        Assert.True(Find<SelectLevel>().ombraColor.activeSelf);
    }

    [Fact]
    public void BothTriggersGrabAndLettingEitherGoDrops()
    {
        HandOnPiece2();
        Do("lt 1", "run 1");
        Assert.False(Piece(2).isSelected);
        Do("rt 1", "run 1");
        AssertHeld(true, Piece(2));
        // The hand now overlaps piece 1 too, yet letting go of the right trigger drops only piece
        // 2, printing one Drag line and one Drop line.
        Do("h -1", "run 24", "h 0", "rt 0", "run 2"); // over piece 1 too
        AssertHeld(false, Piece(2));
        Assert.Equal((1, 1), (Count("sound: Drag"), Count("sound: Drop")));
        Do("press Escape");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void StickMovesHandAndHeldPieceAndDropsAStepOffTheScreen()
    {
        HandOnPiece2();
        Do("lt 1", "rt 1", "run 1", "v -1", "run 16", "lt 0", "v 1", "run 100");
        // The hand goes up from y = 1 until the step to y = 5, the viewport's edge, which is dropped whole.
        Assert.Equal((new Vector3(-4, 1, 0), new Vector3(-6, 2, 0), new Vector3(-4, 4.9375f, 0)),
            (Piece(2).transform.position, Piece(1).transform.position, Find<DragAndDrop>().transform.position));
    }

    [Fact]
    public void RotationAxisTurnsHeldPieceClockwise()
    {
        HandOnPiece2();
        Do("lt 1", "rt 1", "run 1", "rot 1", "run 16");
        // Sixteen frames at rot 1 turn the piece one degree clockwise, which the stub's
        // eulerAngles wraps from -1 to 359.
        Assert.Equal(359f, Piece(2).transform.eulerAngles.z, 3);
    }

    [Fact]
    public void PiecesDroppedOnTheirPlacesFinishTheLevel()
    {
        HandOnPiece2();
        Do("lt 1", "rt 1", "run 1", "v -1", "run 32", "lt 0", "run 1");
        Assert.False(Piece(2).isPlaced);
        Do("lt 1", "run 33", "lt 0", "run 1");
        Assert.False(Piece(2).isPlaced); // on its place, not at its angle
        // At one degree per 16 frames, 158 frames turn the piece 9.875 degrees clockwise, to
        // 350.125. That is within 5 of its place's 350, so the drop snaps it to exactly 350. The
        // next line then tries to carry it up, and the assert shows it stays placed.
        Do("lt 1", "v 0", "rot 1", "run 158", "lt 0", "run 1");
        Do("rot 0", "lt 1", "v 1", "run 16", "lt 0");
        Assert.Equal((true, false, new Vector3(-4, -2, 0), 350f), (Piece(2).isPlaced, Piece(2).isSelected, Piece(2).transform.position, Piece(2).transform.eulerAngles.z));
        Assert.False(SelectLevel.completed[0]);

        // Placing piece 1, the last one, marks completed[0] for build index 2 and stops the timer.
        Do("h -1", "v 0", "run 32", "h 0", "v 1", "run 48", "lt 1", "run 1", "v -1", "run 64", "lt 0", "run 1");
        Assert.Equal((true, true, false), (Piece(1).isPlaced, SelectLevel.completed[0], Find<Timer>().isRunning));
        Do("press Escape");
        var select = Find<SelectLevel>();
        Assert.Equal((Color.white, Color.green, 0.3f), (select.level1.colors.normalColor, select.level1.colors.selectedColor, select.ombra.color.a));
    }

    [Fact]
    public void TimerRunsOutOnceAndOnlyThenNextOpensLevelSelect()
    {
        Do("click Play", "click Level1", "run 15");
        Assert.Equal(": 58", Scenes.seconds.text);
        Do("press Return", "run 928");
        Assert.Equal((2, "0"), (Scene, Scenes.minutes.text));
        Assert.False(Find<Timer>().lose.activeSelf);
        Do("run 950");
        var hand = Find<DragAndDrop>();
        Assert.Equal((false, true), (Find<Timer>().isRunning, Find<Timer>().lose.activeSelf));
        Assert.Equal((0f, 0f), (hand.MoveVelocity, hand.RotationVelocity));
        // Hundreds of frames ran after the timer ended, yet the lose sound printed once.
        Assert.Equal(1, Count("sound: Lose"));
        Do("press Return");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void PauseResumeRestartAndNextLevel()
    {
        Do("click Play", "click Level1", "click Pause", "run 16");
        var timer = Find<Timer>();
        var hand = Find<DragAndDrop>();
        Assert.Equal((0f, false, 0f, 0f), (Time.timeScale, timer.isRunning, hand.MoveVelocity, hand.RotationVelocity));
        Assert.Equal(": 59", Scenes.seconds.text);
        Do("click Resume", "run 16");
        Assert.Equal((1f, true, 1f, 1f), (Time.timeScale, timer.isRunning, hand.MoveVelocity, hand.RotationVelocity));
        // Restart reloads scene 2 as new objects: a fresh Timer, the seconds text back at : 59 and
        // timeScale at 1.
        Do("click Pause", "click Restart");
        Assert.Equal((2, 1f, ": 59"), (Scene, Time.timeScale, Scenes.seconds.text));
        Assert.NotSame(timer, Find<Timer>());
        Do("click NextLevel");
        Assert.Equal(1, Scene);
    }
}

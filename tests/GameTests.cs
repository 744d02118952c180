/*
 * Drives the game through the host's typed commands and, where timing matters, through engine
 * frames and held keys, then checks what the game printed. Each test restarts through Play, which
 * points the console at a fresh writer, resets the stored tries and volume in DataHolder, starts
 * the host and types its commands. Type returns only the text printed since it was called, so one
 * test can check several stages of play in turn. Level starts Level1 with its opening dialogue
 * already answered, and Frames and Press step the engine without a typed command.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game runs on one static engine, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, each from the start through the host's typed commands,
/// then the grid's rules.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Opens the level list, plays Level1, clicks through the robot's opening lines and picks the
    /// first answer, so that moves are unlocked before the test's own commands run.
    /// </summary>
    private static readonly string[] Intro = { "levels", "play Level1", "click", "click", "click", "click", "answer1", "click", "click" };
    /// <summary>
    /// Replaced on every Play; Type reads the same writer, so it must be called after Play in each
    /// test.
    /// </summary>
    private StringWriter output;

    /// <summary>
    /// Starts the game afresh and types the commands; returns what it printed.
    /// </summary>
    private string Play(params string[] commands)
    {
        // The engine and DataHolder are static and outlive each test, so everything a test checks
        // has to be reset here.
        output = new StringWriter();
        Console.SetOut(output);
        // Three tries and a stored volume of 5 are what the assertions expect; a volume of 5 shows
        // as music volume 0.05.
        DataHolder.tries = 3;
        DataHolder.volume = 5;
        Host.Start();
        return Type(commands);
    }

    private string Type(params string[] commands)
    {
        // Output written before this call is skipped: if 120 characters were already printed, the
        // slice [120..] returns only what these commands added.
        var start = output.GetStringBuilder().Length;
        foreach (var command in commands)
            Host.Do(command);
        return output.ToString()[start..];
    }

    /// <summary>
    /// Level1 with its opening dialogue answered.
    /// </summary>
    private string Level(params string[] commands) => Play(Intro.Concat(commands).ToArray());

    /// <summary>
    /// Steps the game in game time with no typed command, for anything that runs over frames, such
    /// as gates, moves in progress or the video.
    /// </summary>
    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    /// <summary>
    /// The key stays held for every frame of the count. Input.GetKeyDown reports it only while the
    /// previous frame's set lacks the key, and GetAxisRaw reports it on each held frame.
    /// </summary>
    private static void Press(KeyCode key, int frames)
    {
        Input.SetKey(key, true);
        Frames(frames);
        Input.SetKey(key, false);
    }

    [Fact]
    public void BootKeepsTheMusicAndOpensTheMenuAtTheStoredVolume()
    {
        var shown = Play("show");
        // The menu opens after boot, and the music object carries the stored volume of 5 as 0.05.
        Assert.Contains("scene Menu", shown);
        Assert.Contains("Music (0, 0, 0) volume 0.05", shown);
    }

    [Fact]
    public void MenuSetsTheVolumeOpensItsPanelsStartsALevelAndQuits()
    {
        // Before the settings panel is open, the volume command is refused.
        Assert.Contains("volume 50: not on screen", Play("volume 50"));
        var shown = Type("settings", "volume 50", "show");
        Assert.Contains("Music (0, 0, 0) volume 0.5", shown);
        Assert.Contains("Volume (0, 0, 0) value 50", shown);
        // Setting the slider to 50 also stores 50 in DataHolder.volume.
        Assert.Equal(50, DataHolder.volume);
        shown = Type("close", "levels", "show");
        Assert.DoesNotContain("CloseButton", shown);
        Assert.Contains("Levels (0, 0, 0)", shown);
        Assert.Contains("scene Level1", Type("play Level1", "show"));
        Assert.Contains("quit", Play("exit"));
    }

    [Fact]
    public void AnArrowMovesBothWorldsOneCellMirroredAndTheEdgeRefuses()
    {
        // Left from x 0 is refused at the edge, so neither player moves. The lower player starts
        // at (3, -9.5, 3).
        var shown = Level("left", "show");
        Assert.Contains("UpPlayer (0, 0.5, 0)", shown);
        Assert.Contains("DownPlayer (3, -9.5, 3)", shown);
        // Ten frames with the arrow held leave the step in progress; fourteen more finish it, with
        // the lower player mirrored one cell to the left.
        Press(KeyCode.RightArrow, 10);
        Assert.Matches(@"UpPlayer \(.*\) isRun True", Type("show"));
        Press(KeyCode.RightArrow, 14);
        shown = Type("show");
        Assert.Contains("UpPlayer (1, 0.5, 0) isRun False facing 90", shown);
        Assert.Contains("DownPlayer (2, -9.5, 3) isRun False facing 270", shown);
        Assert.Contains("Hologram (2, 0.5, 3) isRun False facing 270", shown);
        // The hologram's cell moves with it on the upper grid, and crossing the lab block keeps it.
        Assert.Contains("UpPlayer (3, 0.5, 3)", Type("right", "up", "up", "up", "right", "show"));
        // Walking back across the lab block's cell leaves the block at (1, 0.5, 0).
        Assert.Contains("LabBlock (1, 0.5, 0)", Type("left", "left", "down", "down", "show"));
    }

    [Fact]
    public void WalkingIntoTheLabBlockPushesItAndItsSynchroObstacle()
    {
        // Moving up into the lab block's cell pushes the block and its obstacle on the lower grid
        // one cell along z.
        var shown = Level("right", "up", "show");
        Assert.Contains("UpPlayer (1, 0.5, 0)", shown);
        Assert.Contains("LabBlock (1, 0.5, 2)", shown);
        Assert.Contains("SynchroObstacle (3, -9.5, 2)", shown);
        // Further pushes stop at the grid's end: the warning is logged, the block stays at z 3 and
        // the player stops one cell behind it.
        shown = Type("up", "up", "up", "up", "show");
        Assert.Contains("Warning: Out or range exception", shown);
        Assert.Contains("LabBlock (1, 0.5, 3)", shown);
        Assert.Contains("UpPlayer (1, 0.5, 2)", shown);
    }

    [Fact]
    public void TheUpperPlayerPushesTheStoneWhereGroundLies()
    {
        // The stone moves from the player's way to z 2 because ground lies there.
        var shown = Level("up", "show");
        Assert.Contains("UpPlayer (0, 0.5, 1)", shown);
        Assert.Contains("Stone (0, 0.5, 2)", shown);
    }

    [Fact]
    public void APlateIsLitWhileThePlayerStandsOnItAndKnowsWhoStandsThere()
    {
        Assert.Contains("Plate 0,0 (0, 0, 0) material PlateLit", Level("show"));
        var shown = Type("right", "show");
        // Carriage returns are stripped so the newline after "Plate" matches on any platform,
        // telling the unlit material apart from PlateLit.
        Assert.Contains("Plate 0,0 (0, 0, 0) material Plate\n", shown.Replace("\r", ""));
        Assert.Contains("Plate 1,0 (1, 0, 0) material PlateLit", shown);
        // The plate keeps a reference to whatever stands on it, checked here through its object's
        // name.
        var plate = Engine.objects.First(o => o.name == "Plate 1,0").GetComponent<Plate>();
        Assert.Equal("UpPlayer", plate.onPlate.gameObject.name);
    }

    [Fact]
    public void SpaceSwitchesTheWorldUnderTheVideoAndMovesWaitForTheUpperView()
    {
        // While the opening dialogue is running, space leaves the upper view in place.
        Assert.Contains("UpCamera", Play("levels", "play Level1", "space", "show"));
        Level();
        // One frame with space held, then one more frame, so that the switch has run and the video
        // is still showing.
        Press(KeyCode.Space, 1);
        Frames(1);
        var shown = Type("show");
        Assert.Contains("Video", shown);
        Assert.Contains("DownCamera", shown);
        Assert.Contains("Sun", shown);
        Assert.DoesNotContain("PointLight", shown);
        // A move typed during the switch does nothing, and once the video ends the view is the
        // lower one, so space is needed again before a move goes through.
        shown = Type("right", "show");
        Assert.DoesNotContain("Video", shown);
        Assert.Contains("UpPlayer (0, 0.5, 0)", shown);
        shown = Type("space", "right", "show");
        Assert.Contains("UpCamera", shown);
        Assert.Contains("UpPlayer (1, 0.5, 0)", shown);
    }

    [Fact]
    public void TheOpeningDialogueTypesCompletesAndAnswersThenUnlocksMoves()
    {
        var line = "Hello. I am the lab robot, and I will watch you walk both worlds today.";
        // The first line is still being typed out, and the right arrow does not move the player
        // during dialogue.
        var shown = Play("levels", "play Level1", "right", "show");
        Assert.Contains("DialogueText (0, 0, 0) text \"Hello. I am", shown);
        Assert.DoesNotContain(line, shown);
        Assert.Contains("UpPlayer (0, 0.5, 0)", shown);
        // A click completes the line that is being typed; the next click shows the following line.
        Assert.Contains(line, Type("click", "show"));
        Assert.Contains("text \"Your twin walks below.\"", Type("click", "show"));
        shown = Type("click", "click", "show");
        Assert.Contains("Answer1 (-1, -1, 0) text \"Yes\"", shown);
        Assert.Contains("Answer2 (1, -1, 0) text \"No\"", shown);
        // Choosing the second answer gives a different reply and robot sprite, and the answer
        // buttons are removed.
        shown = Type("answer2", "show");
        Assert.Contains("text \"Too late.\"", shown);
        Assert.Contains("sprite RobotSad", shown);
        Assert.DoesNotContain("Answers", shown);
        shown = Type("click", "click", "right", "show");
        Assert.DoesNotContain("Dialogue", shown);
        Assert.Contains("UpPlayer (1, 0.5, 0)", shown);
    }

    [Fact]
    public void GatesOpenBeforeTheUiAndCloseBeforeTheNextScene()
    {
        // With no commands, Play only boots to the menu; Engine.Load then opens Level1 directly,
        // with two tries set beforehand.
        Play();
        DataHolder.tries = 2;
        Engine.Load("Level1");
        // Five frames in, the gates are still shown and the lamps are not; after thirty more
        // frames the gates are gone and the user interface is up.
        Frames(5);
        var shown = Type("show");
        Assert.Contains("LeftGate", shown);
        Assert.DoesNotContain("Lamps", shown);
        Frames(30);
        shown = Type("show");
        Assert.DoesNotContain("LeftGate", shown);
        Assert.Contains("Lamps", shown);
        Assert.Contains("SmallSheet", shown);
        // Three moves right end the level; the mouse press answers the closing dialogue, and the
        // gates close before the next scene loads.
        Type("right", "right", "right", "click");
        Press(KeyCode.Mouse0, 1);
        Frames(5);
        shown = Type("show");
        Assert.Contains("scene Level1", shown);
        Assert.Contains("LeftGate", shown);
        Assert.DoesNotContain("Lamps", shown);
        Frames(30);
        Assert.Contains("scene Level2", Type("show"));
    }

    [Fact]
    public void WinningResetsTriesAndLoadsTheNextLevelThenTheMenu()
    {
        Play();
        DataHolder.tries = 1;
        Engine.Load("Level1");
        // Fifty frames let the gates open before the winning moves are typed.
        Frames(50);
        var shown = Type("right", "right", "right", "show");
        Assert.Contains("text \"Well done.\"", shown);
        Assert.Contains("sprite RobotProud", shown);
        shown = Type("click", "click", "show");
        Assert.Contains("scene Level2", shown);
        // Winning puts the tries back to 3, whatever was left.
        Assert.Equal(3, DataHolder.tries);
        Assert.Contains("Lamp3", shown);
        // The level list and play commands are skipped because Level2 is already open; winning it
        // leads back to the menu.
        shown = Type(Intro.Skip(2).Concat(new[] { "right", "right", "right", "click", "click", "show" }).ToArray());
        Assert.Contains("scene Menu", shown);
    }

    [Fact]
    public void EachLossPutsOutALampAndTheLossAfterTheLastReturnsToTheMenu()
    {
        // This route loses: the hologram ends at (0, 0.5, 2) and a lamp goes out.
        var shown = Level("right", "right", "up", "right", "show");
        Assert.Contains("Hologram (0, 0.5, 2)", shown);
        Assert.Contains("text \"That cost a lamp.\"", shown);
        Assert.DoesNotContain("DontDestroyOnLoad", shown);
        Assert.DoesNotContain("Lamp3", shown);
        shown = Type("click", "click", "show");
        Assert.Contains("Lamp2", shown);
        Assert.DoesNotContain("Lamp3", shown);
        Assert.DoesNotContain("Dialogue", shown);
        Assert.Equal(2, DataHolder.tries);
        // Each further loss puts out one more lamp, until none remain and the tries reach 0.
        shown = Type("up", "up", "click", "click", "show");
        Assert.Contains("Lamp1", shown);
        Assert.DoesNotContain("Lamp2", shown);
        shown = Type("up", "up", "click", "click", "show");
        Assert.DoesNotContain("Lamp1", shown);
        Assert.Equal(0, DataHolder.tries);
        // A loss with no lamps left shows the dark robot; its dialogue returns to the menu and the
        // tries are reset to 3.
        shown = Type("up", "up", "show");
        Assert.Contains("text \"No lamps left.\"", shown);
        Assert.Contains("sprite RobotDark", shown);
        Assert.Contains("scene Menu", Type("click", "click", "show"));
        Assert.Equal(3, DataHolder.tries);
    }

    [Fact]
    public void ThePaperSheetShowsWhatIsWrittenAndBlocksMovesAndSwitching()
    {
        // While the big sheet is open, moves and space are ignored and the written text is shown.
        var shown = Level("sheet", "right", "space", "write hello", "show");
        Assert.Contains("SheetText (0, 0, 0) text \"hello\"", shown);
        Assert.Contains("UpPlayer (0, 0.5, 0)", shown);
        Assert.Contains("UpCamera", shown);
        Assert.DoesNotContain("SmallSheet", shown);
        // Closing the sheet lets moves work again.
        shown = Type("closesheet", "right", "show");
        Assert.DoesNotContain("BigSheet", shown);
        Assert.Contains("UpPlayer (1, 0.5, 0)", shown);
    }

    [Fact]
    public void EscapeOpensThePauseMenuThatResumesOrGoesBackToTheMenu()
    {
        Assert.Contains("GameMenu", Level("esc", "show"));
        Assert.DoesNotContain("GameMenu", Type("resume", "show"));
        Assert.Contains("scene Menu", Type("esc", "menu", "show"));
    }

    [Fact]
    public void TheOldSchemeMovesOneCellAKeyOnlyOntoGround()
    {
        // The old scheme uses height 1 and a mirrored lower world; left from the edge is refused.
        var shown = Play("levels", "play Old", "left", "show");
        Assert.Contains("UpPlayer (0, 1, 0)", shown);
        Assert.Contains("DownPlayer (2, -9, 2)", shown);
        Assert.Contains("Hologram (2, 1, 2)", shown);
        shown = Type("right", "up", "show");
        Assert.Contains("UpPlayer (1, 1, 1)", shown);
        Assert.Contains("DownPlayer (1, -9, 1)", shown);
        Assert.Contains("Hologram (1, 1, 1)", shown);
    }

    [Fact]
    public void AnOccupiedCellRefusesThePlayer()
    {
        // The second move up is refused because the cell ahead is taken, and the lower player does
        // not move either.
        var shown = Level("up", "up", "show");
        Assert.Contains("UpPlayer (0, 0.5, 2)", shown);
        Assert.Contains("DownPlayer (3, -9.5, 2)", shown);
    }

    [Fact]
    public void AWorldWithoutAPlayerFails()
    {
        Play();
        // The scene is registered under a new name, with a field and a start plate but no player
        // object.
        SceneManager.scenes["NoPlayer"] = () =>
        {
            var plate = new GameObject("Plate");
            plate.AddComponent<BoxCollider>();
            Host.Add<GameField>(new GameObject("World"), "width", 1, "length", 1, "startPlate", plate.AddComponent<Plate>());
        };
        Engine.Load("NoPlayer");
        // One frame is enough for the field to fail, and the exception's message appears in the
        // captured output.
        Frames(1);
        Assert.Contains("Exception: Player not found", output.ToString());
    }
}

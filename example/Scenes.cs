// The game's scenes, built in code as their scene files would lay them out; art is blank
// placeholders with names.
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public static partial class Host
{
    /// <summary>
    /// Height of the lower world; the upper one stands at 0.
    /// </summary>
    private const float Down = -10;

    static Host()
    {
        Application.quitting += () =>
        {
            quit = true;
            Console.WriteLine("quit");
        };
        Scene("Boot", BootScene);
        Scene("Menu", MenuScene);
        Scene("Level1", () => LevelScene("Level2"));
        Scene("Level2", () => LevelScene("Menu"));
        Scene("Old", OldScene);
    }

    private static void Scene(string name, Action build) => SceneManager.scenes[name] = () =>
    {
        buttons.Clear();
        build();
    };

    private static void BootScene()
    {
        var music = Obj("Music", 0, 0, 0);
        var source = music.AddComponent<AudioSource>();
        Add<AudioCtrl>(music, "m_AudioSource", source);
        Add<Music>(music, "music", source);
        Add<DontDestroy>(Obj("DontDestroy", 0, 0, 0), "objs", new[] { music });
    }

    private static void MenuScene()
    {
        var root = Obj("Menu", 0, 0, 0);
        var settings = Obj("Settings", 0, 0, 0, root, false);
        var levels = Obj("Levels", 0, 0, 0, root, false);
        var slider = Obj("Volume", 0, 0, 0, settings).AddComponent<Slider>();
        var menu = Add<Menu>(root, "Settings", settings, "Levels", levels, "volume", slider);
        Button("settings", Obj("SettingsButton", 0, 1, 0, root), _ => menu.openSettings());
        Button("levels", Obj("LevelsButton", 0, 0, 0, root), _ => menu.OpenLevels());
        Button("exit", Obj("ExitButton", 0, -1, 0, root), _ => menu.Exit());
        Button("close", Obj("CloseButton", 0, -1, 0, settings), _ => menu.closeSettings());
        Button("volume", slider.gameObject, value =>
        {
            slider.value = float.Parse(value, CultureInfo.InvariantCulture);
            menu.changeVolume();
        });
        foreach (var scene in new[] { "Level1", "Level2", "Old" })
            Button("play " + scene, Obj(scene, 0, 0, 0, levels), _ => menu.StartGame(scene));
    }

    /// <summary>
    /// Two 4 by 4 grids of the same layout. Upper: player at 0,0, stone at 0,1, lab block at 1,1,
    /// death plate at 0,2 (the player reaches it by up, up; the hologram by right, right, up, right),
    /// win plate at 3,0, hologram at 3,3. Lower: player at 3,3, the lab block's synchro obstacle at
    /// 3,1.
    /// </summary>
    private static void LevelScene(string nextLevel)
    {
        var manage = Obj("GameManage", 0, 0, 0).AddComponent<GameManage>();
        var synchro = Block("SynchroObstacle", 3, Down, 1).AddComponent<Obstacle>();
        Add<MovableLabObstacle>(Block("LabBlock", 1, 0, 1), "synchroObj", synchro);
        var upWorld = Add<GameField>(Obj("UpWorld", 0, 0, 0), "width", 4, "length", 4, "worldType", WorldType.Up);
        var downWorld = Add<GameField>(Obj("DownWorld", 0, Down, 0), "width", 4, "length", 4, "worldType", WorldType.Down);
        var plateMaterial = new Material { name = "Plate" };
        var plates = new Plate[4, 4];
        for (int j = 0; j < 4; j++)
            for (int i = 0; i < 4; i++)
            {
                plates[i, j] = i == 3 && j == 0 ? Plate<WinPlate>("", i, 0, j, plateMaterial)
                    : i == 0 && j == 2 ? Plate<DeathPlate>("", i, 0, j, plateMaterial)
                    : Plate<Plate>("", i, 0, j, plateMaterial);
                var downPlate = Plate<Plate>("Down", i, Down, j, plateMaterial);
                if (i == 0 && j == 0)
                    Set(downWorld, "startPlate", downPlate);
            }
        Set(upWorld, "startPlate", plates[0, 0]);
        var upPlayer = Mover<Player>("UpPlayer", 0, 0, 0);
        Add<ChangePlateColor>(upPlayer.gameObject, "materialIN", new Material { name = "PlateLit" }, "materialEXIT", plateMaterial);
        var downPlayer = Mover<Player>("DownPlayer", 3, Down, 3);
        var hologram = Mover<PlayerHologram>("Hologram", 3, 0, 3);
        Add<Stone>(Block("Stone", 0, 0, 1, true), "whatisGround", (LayerMask)LayerMask.GetMask("Plate"));

        var video = Obj("Video", 0, 0, 0, null, false);
        video.AddComponent<VideoPlayer>().length = 1;
        Add<CameraChangeWorld>(Obj("CameraChangeWorld", 0, 0, 0), "upCamera", Obj("UpCamera", 1.5f, 6, -3),
            "downCamera", Obj("DownCamera", 1.5f, Down + 6, -3, null, false), "sun1", Obj("Sun", 0, 10, 0, null, false),
            "pointLight", Obj("PointLight", 1.5f, 3, 1.5f), "videoPlayer", video);

        var canvas = Obj("Canvas", 0, 0, 0);
        var ui = Obj("UI", 0, 0, 0, canvas, false);
        var lamps = Obj("Lamps", 0, 2, 0, ui);
        GameObject lamp1 = Obj("Lamp1", 0, 0, 0, lamps), lamp2 = Obj("Lamp2", 1, 0, 0, lamps), lamp3 = Obj("Lamp3", 2, 0, 0, lamps);
        var dialogueObj = Obj("Dialogue", 0, 0, 0, ui, false);
        var text = Obj("DialogueText", 0, 0, 0, dialogueObj).AddComponent<TextMeshProUGUI>();
        var robot = Obj("Robot", -1, 0, 0, dialogueObj).AddComponent<Image>();
        var answers = Obj("Answers", 0, -1, 0, dialogueObj, false);
        var answer1 = Obj("Answer1", -1, 0, 0, answers).AddComponent<TextMeshProUGUI>();
        var answer2 = Obj("Answer2", 1, 0, 0, answers).AddComponent<TextMeshProUGUI>();
        var dialogue = Add<Dialogue>(dialogueObj, "text", text,
            "linesStart", new[] { "Hello. I am the lab robot, and I will watch you walk both worlds today.", "Your twin walks below.", "Ready?" },
            "linesFirst", new[] { "Good. Find the plate.", "Mind the red ones." },
            "linesSecond", new[] { "Too late.", "Walk anyway." },
            "winLines", new[] { "Well done.", "On to the next room." },
            "loseLines", new[] { "That cost a lamp.", "Again." },
            "deathLines", new[] { "No lamps left.", "Back to the start." },
            "firstAnswer", "Yes", "secondAnswer", "No", "TextSpeed", 0.05f, "ButtonPanel", answers,
            "Button1", answer1, "Button2", answer2, "speech", dialogueObj.AddComponent<AudioSource>(), "nextLevel", nextLevel,
            "robot", robot, "robotSprite", Art("Robot"), "robotFirstAnswerSprite", Art("RobotGlad"),
            "robotSecondAnswerSprite", Art("RobotSad"), "robotLoseSprite", Art("RobotAngry"),
            "robotWinSprite", Art("RobotProud"), "robotDeathSprite", Art("RobotDark"));
        var lampsScript = Add<Lamps>(lamps, "lamp1", lamp1, "lamp2", lamp2, "lamp3", lamp3, "dialogue", dialogue);
        Button("answer1", answer1.gameObject, _ => dialogue.ChooseFirst());
        Button("answer2", answer2.gameObject, _ => dialogue.ChooseSecond());

        var sheet = Obj("PaperSheet", 2, -2, 0, canvas, false);
        var mini = Obj("SmallSheet", 0, 0, 0, sheet);
        var big = Obj("BigSheet", -2, 2, 0, sheet, false);
        var input = Obj("SheetInput", 0, -1, 0, big).AddComponent<TextMeshProUGUI>();
        var paper = Add<PaperSheet>(sheet, "text", Obj("SheetText", 0, 0, 0, big).AddComponent<TextMeshProUGUI>(),
            "inputText", input, "mini", mini, "big", big);
        Button("sheet", mini, _ => paper.Open());
        Button("write", input.gameObject, typed =>
        {
            input.text = typed;
            paper.ChangeText();
        });
        Button("closesheet", big, _ => paper.Close());

        var gameMenu = Obj("GameMenu", 0, 0, 0, canvas, false).AddComponent<GameMenu>();
        Button("resume", gameMenu.gameObject, _ => gameMenu.CloseGameMenu());
        Button("menu", gameMenu.gameObject, _ => gameMenu.BackToMenu());

        var gatesObj = Obj("Gates", 1.5f, 5, -2);
        var gates = Add<Gates>(gatesObj, "left", Obj("LeftGate", 0, 0, -1.95823f, gatesObj), "right", Obj("RightGate", 0, 0, 0, gatesObj),
            "UI", ui, "PaperSheet", sheet);

        Set(manage, "UpWorld", upWorld, "DownWorld", downWorld, "UpPlayer", upPlayer, "DownPlayer", downPlayer,
            "Hologram", hologram, "gameMenu", gameMenu, "moveCoolDown", 0.5f);
        Set(dialogue, "gates", gates);
        foreach (var plate in plates)
            if (plate is WinPlate)
                Set(plate, "dialogue", dialogue);
            else if (plate is DeathPlate)
                Set(plate, "lamps", lampsScript);
    }

    /// <summary>
    /// Three ground blocks a side in each world; the hologram stands on the upper ground.
    /// </summary>
    private static void OldScene()
    {
        foreach (var height in new[] { 0f, Down })
            for (int j = 0; j < 3; j++)
                for (int i = 0; i < 3; i++)
                {
                    var block = Obj((height == 0 ? "Ground " : "DownGround ") + i + "," + j, i, height, j);
                    block.layer = LayerMask.NameToLayer("Ground");
                    Box(block, 0.9f, 0.9f, 0.9f);
                }
        Add<GameFieldOld>(Obj("GameFieldOld", 0, 0, 0), "playerUp", Obj("UpPlayer", 0, 1, 0).AddComponent<PlayerOld>(),
            "playerDown", Obj("DownPlayer", 2, Down + 1, 2).AddComponent<PlayerOld>(), "hologram", Obj("Hologram", 2, 1, 2).AddComponent<PlayerOld>(),
            "whatisGround", (LayerMask)LayerMask.GetMask("Ground"), "canMove", true);
    }

    private static Sprite Art(string name) => new Sprite { name = name };

    private static T Plate<T>(string world, int i, float height, int j, Material material) where T : Plate, new()
    {
        var go = Obj(world + typeof(T).Name + " " + i + "," + j, i, height, j);
        go.layer = LayerMask.NameToLayer("Plate");
        Box(go, 0.9f, 0.1f, 0.9f, true);
        go.AddComponent<MeshRenderer>().material = material;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A block standing on the cell at x, z of the world whose plates are at height.
    /// </summary>
    private static GameObject Block(string name, float x, float height, float z, bool isTrigger = false)
    {
        var go = Obj(name, x, height + 0.5f, z);
        Box(go, 0.8f, 0.8f, 0.8f, isTrigger);
        return go;
    }

    private static T Mover<T>(string name, float x, float height, float z) where T : Component, new()
    {
        var go = Obj(name, x, height + 0.5f, z);
        go.AddComponent<Animator>();
        Box(go, 0.6f, 1, 0.6f);
        go.AddComponent<Rigidbody>();
        return go.AddComponent<T>();
    }
}

// The host's part, which the Unity editor and player would play: builds the three scenes out of the
// real scripts, feeds them keys, touches and clicks read from standard input, runs the frames and
// prints one line of what the screen shows after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Reads commands until standard input ends or a script has called Application.Quit. The quit
    /// flag is checked before each read, so the command that quits still gets its line printed.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
    }

    // Starts with scene 0, as Unity does.
    public static void Start()
    {
        Application.quit = false;
        Engine.Load(0, Build);
    }

    /// <summary>
    /// Only the first word decides the kind of command. "touch Y" sets one new touch at x 0 and
    /// height Y. "play" and "help" call the ui method of that name when the scene has a ui. A whole
    /// number runs that many frames, and a KeyCode name is held for the next frame.
    /// </summary>
    public static string Run(string command)
    {
        var words = command.Split(' ');
        int frames = 1;
        if (words[0] == "touch")
            Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(0, float.Parse(words[1], CultureInfo.InvariantCulture)) } };
        else if ((words[0] == "play" || words[0] == "help") && Object.FindObjectOfType<ui>() is ui buttons)
            Engine.Call(buttons, words[0]);
        else if (!int.TryParse(command, out frames) && Enum.TryParse(command, out KeyCode key))
            Input.keys.Add(key);
        // A failed int.TryParse leaves frames at 0, so a key, an empty line or an unknown word
        // runs one frame, as do "0" and negative numbers. Engine.Frame clears keys and touches
        // after every frame, so they act in the first frame only.
        for (int i = 0; i < Math.Max(frames, 1) && !Application.quit; i++)
            Engine.Frame();

        // The line starts with the scene index, adds the Player's height to two decimals only
        // where a Player exists (for example "height 0.5"), then adds every non-empty Text.
        var shown = new List<string> { "scene " + Engine.scene };
        var player = Object.FindObjectOfType<Player>();
        if (player != null)
            shown.Add("height " + player.transform.position.y.ToString("0.##", CultureInfo.InvariantCulture));
        // Texts come in the order their components were added, so the order of Label calls in
        // Build fixes the order that the tests match with StartsWith and EndsWith.
        shown.AddRange(Engine.Components<Text>().Select(t => t.text).Where(t => t != ""));
        if (Application.quit)
            shown.Add("quit");
        return string.Join(" | ", shown);
    }

    // The scenes of the build settings, with the values an editor would set: 0 the menu, 1 help, 2 the game.
    static void Build(int index)
    {
        var canvas = new GameObject("Canvas");
        Text Label(string text = "")
        {
            var t = canvas.AddComponent<Text>();
            t.text = text;
            return t;
        }
        if (index < 2)
        {
            Label(index == 0 ? "[Play]  [Help]" : "Up and Down move between lanes; dodge the obstacles, gems heal  [Play]");
            canvas.AddComponent<ui>();
            if (index == 0)
                canvas.AddComponent<TouchMenuInput>();
            return;
        }

        // The effects live 1 s and 0.5 s of game time, which is 60 and 30 frames at time scale 1
        // with the stub's 1/60 s frame.
        var effect = Prefab("Effect", 1);
        var moveEffect = Prefab("MoveEffect", 0.5f);
        var hitEffect = Prefab("HitEffect", 1);
        var rock = Prefab("Obstacle", 1, 1);
        rock.tag = "Obstacle";
        var o = rock.AddComponent<obstacle>();
        o.speed = 7;
        o.effect = hitEffect;
        o.SecondaryEffect = effect;
        var jewel = Prefab("Gem", 1, 1);
        var g = jewel.AddComponent<gem>();
        g.speed = 7;
        g.effect = hitEffect;
        g.SecondaryEffect = effect;

        var body = new GameObject("Player") { tag = "Player" };
        body.AddComponent<Collider2D>();
        body.AddComponent<AudioSource>();
        var p = body.AddComponent<Player>();
        // The tests expect the player to rest at heights 3, 0 and -3 and to cover 30/60 = 0.5 a
        // frame, so one lane change of 3 takes 6 frames.
        p.Yincrement = 3;
        p.speed = 30;
        p.maxHeight = 3;
        p.minHeight = -3;
        p.effect = effect;
        p.MoveEffect = moveEffect;
        p.paus = Label("Press P to Pause");
        p.restart = Label("Press R to Restart");
        p.exit = Label("Press E to Exit");
        p.healthDisplay = Label();
        p.scoreDisplay = Label();
        p.InstructionsText = Label();
        p.LeftHint = Label();
        p.RightHint = Label();
        p.congrats = Label();
        p.GameOver = Label();
        p.Score = Label();
        p.HighScore = Label();
        p.Tap = Label();
        p.end = Label();

        p.scoreBoard = new GameObject("ScoreBoard");
        // At x -10 with a box 20 high, the board meets any size-1 thing that scrolls left past x
        // -9 in every lane, since overlap needs centres less than (1+1)/2 = 1 apart.
        p.scoreBoard.transform.position = new Vector2(-10, 0);
        p.scoreBoard.AddComponent<Collider2D>().size = new Vector2(1, 20);
        p.scoreBoard.AddComponent<scoreManager>();

        var s = new GameObject("Spawner").AddComponent<spawner>();
        s.transform.position = new Vector2(10, 0);
        s.startTimeBtwSpawn = 2;
        s.decreaseTime = 0.05f;
        var rocks = Prefab("Pattern");
        rocks.AddComponent<spawnPoint>().obstacle = rock;
        var gems = Prefab("Pattern");
        gems.AddComponent<spawnPoint>().obstacle = jewel;
        // Three of the four entries are the rock pattern; the tests reach the obstacle through
        // entry 0 and the gem through entry 3.
        s.obstaclePatterns = new[] { rocks, rocks, rocks, gems };

        var bg = new GameObject("Background").AddComponent<bgrepeat>();
        bg.speed = 2;
        bg.startX = 20;
        bg.endX = -20;
    }

    // A prefab: an object kept out of the scene; an effect when it has a lifetime, a thing to meet
    // when it has a collider's size.
    static GameObject Prefab(string name, float lifetime = 0, float size = 0)
    {
        var prefab = new GameObject(name);
        // The GameObject constructor enters every object into the scene. Taking the prefab out
        // keeps Frame from updating or colliding it and FindObjectOfType from finding it, while
        // Instantiate can still copy it.
        Engine.objects.Remove(prefab);
        // A size takes precedence over a lifetime; with neither, the prefab is only a named
        // Transform.
        if (size > 0)
        {
            prefab.AddComponent<Collider2D>().size = new Vector2(size, size);
            prefab.AddComponent<AudioSource>();
        }
        else if (lifetime > 0)
            prefab.AddComponent<destroyer>().lifetime = lifetime;
        return prefab;
    }
}

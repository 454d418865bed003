// The start: does the engine's part. It lays out the menu (scene 0) and the game (scene 1) from the
// project's own classes, then runs frames on the commands it reads, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Prints the launch screen, then one screen per non-blank input line; it returns when standard
    /// input ends and ReadLine gives null.
    /// </summary>
    public static void Main()
    {
        Launch();
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.WriteLine(Run(line));
            }
        }
    }

    // A fresh launch: the PlayerPrefs file is all that is left of an earlier one.
    public static void Launch()
    {
        // Reset has to come first: it kills every object and clears pending timers and the
        // behaviours' private static fields, so a second Launch in the same process starts as
        // empty as the first.
        Engine.Reset();
        // Scene indexes follow this array: LoadScene(0) runs Menu and LoadScene(1) runs Play.
        SceneManager.Scenes = new Action[] { Menu, Play };
        SceneManager.LoadScene(0);
        // LoadScene only lays objects out; this frame gives them Awake and Start, so the first
        // screen already shows the menu set up.
        Engine.Frame();
    }

    // Runs one command and returns the screen after it. A tap or a button press takes one frame.
    public static string Run(string command)
    {
        // At most two parts come back: the word and everything after the first space, so
        // "RateButton com.example.game" passes "com.example.game" whole.
        string[] words = command.Trim().Split(' ', 2);
        if (words[0] == "wait")
        {
            // Seconds become a frame count at the current Step: at 60 frames a second "wait 0.5"
            // runs 30 frames, and "wait 0.02" rounds 1.2 to 1.
            for (int frames = (int)Math.Round(float.Parse(words[1]) / Engine.Step); frames > 0; frames--)
            {
                Engine.Frame();
            }
        }
        else if (words[0] == "tap" || Press(words[0], words.Length > 1 ? words[1] : ""))
        {
            // The key flag is set only for a tap and lasts one frame, because Engine.Frame clears
            // it at its end.
            Input.anyKeyDown = words[0] == "tap";
            Engine.Frame();
        }
        else
        {
            Console.WriteLine("unknown: " + words[0]);
        }
        return Screen();
    }

    // A button: the public method of that name on a behaviour of an active object.
    static bool Press(string name, string argument)
    {
        foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
        {
            // DeclaredOnly leaves out inherited public methods such as Invoke or StartCoroutine,
            // so only a game class's own methods act as buttons.
            MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            ParameterInfo[] parameters = method?.GetParameters();
            // Only methods with no parameters or one string parameter count; a same-named method
            // with other parameters is passed over and the search goes on to the next behaviour.
            if (method != null && parameters.All(p => p.ParameterType == typeof(string)) && parameters.Length <= 1)
            {
                method.Invoke(behaviour, parameters.Length == 0 ? null : new object[] { argument });
                return true;
            }
        }
        return false;
    }

    public static string Screen()
    {
        // The parts are joined with " | ": the scene index, then each Text as its object's name
        // and quoted text, then open panels, then ball and camera data.
        var parts = new List<string> { "scene " + SceneManager.GetActiveScene().buildIndex };
        parts.AddRange(Object.FindObjectsOfType<Text>().Select(t => t.gameObject.name + " \"" + t.text + "\""));
        // A panel counts as open while Find sees it, and Find sees only active objects.
        parts.AddRange(new[] { "GDPRPop", "GameoverPanel" }.Where(panel => GameObject.Find(panel) != null).Select(panel => panel + " open"));
        GameObject ball = GameObject.Find("Player"), camera = GameObject.Find("Camera"), trail = GameObject.Find("EchoParticle");
        if (ball != null)
        {
            parts.Add($"ball {ball.transform.position.x:F2},{ball.transform.position.y:F2}");
        }
        if (camera != null)
        {
            // Only Play creates Camera, and it also creates EchoParticle and a single
            // SpriteRenderer, on Background, so trail and the [0] index are present whenever this
            // branch runs.
            parts.Add($"camera {camera.transform.position.y:F2}");
            parts.Add("bars " + GameObject.FindGameObjectsWithTag("Line").Length);
            parts.Add("trail " + trail.transform.childCount);
            parts.Add("background " + Object.FindObjectsOfType<SpriteRenderer>()[0].color);
        }
        return string.Join(" | ", parts);
    }

    static void Menu()
    {
        var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        audio.BackgroundMusic = Child("BackgroundMusic", audio.gameObject, 0).AddComponent<AudioSource>();
        audio.JumpSound = Child("JumpSound", audio.gameObject, 0).AddComponent<AudioSource>();
        audio.DeadSound = Child("DeadSound", audio.gameObject, 0).AddComponent<AudioSource>();
        var pop = new GameObject("GDPRPop");
        pop.AddComponent<GDPRPop>();
        new GameObject("AdManager").AddComponent<AdManager>().GDPRPop = pop;
        new GameObject("LeaderboardManger").AddComponent<LeaderboardManger>().LeaderboardID = GPGSIds.leaderboard_highscore;
        new GameObject("MainMenuManager").AddComponent<MainMenuManager>().BestScore = Label("BestScore");
    }

    // The ball starts at 0,0; bars are 0.25 high and 1.75 apart, so one 2-unit jump reaches the next.
    // The obstacle circles 1 unit around 1,9, across the way up to the fifth bar.
    static void Play()
    {
        var game = new GameObject("GameManager").AddComponent<GameManager>();
        // Prefab objects stay out of Engine.Objects, so they neither run nor show in Find until
        // Instantiate copies them in.
        game.DeadParticle = GameObject.Prefab("DeadParticle");
        game.ScoreParticle = GameObject.Prefab("ScoreParticle");

        var ui = new GameObject("UIManager").AddComponent<UIManager>();
        ui.GameoverPanel = new GameObject("GameoverPanel");
        ui.ScoreText = Label("ScoreText");
        ui.BestScore = Label("BestScore");

        var player = new GameObject("Player");
        var movement = player.AddComponent<PlayerMovement>();
        movement.MovementSpeed = 10;
        movement.MovePlayerOnLine = 0.1f;
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        var echo = player.AddComponent<EchoEffect>();
        echo.StartTimeBtwSpawn = 0.1f;
        echo.RespawnBall = GameObject.Prefab("RespawnBall");
        new GameObject("EchoParticle");

        var camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        var follow = camera.AddComponent<CameraMovement>();
        follow.Player = player;
        follow.SmoothTime = 0.3f;
        // GenPoint sits 8 above the camera and Destroyer 8 below it; as children, they keep those
        // offsets while the camera moves.
        var genPoint = Child("GenPoint", camera, 8);
        Child("Destroyer", camera, -8);

        var background = new GameObject("Background");
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<BackgroundColor>().Colors = new[] { new Color(0.9f, 0.3f, 0.3f), new Color(0.3f, 0.8f, 0.4f), new Color(0.2f, 0.4f, 0.9f) };

        // The tag and components go on the prefab so that each copy carries them: Copy repeats the
        // tag and clones every component after the transform.
        var bar = GameObject.Prefab("Plateform");
        bar.tag = "Line";
        bar.AddComponent<BoxCollider2D>().size = new Vector2(4, 0.25f);
        var line = bar.AddComponent<LineMove>();
        line.MovementSpeed = 1;
        line.isMoveRight = true;
        line.MaxValue = 5.6f;
        bar.AddComponent<Destroyer>();
        var generator = new GameObject("PlateformGenerator").AddComponent<PlateformGenerator>();
        generator.Plateform = bar;
        generator.GenPoint = genPoint.transform;
        generator.Distance = 1.75f;

        var rotator = new GameObject("Rotator");
        rotator.transform.position = new Vector3(1, 9, 0);
        rotator.AddComponent<Rotator>().RotationSpeed = 90;
        var obstacle = Child("Obstacle", rotator, 1);
        obstacle.tag = "Obstacle";
        obstacle.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
    }

    /// <summary>
    /// The object's name is what Screen prints before the quoted text.
    /// </summary>
    static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    /// <summary>
    /// The child is placed first and parented second; the parent setter keeps the world position,
    /// so above becomes the local offset. Child("GenPoint", camera at 0,0,-10, 8) lands at world
    /// 0,8,-10, local 0,8,0.
    /// </summary>
    static GameObject Child(string name, GameObject parent, float above)
    {
        var child = new GameObject(name);
        child.transform.position = parent.transform.position + new Vector3(0, above, 0);
        child.transform.parent = parent.transform;
        return child;
    }
}

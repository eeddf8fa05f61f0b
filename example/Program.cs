// Does the Unity engine's part of the start, in place of the scene files: registers the game's three
// scenes as plain code that makes the objects its scripts look up, runs frames with typed keys and
// clicks, and prints what the screen would show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Register()
    {
        Engine.scenes["MainMenu"] = () =>
        {
            new GameObject("MainCamera", new Camera(), new MainMenu());
            var canvas = new GameObject("TheCanvas");
            Child(canvas, "PlayButton", new Button());
            Child(canvas, "QuitButton", new Button());
        };
        Engine.scenes["PongScene"] = () =>
        {
            // The camera starts on the first of Background's colours.
            new GameObject("MainCamera", new Camera { backgroundColor = Color.blue }, new Background());
            var canvas = new GameObject("TheCanvas");
            Child(canvas, "ScoreboardAI", new Text());
            Child(canvas, "ScoreboardPlayer", new Text());
            Body("Ball", 0, 20, 0.5f, 0.5f, new Ball());
            Body("PongLeft", -8, 20, 0.5f, 3, new Init());
            Body("PongRight", 8, 20, 0.5f, 3, new AI());
        };
        Engine.scenes["Winner"] = () =>
        {
            // EndScreen takes the first AudioSource as the win track and the second as the loss track.
            new GameObject("MainCamera", new Camera(), new AudioSource(), new AudioSource(), new EndScreen());
            var canvas = new GameObject("TheCanvas");
            Child(canvas, "Result", new Text { text = "You Won!" });
            Child(canvas, "HomeButton", new Button());
        };
    }

    static void Child(GameObject parent, string name, Component part) => new GameObject(name, part).transform.parent = parent.transform;

    static void Body(string name, float x, float y, float width, float height, MonoBehaviour script) =>
        new GameObject(name, new Renderer { size = new Vector3(width, height, 0) }, new Collider2D(), script).transform.position = new Vector3(x, y, 0);

    static void Main()
    {
        Register();
        Engine.Load("MainMenu");
        Run(1);
        Show();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0 && int.TryParse(words[0], out var frames) && words.Skip(1).All(Enum.GetNames<KeyCode>().Contains))
            {
                Run(frames, words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray());
            }
            else if (!(words.Length == 2 && words[0] == "click" && Click(words[1])))
            {
                Console.WriteLine($"can't read \"{line}\": type N [KEY ...] (keys W S A D Escape) or click NAME");
                continue;
            }
            if (!Engine.quit)
            {
                Show();
            }
        }
        if (Engine.quit)
        {
            Console.WriteLine("quit");
        }
    }

    /// <summary>Clicks the button on the object of that name and runs a frame; false where there is none.</summary>
    public static bool Click(string name)
    {
        if (GameObject.Find(name)?.transform.GetComponent<Button>() is not Button button)
        {
            return false;
        }
        button.onClick.Invoke();
        Run(1);
        return true;
    }

    /// <summary>Runs the frames holding the keys down, or until the game quits.</summary>
    public static void Run(int frames, params KeyCode[] keys)
    {
        Engine.keys.UnionWith(keys);
        var loaded = false;
        for (var i = 0; i < frames && !Engine.quit; i++)
        {
            loaded = Engine.Frame();
        }
        // As Unity draws a scene that has just loaded after its first frame.
        if (loaded && !Engine.quit)
        {
            Engine.Frame();
        }
        Engine.keys.Clear();
    }

    static void Show()
    {
        Console.WriteLine($"== {Engine.scene}, screen {Screen.width}x{Screen.height}{(Screen.fullScreen ? " fullscreen" : "")}");
        foreach (var o in Engine.objects)
        {
            Console.WriteLine($"  {o.name} ({o.transform.position.x:0.00}, {o.transform.position.y:0.00})" + string.Concat(o.GetComponents<Component>().Select(part => part switch
            {
                Text text => $" text \"{text.text}\" {text.color}",
                Camera camera => $" background {camera.backgroundColor}",
                AudioSource audio => $" mute {audio.mute}",
                _ => ""
            })));
        }
    }
}

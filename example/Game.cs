/*
 * Builds one fixed scene on the Scene frame loop, then drives it from standard input, one command
 * per line, and prints every live object after each command. Build resets the scene and creates
 * the camera, the alien, explosion and cannonball prefabs, the three option panels with their UI
 * children, the cannon, the icons and the audio object, and links the scripts to one another.
 * Frames and Fire set Input, then step Scene by 0.1 s at a time and count the frames so that Print
 * can show the game time. The commands look objects up by the names Build gives them, so Build
 * must run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The start: it does the scene's part, builds the objects and wires the scripts' fields as the
// scripts' names and GameObject.Find calls say, then plays frames from commands typed on stdin.
public static class Game
{
    /// <summary>
    /// Game time per step; Print multiplies it by the frame count, so 25 frames read as 2.5 s.
    /// </summary>
    const float frameTime = 0.1f;
    static int frames;

    public static void Build()
    {
        // Clears the objects, pending destroys, contacts, time and input, so a second Build (each
        // test runs one) starts from an empty scene.
        Scene.New();
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        // With the camera at the origin, a size of 5 and an aspect of 1.6 give a view from y -5 to
        // 5 and from x -8 to 8 (5 × 1.6); the tests check positions against these edges.
        camera.orthographicSize = 5;
        camera.aspect = 1.6f;

        // Prefabs are taken out of Scene.objects, so they never get callbacks or collide; only
        // their Instantiate copies do.
        Transform explosion = Scene.Prefab("explosion").AddComponent<explosionScript>().transform;
        generalScript general = new GameObject("GeneralObject").AddComponent<generalScript>();
        general.alien = Alien("alien", explosion);
        general.alien2 = Alien("alien2", explosion);
        general.alien3 = Alien("alien3", explosion);

        GameObject intCanvas = Panel("IntCanvas"), boolCanvas = Panel("BoolCanvas"), scriptCanvas = Panel("ScriptCanvas");
        TextBoxScript textBox = Child("LaserInput", intCanvas).AddComponent<TextBoxScript>();
        // The box's own Text is the one that the "type" command and the tests write into.
        textBox.yourText = textBox.gameObject.AddComponent<Text>();
        textBox.changedText = Child("LaserText", intCanvas).AddComponent<Text>();
        general.explodeText = Child("ExplodeToggle", boolCanvas).AddComponent<Toggle>();
        Child("Label", general.explodeText.gameObject).AddComponent<Text>();
        general.dynamicText = Child("DynamicText", scriptCanvas).AddComponent<Text>();

        GameObject ball = Scene.Prefab("cannonBall");
        ball.tag = "cannonball";
        ball.AddComponent<cannonBallScript>();
        ball.AddComponent<Collider>();
        cannonScript cannon = new GameObject("Cannon").AddComponent<cannonScript>();
        cannon.cannonBall = ball.transform;
        // The cannon writes to the same LaserText component that the text box fills.
        cannon.laserText = textBox.changedText;

        // Blank placeholders stand for the icon art.
        new GameObject("Icons").AddComponent<IconPreview>().icons = new[] { new Sprite(), new Sprite(), new Sprite() };
        new GameObject("Audio").AddComponent<audioScript>();
        // Restarts the printed clock at 0.0 s.
        frames = 0;
    }

    /// <summary>
    /// Each alien prefab gets its script, pointed at the shared explosion prefab, and a collider of
    /// the default size 1.
    /// </summary>
    static Transform Alien(string name, Transform explosion)
    {
        GameObject alien = Scene.Prefab(name);
        alien.AddComponent<alienScript>().explosion = explosion;
        alien.AddComponent<Collider>();
        return alien.transform;
    }

    // An option panel, hidden or shown by its canvas.
    static GameObject Panel(string name) => new GameObject(name).AddComponent<Canvas>().gameObject;

    /// <summary>
    /// SetParent only adds the child to the parent's list and leaves its position alone;
    /// GetComponentInChildren walks that list.
    /// </summary>
    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// The axis holds for all count frames and then resets to 0, so a "right 10" does not keep
    /// moving the cannon afterwards; a count of 0 or less steps nothing.
    /// </summary>
    public static void Frames(int count, float horizontal = 0)
    {
        Input.axes["Horizontal"] = horizontal;
        for (int i = 0; i < count; i++)
        {
            Scene.Step(frameTime);
            frames++;
        }
        Input.axes["Horizontal"] = 0;
    }

    // One frame with space pressed.
    public static void Fire()
    {
        // Scene.Step clears keysDown at its end, so exactly this one frame sees the press.
        Input.keysDown.Add("space");
        Frames(1);
    }

    public static void Main()
    {
        Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splits at the first space only, so "type 1 2" keeps "1 2" as the argument.
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1] : "";
            // A missing or non-numeric argument counts as 1; "run 30" steps 30 frames, and "run
            // -5" steps none.
            int count = int.TryParse(arg, out count) ? count : 1;
            switch (words[0])
            {
                case "run": Frames(count); break;
                case "left": Frames(count, -1); break;
                case "right": Frames(count, 1); break;
                case "fire": Fire(); break;
                case "pause": GameObject.Find("GeneralObject").GetComponent<generalScript>().makePause(); break;
                case "explode":
                    Toggle toggle = GameObject.Find("ExplodeToggle").GetComponent<Toggle>();
                    toggle.isOn = !toggle.isOn;
                    break;
                case "type": GameObject.Find("LaserInput").GetComponent<Text>().text = arg; break;
                case "show":
                case "hide":
                    // If no object has that name, or it has no Canvas, the line does nothing.
                    GameObject.Find(arg)?.GetComponent<Canvas>()?.enabled = words[0] == "show";
                    break;
                default:
                    Console.Error.WriteLine("unknown command: " + line);
                    break;
            }
            // Runs after every line, unknown ones too.
            Print();
        }
    }

    static void Print()
    {
        // Lists the objects in creation order, with their text and whether their canvas is shown.
        Console.WriteLine($"--- {frames * frameTime:0.0} s");
        foreach (GameObject o in Scene.objects)
        {
            Vector3 p = o.transform.position;
            Text text = o.GetComponent<Text>();
            Canvas canvas = o.GetComponent<Canvas>();
            Console.WriteLine($"{o.name} ({p.x:0.00}, {p.y:0.00})"
                + (text != null ? $" text \"{text.text}\"" : "")
                + (canvas != null ? (canvas.enabled ? " shown" : " hidden") : ""));
        }
    }
}

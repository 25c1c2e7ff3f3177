/*
 * Builds a scene of named objects and wires the door, character and game scripts to each other and
 * to their buttons, then turns each console line into input and frames. Every object is registered
 * both in the engine's object list and in a name lookup. Build must run before Run, since Run
 * reads everything through that lookup. Each command clears the sounds' played marks, sets Input
 * or calls the engine, advances one or more 20 ms frames and reports one status line. An unknown
 * command or a wrong word count returns the help text, and a number that fails to parse throws
 * FormatException, which Main answers with the same help.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: builds the scene that the Unity editor would hold, then runs frames from
/// typed commands and prints one line after each.
/// </summary>
public static class Example
{
    /// <summary>
    /// This order sets the order of names in the status line; the first two are the scripts'
    /// objects, and Build gives every later one a Button.
    /// </summary>
    static readonly string[] shown = { "first", "second", "plus", "panel", "mask", "elec", "fish", "stab", "punch", "end", "replay" };
    /// <summary>
    /// Animator flags read from both the first and second objects; a flag never set reads false.
    /// </summary>
    static readonly string[] flags = { "doortouch", "getclick", "getelec", "getfish", "getstab" };
    static readonly string[] sounds = { "slam", "kick", "elect", "bite", "stabhand" };
    const string help = "commands: touch X Y | click X Y | up | press NAME | hold g | wait S";
    static Dictionary<string, GameObject> scene;
    /// <summary>
    /// Where the last touch landed; up reuses it so the Ended touch comes at the same point as the
    /// Began one.
    /// </summary>
    static Vector2 finger;

    public static void Main()
    {
        Build();
        Console.WriteLine(help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.WriteLine(Run(line));
            }
            catch (FormatException)
            {
                Console.WriteLine(help);
            }
        }
    }

    /// <summary>
    /// The door and the character stand at the centre, 4 wide and 6 high; pieces land inside
    /// x -3..3, y -4..4 and live 1 second, the hit effect 0.5.
    /// </summary>
    public static void Build()
    {
        // The engine's lists are static, so rebuilding clears them; PlayerPrefs and game time are
        // left as they are, so the stored tap count carries into the new scene.
        Engine.objects.Clear();
        Engine.doomed.Clear();
        scene = new Dictionary<string, GameObject>();
        // Kept active so Camera.main, which searches only active objects, finds it.
        Add("camera", true).AddComponent<Camera>();
        knockDoor door = Character("first", true).AddComponent<knockDoor>();
        kicktec body = Character("second", false).AddComponent<kicktec>();
        change game = Add("game", true).AddComponent<change>();
        // Every name after first and second gets a Button, panel, mask and end included, and all
        // of them start hidden.
        foreach (string name in shown.Skip(2))
        {
            Add(name, false).AddComponent<Button>();
        }
        foreach (string name in sounds)
        {
            Add(name, true).AddComponent<AudioSource>();
        }

        door.xmin = body.xmin = -3;
        door.xmax = body.xmax = 3;
        door.ymin = body.ymin = -4;
        door.ymax = body.ymax = 4;
        door.time = body.time = 1;
        door.time2 = 0.5f;
        // The kick template and the piece arrays stay out of Engine.objects, so they never run or
        // appear; only their Instantiate copies do.
        door.kick = new GameObject("kick");
        door.pieces = body.pieces = Pieces("pieces");
        body.pieces1 = Pieces("pieces1");
        body.pieces2 = Pieces("pieces2");
        body.pieces3 = Pieces("pieces3");
        door.slam = Sound("slam");
        body.kick = Sound("kick");
        body.elect = Sound("elect");
        body.bite = Sound("bite");
        body.stabhand = Sound("stabhand");

        game.first = scene["first"];
        game.second = scene["second"];
        game.panel = body.panel = scene["panel"];
        game.mask = body.mask = scene["mask"];
        game.end = scene["end"];
        game.plus = Button("plus");
        game.replay = Button("replay");
        game.elec = body.elec = Button("elec");
        game.fish = body.fish = Button("fish");
        game.stab = body.stab = Button("stab");
        game.punch = body.punch = Button("punch");

        // These are the callbacks that press runs: the plus and replay buttons call into change,
        // and the four mode buttons call into kicktec.
        game.plus.onClick = game.ClickOpenPanel;
        game.replay.onClick = game.Replay;
        game.elec.onClick = body.Elec;
        game.fish.onClick = body.Fish;
        game.stab.onClick = body.Stab;
        game.punch.onClick = body.Punch;
    }

    /// <summary>
    /// Runs one command and tells the count, what shows, the set flags, the sounds played by it
    /// and the live spawned objects.
    /// </summary>
    public static string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Cleared first so the report lists only the sounds played during this command.
        foreach (string name in sounds)
        {
            Sound(name).played = false;
        }
        // The key joins the first word and the word count, e.g. "touch 8 8" gives "touch/3"; an
        // empty line gives "/0" and falls to help.
        switch (words.FirstOrDefault() + "/" + words.Length)
        {
            case "touch/3":
                finger = new Vector2(Number(words[1]), Number(words[2]));
                // The touch lasts one frame, because Frame clears Input when it ends.
                Input.touches = new[] { new Touch { position = finger, phase = TouchPhase.Began } };
                // As Unity's default touch simulation does, the touch is also a mouse press.
                Engine.Click(finger);
                Engine.Frame();
                break;
            case "click/3":
                Engine.Click(new Vector2(Number(words[1]), Number(words[2])));
                Engine.Frame();
                break;
            case "up/1":
                Input.touches = new[] { new Touch { position = finger, phase = TouchPhase.Ended } };
                Input.mouseUp = true;
                Engine.Frame();
                break;
            // ContainsKey is checked first so an unknown name falls to help instead of throwing; a
            // known object without a Button, such as camera, falls to help too.
            case "press/2" when scene.ContainsKey(words[1]) && Button(words[1]) != null:
                // A hidden button cannot be pressed, so only a frame passes.
                if (scene[words[1]].activeSelf)
                {
                    // Scripts that have not started get Start before the callback runs.
                    Engine.Begin();
                    Button(words[1]).onClick();
                }
                Engine.Frame();
                break;
            case "hold/2" when words[1] == "g":
                Input.key = "g";
                Engine.Frame();
                break;
            case "wait/2":
                // Frames are 20 ms, so the wait rounds up to whole frames: 0.5 gives 25 frames,
                // 0.03 gives 2 and 0 gives none.
                long until = Engine.milliseconds + (long)Math.Round(Number(words[1]) * 1000);
                while (Engine.milliseconds < until)
                {
                    Engine.Frame();
                }
                break;
            default:
                return help;
        }
        // Spawned lists only Instantiate copies, whose names end in (Clone), each with x,y to at
        // most two decimals, e.g. kick(Clone) 1,2.
        return "tap " + PlayerPrefs.GetInt("tap")
            + " | shown " + string.Join(" ", shown.Where(n => scene[n].activeSelf))
            + " | flags " + string.Join(" ", flags.Where(f => Flag("first", f) || Flag("second", f)))
            + " | sounds " + string.Join(" ", sounds.Where(n => Sound(n).played))
            + " | spawned " + string.Join(" ", Engine.objects.Where(o => o.name.EndsWith("(Clone)"))
                .Select(o => string.Format(CultureInfo.InvariantCulture, "{0} {1:0.##},{2:0.##}", o.name, o.transform.position.x, o.transform.position.y)));
    }

    static bool Flag(string name, string flag)
    {
        return scene[name].GetComponent<Animator>().GetBool(flag);
    }

    static GameObject Add(string name, bool active)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(active);
        Engine.objects.Add(gameObject);
        scene[name] = gameObject;
        return gameObject;
    }

    /// <summary>
    /// The 4 by 6 box sits at the origin, so a point hits when |x| &lt;= 2 and |y| &lt;= 3: touch 1
    /// 2 hits and touch 8 8 misses.
    /// </summary>
    static GameObject Character(string name, bool active)
    {
        GameObject gameObject = Add(name, active);
        gameObject.AddComponent<Animator>();
        gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 6, 1);
        return gameObject;
    }

    /// <summary>
    /// Blank placeholders, kept out of the scene as prefabs are.
    /// </summary>
    static GameObject[] Pieces(string name)
    {
        // Two per array; their copies are named like pieces.0(Clone).
        return new[] { new GameObject(name + ".0"), new GameObject(name + ".1") };
    }

    static Button Button(string name)
    {
        return scene[name].GetComponent<Button>();
    }

    static AudioSource Sound(string name)
    {
        return scene[name].GetComponent<AudioSource>();
    }

    static float Number(string word)
    {
        // Invariant culture makes 0.5 parse the same on any locale; bad text throws
        // FormatException, which Main catches.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}

// The host's part that Unity's player plays: builds the three levels from blank placeholder objects
// (no art) and plays the commands typed on standard input, one a line.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Plays one command per input line until standard input ends.
    /// </summary>
    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;) Do(line);
    }

    /// <summary>
    /// Registers the level builders, resets the shared state and asks for level 1. The first Frame
    /// loads that level at its end, clearing the objects and calling the builder. The second Frame
    /// sends Start, then Update, to the new behaviours. timeScale is reset because the fire level
    /// leaves it at 0 once it is won or lost.
    /// </summary>
    public static void Start()
    {
        Player.levels[1] = Menu;
        Player.levels[2] = Selection;
        Player.levels[3] = Fire;
        Application.platform = RuntimePlatform.Android;
        Time.timeScale = 1;
        Player.button = false;
        Player.key = null;
        Application.LoadLevel(1);
        Frame();
        Frame();
    }

    public static void Do(string line)
    {
        // Empty words are dropped, so a blank line has no w[0] and ends in the
        // IndexOutOfRangeException handler.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Unknown names from Find, unknown keys from Enum.Parse, bad numbers and missing words
        // print their message and the host carries on; other exceptions still propagate.
        try
        {
            switch (w[0])
            {
                // A click takes two frames: the press, where GetMouseButtonDown is true and the
                // object under the pointer gets OnMouseDown, then the release.
                case "click": Point(w[1]); Player.button = true; Frame(); Player.button = false; Frame(); break;
                // The button stays down for later frames, so GetMouseButton stays true but
                // GetMouseButtonDown fires only in this first frame.
                case "hold": Point(w[1]); Player.button = true; Frame(); break;
                case "release": Player.button = false; Frame(); break;
                // GetKeyDown is true in the first frame and GetKeyUp in the second.
                case "key": Player.key = Enum.Parse<KeyCode>(w[1]); Frame(); Player.key = null; Frame(); break;
                // Each frame lasts 1/30 s, so wait 1 runs 30 frames and wait 6 runs 180.
                case "wait": for (int i = 0; i < float.Parse(w[1]) * 30; i++) Frame(); break;
                case "hit": Player.Collide(Find(w[1]), Find(w[2])); break;
                case "show": foreach (var o in Player.objects) Console.WriteLine(Describe(o)); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is ArgumentException or FormatException or IndexOutOfRangeException)
        {
            Console.WriteLine(e.Message);
        }
    }

    /// <summary>
    /// Searches only the current level's objects, since a level load clears the list; with
    /// duplicate names the first one created wins.
    /// </summary>
    public static GameObject Find(string name) =>
        Player.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("unknown name: " + name);

    static void Frame() => Player.Frame(1 / 30f);

    /// <summary>
    /// With the camera at (0, 0, -10), the ray starts at the object's x and y and runs along +z.
    /// For example, play at (0, 1) gives a ray from (0, 1, -10), which enters play's unit box at z
    /// = -0.5.
    /// </summary>
    static void Point(string name) => Input.mousePosition = Find(name).transform.position;

    static string Describe(GameObject o)
    {
        var s = o.name + (o.activeSelf ? " on" : " off");
        if (o.GetComponent<TextMesh>() is TextMesh text) s += " text " + text.text;
        if (o.GetComponent<Renderer>() is Renderer r) s += " colours " + string.Join(" ", r.materials.Select(m => m.color));
        s += " facing " + o.transform.TransformDirection(new Vector3(0, 0, 1));
        if (o.GetComponent<AudioSource>() is AudioSource a) s += a.isPlaying ? " playing" : " silent";
        return s;
    }

    /// <summary>
    /// The GameObject constructor adds the object to Player.objects, so it belongs to the level
    /// being built until the next load.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// The default 1x1x1 collider lets clicks hit the object. Buttons one unit apart, as in Menu,
    /// just touch, so a ray at a button's centre hits only that button.
    /// </summary>
    static GameObject Button(string name, float x, float y, bool active = true)
    {
        var o = Obj(name, x, y, active);
        o.AddComponent<Collider>();
        return o;
    }

    /// <summary>
    /// The tag lets Camera.main find it, and at z = -10 it sits in front of everything placed at z
    /// = 0, so rays along +z reach those objects.
    /// </summary>
    static GameObject MainCamera()
    {
        var o = Obj("camera");
        o.transform.position = new Vector3(0, 0, -10);
        o.tag = "MainCamera";
        o.AddComponent<Camera>();
        return o;
    }

    static Material[] Materials(int count) => Enumerable.Range(0, count).Select(i => new Material()).ToArray();

    static void Menu()
    {
        MainCamera();
        var menu = Obj("menu").AddComponent<mainmenu>();
        menu.play = Button("play", 0, 1);
        menu.moreapps = Button("moreapps", 0, 0);
        menu.fb = Button("feedback", 0, -1);
        menu.exit = Button("exit", 0, -2);
    }

    static void Selection()
    {
        MainCamera();
        var s = Obj("selection").AddComponent<excavatorselectionscript>();
        s.price = Obj("price", 0, 3).AddComponent<TextMesh>();
        s.cash = Obj("cash", 3, 3).AddComponent<TextMesh>();
        s.yellow = Obj("yellow truck");
        s.red = Obj("red truck", 0, 0, false);
        foreach (var truck in new[] { s.yellow, s.red }) truck.AddComponent<rotationexcavator>();
        s.yelowbusbar = Obj("yellow busbar", 0, 2);
        s.whitebusbar = Obj("white busbar", 0, 2, false);
        s.buy = Button("buy", 0, -2, false);
        s.cashdialog = Obj("cashdialog", 0, 1, false);
        s.Okbutton = Button("okbutton", 1, 1);
        s.t = Obj("t");
        s.mat1 = new Material();
        s.mat2 = new Material();
        s.materials = Materials(45);
        Button("left", -3, -3);
        Button("right", 3, -3);
        Button("select", 0, -3);
    }

    static void Fire()
    {
        var camera = MainCamera();
        var stream = Obj("stream", 8, 1, false);
        camera.AddComponent<TimeController>().waterfall = stream;
        var dialogs = camera.AddComponent<GameDialogs>();
        dialogs.success = Obj("success", 0, 0, false);
        dialogs.failed = Obj("failed", 0, 0, false);
        var controls = Obj("controls");
        controls.AddComponent<CarController>();
        Button("brake", 3, -4);
        var truck = Button("truck", 0, -2);
        truck.AddComponent<Renderer>().materials = Materials(11);
        truck.AddComponent<shift>().t = truck;
        Obj("wheel front", 1, -3).AddComponent<tyrerotate>();
        Obj("wheel back", -1, -3).AddComponent<tyrerotate>();
        var engine = Obj("engine");
        engine.AddComponent<AudioSource>();
        engine.AddComponent<playsound>();
        Button("water", -3, -4).AddComponent<waterbutton>().waterfall = stream;
        var hose = Obj("hose", 8, 0).AddComponent<waterray>();
        hose.waterP = stream;
        hose.gameC = controls;
        hose.fire4A = Flames(4, 3, 2);
        hose.fire5A = Flames(5, 3, 3);
        hose.fire1A = Flames(1, 4, 4);
        hose.fire2A = Flames(2, 3, 5);
        hose.fire3A = Flames(3, 3, 6);
        Button("wood", -8, 5).AddComponent<woodcol>();
        Button("ground", -8, -5).tag = "ground";
    }

    /// <summary>
    /// Builds count flame objects named fire{fire}.{i} at x = 8, and only the last one gets the
    /// fireN tag and a collider. For example, Flames(4, 3, 2) gives fire4.0, fire4.1 and fire4.2,
    /// with fire4.2 tagged fire4.
    /// </summary>
    static GameObject[] Flames(int fire, int count, float y)
    {
        var flames = Enumerable.Range(0, count).Select(i => Obj($"fire{fire}.{i}", 8, y)).ToArray();
        flames[^1].tag = "fire" + fire;
        flames[^1].AddComponent<Collider>();
        return flames;
    }
}

// Unity's part: builds the scene in code, runs its frames with typed keys and prints what a player would see.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.Video;

// Builds the scene once, then reads standard input a line at a time. Each line names the keys to
// hold and an optional count of 0.02-second frames, which Game.Step runs through Host. After every
// line it prints Game.Show's one-line summary, then the objects whose active flag flipped or that
// left the scene. Game keeps the built objects in static fields so Step, Show and the tests can
// reach them. Build must run first, and running it again clears the scene and starts over.
Game.Build();
for (string line; (line = Console.ReadLine()) != null;)
{
    // A blank line runs no frame and prints nothing.
    if (line.Trim() == "") continue;
    // Only objects present before the step are snapshotted, so ones created during it are never
    // listed.
    var before = Host.scene.ToDictionary(o => o, o => o.activeSelf);
    Game.Step(line);
    Console.WriteLine(Game.Show());
    // An object gone from the scene gets x, one switched off gets -, one switched on gets +, so
    // the intro page opening prints +pageIntro.
    var changes = before.Where(o => !Host.scene.Contains(o.Key) || o.Key.activeSelf != o.Value)
        .Select(o => (!Host.scene.Contains(o.Key) ? "x" : o.Value ? "-" : "+") + o.Key.name);
    if (changes.Any()) Console.WriteLine("  " + string.Join(" ", changes));
}

public static class Game
{
    public static GameObject canvas, manager, player, doorA, doorB, lamp, root, monster;
    public static float time;

    public static void Step(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var keys = words[0] == "-" ? "" : words[0];
        // A first word of - holds no key, and wd holds w and d together. Keys go down only on the
        // first frame and stay held on the rest, so "e 30" is one press. No count means one frame,
        // zero or less runs none, and a non-number makes int.Parse throw.
        for (int i = 0, frames = words.Length > 1 ? int.Parse(words[1]) : 1; i < frames; i++, time += 0.02f)
            Host.Frame(0.02f, keys, i == 0 ? keys : "");
    }

    public static void Build()
    {
        Host.Clear();
        time = 0;

        canvas = Make("Canvas", 0, 0);
        var intro = Make("introvid", 0, 0, canvas).AddComponent<VideoPlayer>();
        intro.clip = new VideoClip { name = "intro", length = 5 };
        intro.Play();
        Make("RawImage", 0, 0, canvas).AddComponent<RawImage>();
        canvas.AddComponent<UIscript>().finalclip = new VideoClip { name = "final", length = 8 };

        manager = Make("GameManager", 0, 0);
        var pages = manager.AddComponent<gamemanagerscript>();
        // Every page starts inactive under the canvas; the manager script gets references to them.
        pages.page1 = Off("page1", canvas);
        pages.page2 = Off("page2", canvas);
        pages.page3 = Off("page3", canvas);
        pages.pageIntro = Off("pageIntro", canvas);
        pages.pageGameOver = Off("pageGameOver", canvas);
        Off("Image5", canvas);
        Make("finalcutscene", 0, -16, manager, 2);
        Off("backgroundNoise", manager);
        Off("spoopymusic", manager);
        Make("papersound", 0, 0, manager).AddComponent<AudioSource>();

        player = Make("player", 0, 0, null, 1, "player");
        var controls = player.AddComponent<playercontrolerScript>();
        controls.insideSound = new AudioClip { name = "insideSound" };
        controls.outsideSound = new AudioClip { name = "outsideSound" };
        Make("walksound", 0, 0, player).AddComponent<AudioSource>();
        Make("Sprite", 0, 0, player).AddComponent<Animator>();

        var camera = Make("Main Camera", 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<cameraScript>().player = player.transform;

        // Notes 1 to 3 sit at z 4, 8 and 12 on the button layer.
        for (int n = 1; n <= 3; n++) Make("note" + n, 0, 4 * n, null, 1, "button").AddComponent<buttonScript>().buttonNum = n;
        doorA = Door("doorA", 3, 4, false, 1);
        // doorA needs note 1; doorB turns clockwise and needs notes 2 and 3.
        doorB = Door("doorB", 3, 10, true, 2, 3);

        lamp = Make("lamp", 0, 2);
        lamp.AddComponent<Light>().intensity = 2;
        lamp.AddComponent<intermitentLightScript>();

        // OverlapBox treats a box as position ± scale/2, so outsideBox covers z -11 to -5 and
        // insideBox z -2 to 10, both centred on x 0.
        Make("outsideBox", 0, -8, null, 6, "terrainBoxes");
        Make("insideBox", 0, 4, null, 12, "terrainBoxes");

        var roots = Make("roots", 0, 0);
        roots.AddComponent<rootsModelScript>();
        for (int i = 0; i < 3; i++) Make("root" + i, 0, 0, roots);
        // The template handed to rootScript as rootsObj: Prefab takes it and its children out of
        // the scene, so its script never runs and Find cannot reach it.
        Host.Prefab(roots);
        root = Make("root", 14, 0);
        var grow = root.AddComponent<rootScript>();
        grow.maxRadius = 2;
        grow.rootsObj = roots;
        root.AddComponent<NavMeshObstacle>().enabled = false;
        Make("rootTrigger", 10, 0, root, 2);
        Make("sound", 14, 0, root).AddComponent<AudioSource>();

        monster = Make("monster", -18, 0);
        monster.AddComponent<monsterScript>();
        monster.AddComponent<Animator>();
        monster.AddComponent<NavMeshAgent>();
        Make("spawnCheckpoint", -10, 0, monster, 2);
        foreach (var sound in new[] { "spoopysound", "spoopysound2", "spoopyloop" }) Off(sound, monster);
    }

    // An object at (x, 0, z) of the given size; on a layer it gets a collider.
    static GameObject Make(string name, float x, float z, GameObject parent = null, float size = 1, string layer = null)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, z);
        o.transform.localScale = new Vector3(size, size, size);
        o.transform.SetParent(parent?.transform);
        if (layer == null) return o;
        o.layer = LayerMask.NameToLayer(layer);
        o.AddComponent<Collider>();
        return o;
    }

    static GameObject Off(string name, GameObject parent)
    {
        var o = Make(name, 0, 0, parent);
        o.SetActive(false);
        return o;
    }

    static GameObject Door(string name, float x, float z, bool clockwise, params int[] notes)
    {
        var door = Make(name, x, z);
        var script = door.AddComponent<doorScript>();
        script.openClockwise = clockwise;
        script.buttonsToOpen = notes.ToList();
        // Angle reads the rotation of this innermost Door, nested under DOOR.
        Make("Door", x, z, Make("DOOR", x, z, door));
        Off("doorsound", door);
        return door;
    }

    // How far a door has turned about X, in degrees.
    public static float Angle(GameObject door)
    {
        var q = door.transform.Find("DOOR").Find("Door").rotation;
        // For a turn θ about X the quaternion is (sin θ/2, 0, 0, cos θ/2), so 110° gives atan2 =
        // 55° and back 110°; y and z are ignored.
        return 2 * MathF.Atan2(q.x, q.w) * Mathf.Rad2Deg;
    }

    public static string Show()
    {
        var page = manager.GetComponent<gamemanagerscript>().currentpage;
        var walk = player.transform.Find("walksound").GetComponent<AudioSource>();
        return $"{time:0.00}s timeScale={Time.timeScale} player={player.transform.position} facing={player.transform.eulerAngles.y:0}"
            + $" camera={Camera.main.transform.position} page={(page?.activeSelf == true ? page.name : "-")} doors={Angle(doorA):0}/{Angle(doorB):0}"
            + $" monster={monster.transform.position} roots={root.GetComponent<NavMeshObstacle>().radius:0.0}/{root.transform.childCount - 2}"
            + $" lamp={lamp.GetComponent<Light>().intensity:0.00} walksound={walk.clip?.name}:{(walk.isPlaying ? "on" : "off")}";
    }
}

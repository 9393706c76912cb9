// The start: does the host's part. It lays out, in code, the scene that the scripts in src/
// expect, then plays frames of 1/60 s on the Unity stand-in from commands typed one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The game's scene, laid out and live; its fields reach what a caller needs.
public class IslandScene
{
    public GameObject player;
    public PlayerController controller;
    public SpriteRenderer playerSprite;
    public PickingUp pickup;
    public Transform camera;
    public Image countdown;
    public SpriteRenderer scream;
    public GameObject craftingSpot;

    // An optional seed makes the island repeatable.
    public static IslandScene Load(int? seed = null)
    {
        // Seeding before Scene.Load and the first frame puts every later UnityEngine.Random draw
        // on the seeded sequence.
        if (seed.HasValue)
        {
            UnityEngine.Random.InitState(seed.Value);
        }
        IslandScene scene = new IslandScene();

        GameObject countdown = new GameObject("countdown");
        scene.countdown = countdown.AddComponent<Image>();

        GameObject player = new GameObject("obj_Player") { tag = "Player" };
        scene.player = player;
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        player.AddComponent<AudioSource>();
        // Each clip holds only its name, which AudioSource prints as "sound: " and the name; the
        // tests count those lines.
        player.AddComponent<Sounds>().sounds = new[] { "pickup", "win", "loss", "drop" }.Select(Art<AudioClip>).ToArray();
        scene.controller = player.AddComponent<PlayerController>();
        scene.controller.moveSpeed = 5;
        scene.controller.uiShit = scene.countdown;

        GameObject sprite = Child(player, "sprite", Vector3.zero);
        scene.playerSprite = sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<PlayerAnimation>().sprites = new[] { "front idle", "front running", "back idle", "back running" }.Select(s => Art<Sprite>("player " + s)).ToArray();

        GameObject pickup = Child(player, "pickup", Vector3.zero);
        // As a child, the trigger moves with the player; it meets a collider of the default radius
        // 0.5 when their centres are under 1 + 0.5 = 1.5 apart.
        pickup.AddComponent<Collider>().isTrigger = true;
        pickup.GetComponent<Collider>().radius = 1;
        scene.pickup = pickup.AddComponent<PickingUp>();
        scene.pickup.sprite = sprite.transform;

        // A child's world position is its parent's plus this offset, so the anchor stays 10 up and
        // 10 back from the player.
        GameObject anchor = Child(player, "camera anchor", new Vector3(0, 10, -10));
        GameObject camera = new GameObject("camera");
        camera.transform.position = anchor.transform.position;
        camera.AddComponent<CameraFollow>().anchorPosition = anchor.transform;
        scene.camera = camera.transform;

        GameObject scream = new GameObject("Scream");
        scene.scream = scream.AddComponent<SpriteRenderer>();
        scene.scream.sprite = Art<Sprite>("scream");
        scene.scream.enabled = false;

        Vector3 spot = new Vector3(0, 0, -6);
        scene.craftingSpot = new GameObject("crafting spot");
        scene.craftingSpot.transform.position = spot;
        Collider area = scene.craftingSpot.AddComponent<Collider>();
        area.isTrigger = true;
        // Against an item collider of the default radius 0.5, this reaches 2.5 units, so an item 1
        // above the spot, where CraftAtSpot puts it, is inside.
        area.radius = 2;
        // The craftables are never handed to Scene.Load, so they stay out of the live scene; their
        // live copies carry "(Clone)", which Status strips.
        scene.craftingSpot.AddComponent<Crafting>().craftables = Enumerable.Range(0, 4).Select(i => Prop("craftable " + i, spot)).ToArray();

        // Prefabs such as this one stay out of the live scene and get no messages; only copies
        // made from them play.
        GameObject coconut = ItemPrefab("coconut");
        coconut.AddComponent<CoconutSpawn>();
        GameObject tree = new GameObject("tree");
        TreeBehavior behavior = tree.AddComponent<TreeBehavior>();
        behavior.coconutPrefab = coconut;
        behavior.coconutSpawner = Child(tree, "coconut spawner", new Vector3(0, 3, 0)).transform;
        GameObject treeSprite = Child(tree, "sprite", Vector3.zero);
        treeSprite.AddComponent<SpriteRenderer>().sprite = Art<Sprite>("tree");
        treeSprite.AddComponent<TreeSway>();

        GameObject island = new GameObject("island");
        IslandGenerator generator = island.AddComponent<IslandGenerator>();
        generator.treePrefab = tree;
        generator.itemPrefab = ItemPrefab("item");

        // Only these roots and their children become live, in this order. Awake follows that
        // order, but FixedUpdate and Update go newest first, so in each frame CameraFollow,
        // PickingUp and PlayerAnimation run before PlayerController.
        Scene.Load(countdown, player, camera, scream, scene.craftingSpot, island);
        return scene;
    }

    // A prefab: tagged Item, with a child sprite; not live.
    static GameObject ItemPrefab(string name)
    {
        GameObject item = new GameObject(name) { tag = "Item" };
        item.AddComponent<Rigidbody>();
        item.AddComponent<Collider>();
        // The sprites follow ItemName's value order, each named by the lowercased enum name, which
        // the Island test matches against the child's sprite.
        item.AddComponent<Item>().sprites = Enum.GetNames<Item.ItemName>().Select(n => Art<Sprite>(n.ToLower())).ToArray();
        Child(item, "sprite", Vector3.zero).AddComponent<SpriteRenderer>();
        return item;
    }

    // A crafted thing's prefab, placed at the crafting spot.
    static GameObject Prop(string name, Vector3 position)
    {
        GameObject prop = new GameObject(name);
        prop.transform.position = position;
        prop.AddComponent<SpriteRenderer>().sprite = Art<Sprite>(name);
        return prop;
    }

    /// <summary>
    /// The parent is set first because its setter keeps the world position; done the other way
    /// round, the offset would be read as a world position and shifted by the parent's.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    // Blank placeholder art, named after what it shows.
    static T Art<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }
}

public static class Program
{
    public const float Frame = 1f / 60;
    const string Usage = "commands: left, right, up, down, alone or together, then frames (up left 30) | space | shift | wait N | map";
    static readonly Dictionary<string, (string axis, float value)> Directions = new Dictionary<string, (string, float)>
    {
        ["left"] = ("Horizontal", -1), ["right"] = ("Horizontal", 1), ["up"] = ("Vertical", 1), ["down"] = ("Vertical", -1),
    };

    public static void Main(string[] args)
    {
        // The first argument, when given, must be an integer seed; int.Parse throws otherwise.
        IslandScene scene = IslandScene.Load(args.Length > 0 ? int.Parse(args[0]) : null);
        Console.WriteLine(Usage);
        // The game's first frame: the island is made.
        Scene.Play(Frame);
        Console.WriteLine(Status(scene));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.ToLower().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = 1;
            // A trailing positive number counts as frames only after another word: "up left 30"
            // plays 30 frames and "wait 5" plays five, but "30" alone or "up 0" stays in the words
            // and fails the check below.
            if (words.Length > 1 && int.TryParse(words[^1], out int count) && count > 0)
            {
                frames = count;
                words = words[..^1];
            }
            string command = string.Join(" ", words);
            // Only a bare space or shift presses a key; "space 3" presses once and plays 3 frames.
            KeyCode? key = command == "space" ? KeyCode.Space : command == "shift" ? KeyCode.LeftShift : null;
            // map plays no frame, and any frame count given with it is dropped.
            if (command == "map")
            {
                Console.WriteLine(Map());
                continue;
            }
            // An empty line, or a mix such as "left space", prints the usage and plays nothing.
            if (key == null && command != "wait" && (words.Length == 0 || !words.All(Directions.ContainsKey)))
            {
                Console.WriteLine(Usage);
                continue;
            }
            for (int i = 0; i < frames; i++)
            {
                // Axes are set on every frame; with two words on one axis the later one wins, so
                // "left right" holds right.
                foreach (string word in words.Where(Directions.ContainsKey))
                {
                    Input.axes[Directions[word].axis] = Directions[word].value;
                }
                // Scene.Play clears keysDown at the end of each frame, so the press is seen on the
                // first frame only.
                if (key.HasValue && i == 0)
                {
                    Input.keysDown.Add(key.Value);
                }
                Scene.Play(Frame);
            }
            // Directions are held only for this command's frames.
            Input.axes.Clear();
            Console.WriteLine(Status(scene));
        }
    }

    static string Status(IslandScene scene)
    {
        PlayerController control = scene.controller;
        string state = !control.gameOver ? "playing" : control.lostGame ? "lost" : "won";
        state += scene.scream.enabled ? " (Scream shows)" : "";
        IEnumerable<string> held = scene.pickup.heldItems.Select(t => t.GetComponent<Item>().itemName.ToString().ToLower());
        IEnumerable<string> crafted = Scene.objects.Where(o => o.name.StartsWith("craftable")).Select(o => o.name.Replace("(Clone)", ""));
        Vector3 at = scene.player.transform.position;
        // Only x and z are shown, the plane that Map draws; the height y is left out.
        return $"t={Time.time:0.00}s player=({at.x:0.00}, {at.z:0.00}) sprite={scene.playerSprite.sprite?.name} held=[{string.Join(", ", held)}] "
            + $"countdown={scene.countdown.fillAmount:0.00} {state} crafted=[{string.Join(", ", crafted)}]";
    }

    // The island from -10 to 10, a unit a cell, north up; the player on top, the crafting spot below all.
    static string Map()
    {
        char[][] grid = Enumerable.Range(0, 21).Select(_ => new string('.', 21).ToCharArray()).ToArray();
        // OrderBy is stable and later writes overwrite, so the crafting spot (0) is drawn first,
        // other objects (1) go over it, and the player (2) goes last, on top.
        foreach (GameObject o in Scene.objects.OrderBy(o => o.tag == "Player" ? 2 : o.GetComponent<Crafting>() ? 0 : 1))
        {
            // Items take the letter at their ItemName's numeric value in "cwlshr", and a crafted
            // copy takes the digit at index 10, just after "craftable ". Anything else, such as
            // the camera, gets a space and is skipped.
            char letter = o.tag == "Player" ? 'P'
                : o.GetComponent<TreeBehavior>() ? 'T'
                : o.GetComponent<Crafting>() ? '#'
                : o.GetComponent<Item>() ? "cwlshr"[(int)o.GetComponent<Item>().itemName]
                : o.name.StartsWith("craftable") ? o.name[10]
                : ' ';
            // Math.Round rounds half to even, so 2.5 gives 2. The crafting spot at (0, 0, -6)
            // lands in column 10 and row 10 - (-6) = 16, and z = 10 is row 0 at the top.
            int x = (int)Math.Round(o.transform.position.x) + 10;
            int row = 10 - (int)Math.Round(o.transform.position.z);
            if (letter != ' ' && x >= 0 && x <= 20 && row >= 0 && row <= 20)
            {
                grid[row][x] = letter;
            }
        }
        return string.Join("\n", grid.Select(row => new string(row))) + "\nP player  T tree  c coconut  w wood  l leaves  s sand  h shell  r rocks  # crafting spot  0-3 crafted";
    }
}

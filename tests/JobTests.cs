/*
 * Plays the scene that IslandScene.Load lays out with seed 13 in steps of Program.Frame, and
 * checks each job by what it leaves behind: positions, velocities, sprite names, held items,
 * crafted copies and sounds. xUnit makes a new JobTests for each test, so each test starts from a
 * fresh scene after one played frame, and Scene.Load clears any axes or keys an earlier test left
 * set. Sounds are counted from console output, which the constructor redirects into a
 * StringWriter. Keys are pressed for one frame through Play, axes are held through Input.axes, and
 * objects are placed by setting their transform positions directly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Item;

// The engine stand-in keeps one scene and one console, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/JOBS.md, each through the scene that the start lays out (seed 13).
public class JobTests
{
    /// <summary>
    /// Seed 13 fixes the island, and the exact counts asserted below, 31 items and 3 coconuts from
    /// 4 presses, depend on it.
    /// </summary>
    readonly IslandScene scene = IslandScene.Load(13);
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // The field initializers, the scene's layout among them, run before this body, so only
        // output from the first frame on is captured.
        Console.SetOut(this.output);
        Play(1);
    }

    Vector3 Player
    {
        get { return this.scene.player.transform.position; }
    }

    /// <summary>
    /// The key is added on the first frame only, and Scene.Play clears keysDown after every frame,
    /// so each call is a single press.
    /// </summary>
    static void Play(int frames, KeyCode? key = null)
    {
        for (int i = 0; i < frames; i++)
        {
            if (key.HasValue && i == 0)
            {
                Input.keysDown.Add(key.Value);
            }
            Scene.Play(Program.Frame);
        }
    }

    static GameObject Live(ItemName kind)
    {
        // First throws when no live object has an Item of that kind; an object without one gives
        // null, which never equals a kind.
        return Scene.objects.First(o => o.GetComponent<Item>()?.itemName == kind);
    }

    int Heard(string sound)
    {
        return this.output.ToString().Split('\n').Count(line => line == "sound: " + sound);
    }

    // Puts the player within reach of the first tree.
    GameObject BesideTree()
    {
        GameObject tree = Scene.objects.First(o => o.name == "tree(Clone)");
        this.scene.player.transform.position = tree.transform.position + new Vector3(5, 0.1f, 0);
        return tree;
    }

    // Drops items just above the crafting spot, plays a little over the 2 s it takes to craft, and
    // gives what has been crafted.
    GameObject[] CraftAtSpot(ItemName first, ItemName second)
    {
        // Both items go 1 unit above the spot, inside its trigger, and 130 frames of 1/60 s come
        // to about 2.17 s.
        Live(first).transform.position = Live(second).transform.position = this.scene.craftingSpot.transform.position + new Vector3(0, 1, 0);
        Play(130);
        return Scene.objects.Where(o => o.name.StartsWith("craftable")).ToArray();
    }

    [Fact]
    public void Walk()
    {
        Vector3 camera = this.scene.camera.position;
        Rigidbody body = this.scene.player.GetComponent<Rigidbody>();
        SpriteRenderer sprite = this.scene.playerSprite;
        Input.axes["Horizontal"] = 1;
        Play(6);
        // moveSpeed / accelerationTime a second; FixedUpdate hands on the speed a frame late.
        Assert.Equal(5 / 0.2f * 5 * Program.Frame, body.velocity.x, 3);
        Play(10);
        Assert.True(sprite.flipX);
        Play(20);
        Assert.Equal(5, body.velocity.x);
        Assert.Equal("player front running", sprite.sprite.name);
        Assert.NotEqual(0, sprite.transform.eulerAngles.z);
        Input.axes["Horizontal"] = -1;
        Input.axes["Vertical"] = 1;
        Play(20);
        Assert.Equal("player back running", sprite.sprite.name);
        Input.axes.Clear();
        for (int frame = 0; frame < 10; frame++)
        {
            // Slows to rest from either side without overshoot.
            Play(1);
            // Each frame's velocity keeps the sign of the last input, so a step past zero would
            // fail here.
            Assert.True(body.velocity.x <= 0 && body.velocity.z >= 0);
        }
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.Equal("player back idle", sprite.sprite.name);
        Assert.True(this.Player.x > 1 && this.Player.z > 0);
        Assert.True(this.scene.camera.position.x > camera.x);
    }

    [Fact]
    public void Island()
    {
        Assert.InRange(Scene.objects.Count(o => o.name == "tree(Clone)"), 4, 60);
        Assert.NotEqual(0, Scene.objects.First(o => o.GetComponent<TreeSway>()).transform.eulerAngles.z);
        Item[] items = Scene.objects.Select(o => o.GetComponent<Item>()).Where(i => i != null).ToArray();
        Assert.Equal(31, items.Length);
        foreach (Item item in items)
        {
            Assert.NotEqual(ItemName.COCONUT, item.itemName);
            Assert.Equal(item.itemName.ToString().ToLower(), item.GetComponentInChildren<SpriteRenderer>().sprite.name);
            Assert.Equal(item.itemName != ItemName.SHELL, item.GetComponent<Rigidbody>().freezeRotation);
            Assert.InRange(item.transform.position.x, -10, 9);
        }
    }

    [Fact]
    public void Coconuts()
    {
        Vector3 spawner = this.BesideTree().GetComponent<TreeBehavior>().coconutSpawner.position;
        int given = 0;
        for (int press = 0; press < 4; press++)
        {
            Play(1, KeyCode.Space);
            // A coconut counts only if an Item sits within 0.001 of the spawner on the press's
            // frame.
            Item coconut = Scene.objects.Select(o => o.GetComponent<Item>()).FirstOrDefault(i => i != null && Vector3.Distance(i.transform.position, spawner) < 0.001f);
            if (coconut != null)
            {
                given++;
                Play(1);
                // Upward at 30 to 150 degrees: at least 6 sin 30, less a frame of gravity.
                Assert.True(coconut.GetComponent<Rigidbody>().velocity.y > 2.8f);
                Assert.Equal("coconut", coconut.GetComponentInChildren<SpriteRenderer>().sprite.name);
            }
        }
        Assert.Equal(3, given);
    }

    [Fact]
    public void PickUpAndThrow()
    {
        Play(1, KeyCode.Space);
        // Single asserts that the first press, with nothing moved, leaves exactly one item held.
        Transform first = this.scene.pickup.heldItems.Single();
        GameObject[] touching = { Live(ItemName.ROCKS), Live(ItemName.LEAVES) };
        // Rocks and leaves both sit 0.5 from the player, well inside the 1.5 reach, yet one press
        // takes only one of them.
        touching[0].transform.position = touching[1].transform.position = this.Player + new Vector3(0.5f, 0, 0);
        Play(1, KeyCode.Space);
        Assert.Equal(2, this.scene.pickup.heldItems.Count);
        Assert.Single(touching, o => o.transform.parent == null);
        Assert.Equal(2, this.Heard("pickup"));
        Transform second = this.scene.pickup.heldItems[1];
        Play(1);
        Assert.Equal(this.scene.playerSprite.transform.position.y + 5, first.position.y);
        Assert.Equal(this.scene.playerSprite.transform.position.y + 7, second.position.y);
        Assert.True(second.GetComponent<Rigidbody>().isKinematic && !second.GetComponent<Collider>().enabled);
        for (int throws = 0; throws < 3; throws++)
        {
            Play(1, KeyCode.LeftShift);
            // Shift throws the newer item and leaves the first one held.
            Assert.Equal(new[] { first }, this.scene.pickup.heldItems);
            // Upward at 30 to 150 degrees: at least 2 sin 30, less a frame of gravity.
            Assert.True(second.GetComponent<Rigidbody>().velocity.y > 0.8f);
            // Two seconds let the thrown item land at y 0 and get its collider back before it is
            // picked up again.
            Play(120);
            Assert.Equal(0, second.position.y);
            Assert.True(second.GetComponent<Collider>().enabled);
            this.scene.player.transform.position = second.position;
            Play(1, KeyCode.Space);
            Assert.Contains(second, this.scene.pickup.heldItems);
        }
    }

    [Fact]
    public void Craft()
    {
        GameObject sand = Live(ItemName.SAND);
        GameObject shell = Live(ItemName.SHELL);
        Assert.Equal(new[] { "craftable 0(Clone)" }, this.CraftAtSpot(ItemName.SAND, ItemName.SHELL).Select(o => o.name));
        Assert.Equal(2, this.Heard("drop"));
        Assert.DoesNotContain(sand, Scene.objects);
        Assert.DoesNotContain(shell, Scene.objects);
        this.CraftAtSpot(ItemName.SAND, ItemName.SHELL);
        // Two crafts are not enough for the last recipe, whose items are consumed all the same.
        GameObject wood = Live(ItemName.WOOD);
        Assert.Equal(2, this.CraftAtSpot(ItemName.WOOD, ItemName.SHELL).Length);
        Assert.DoesNotContain(wood, Scene.objects);
    }

    [Fact]
    public void Win()
    {
        // Island shows no coconuts at the start, so these two presses beside a tree are what give
        // Live coconuts to find for the two recipes below.
        this.BesideTree();
        Play(1, KeyCode.Space);
        Play(1, KeyCode.Space);
        this.CraftAtSpot(ItemName.SAND, ItemName.SHELL);
        this.CraftAtSpot(ItemName.COCONUT, ItemName.WOOD);
        this.CraftAtSpot(ItemName.COCONUT, ItemName.LEAVES);
        this.scene.player.transform.position = this.scene.craftingSpot.transform.position;
        GameObject[] crafted = this.CraftAtSpot(ItemName.WOOD, ItemName.SHELL);
        Assert.Equal(Enumerable.Range(0, 4).Select(i => $"craftable {i}(Clone)"), crafted.Select(o => o.name));
        Assert.Equal(1, this.Heard("win"));
        Assert.True(this.scene.controller.gameOver && !this.scene.controller.lostGame);
        Assert.True(this.scene.player.GetComponent<Rigidbody>().isKinematic);
        float countdown = this.scene.countdown.fillAmount;
        // Once the game is won, ten more frames bring the player closer to the origin and leave
        // the countdown's fill unchanged.
        float distance = Vector3.Distance(this.Player, Vector3.zero);
        Play(10);
        Assert.True(Vector3.Distance(this.Player, Vector3.zero) < distance);
        Assert.Equal(countdown, this.scene.countdown.fillAmount);
    }

    [Fact]
    public void Lose()
    {
        // With the constructor's frame, 1 + 1790 + 11 = 1802 frames, about 30.03 s, have played
        // when the loss is checked.
        Play(1790);
        Input.axes["Vertical"] = 1;
        Play(11);
        Assert.True(this.scene.controller.lostGame && this.scene.scream.enabled);
        Vector3 lost = this.Player;
        Vector3 camera = this.scene.camera.position;
        // After the loss, input moves the player by at most 0.1 in x and not at all in z, and the
        // camera stays put.
        Input.axes["Horizontal"] = 1;
        Play(30);
        Assert.InRange(this.Player.x, lost.x - 0.1f, lost.x + 0.1f);
        Assert.Equal(lost.z, this.Player.z);
        Assert.Equal(camera, this.scene.camera.position);
        Assert.Equal("player front idle", this.scene.playerSprite.sprite.name);
        Assert.Equal(1, this.scene.countdown.fillAmount);
        Assert.Equal(1, this.Heard("loss"));
    }
}

// The start: builds, in code, the objects that the scripts look up, then runs frames on the engine
// stand-in (stubs/UnityEngine) with the keys and pointer of each typed line.
using System.Globalization;
using UnityEngine;

public static class Example
{
    public static GameObject player;

    public static void Main()
    {
        Build();
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) Play(line);
    }

    /// <summary>A fresh scene: a walk to the right passes the pickups, the weld torch box, the screw, nut and oil, then the platform.</summary>
    public static void Build()
    {
        Engine.Reset();
        Box(Make("Ground", "Untagged", 10, -0.5f), 40, 1);
        player = Make("Player", "Player", 0, 0.25f);
        Box(player, 0.5f, 0.5f);
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<MainCharacter>();

        // Children 0 to 3, in the order MainCharacter expects, all inactive until picked up.
        var screwdriver = Make("Screwdriver", "Untagged", 0, 0, player);
        screwdriver.AddComponent<Screwdriver>();
        screwdriver.AddComponent<AudioSource>();
        Box(screwdriver, 1, 1, true);
        Make("Weldtorch", "Untagged", 0, 0, player);
        var wrench = Make("Wrench", "Untagged", 0, 0, player);
        wrench.AddComponent<Wrench>();
        Box(wrench, 1, 1, true);
        var washer = Make("Powerwasher", "Untagged", 0, 0, player);
        // Turned half round, so that its negative x, along which water leaves, points where the washer aims.
        Make("Spout", "Spout", 0.5f, 0, washer).transform.Rotate(0, 0, 180);
        var powerWasher = washer.AddComponent<PowerWasher>();
        powerWasher.otherClip = new AudioClip { name = "spray" };
        washer.AddComponent<AudioSource>().clip = new AudioClip { name = "start" };
        for (int i = 0; i < 4; i++) player.transform.GetChild(i).gameObject.SetActive(false);

        // The water prefab waits under an inactive holder, so only its copies act.
        var prefabs = Make("Prefabs", "Untagged", 0, -20);
        powerWasher.clone = Make("Water", "Water", 0, 0, prefabs);
        powerWasher.clone.AddComponent<Rigidbody>();
        Box(powerWasher.clone, 0.1f, 0.1f, true);
        powerWasher.clone.AddComponent<Water>();
        prefabs.SetActive(false);

        Box(Make("Screwdriver pickup", "Screwdriver", 3, 0.25f), 0.5f, 0.5f, true);
        Box(Make("Wrench pickup", "Wrench", 6, 0.25f), 0.5f, 0.5f, true);
        Box(Make("Powerwasher pickup", "Powerwasher", 9, 0.25f), 0.5f, 0.5f, true);
        var weldtorch = Make("Weldtorch box", "Weldtorch", 12, 0.25f);
        Box(weldtorch, 0.5f, 0.5f);
        weldtorch.AddComponent<Pickup>();
        var screw = Make("Screw", "Screw", 15, 0.25f);
        screw.AddComponent<SpriteRenderer>();
        Box(screw, 0.5f, 0.5f, true);
        Box(Make("Nut", "Nut", 17, 0.25f), 0.5f, 0.5f, true);
        Box(Make("Oil", "Oil", 20, 0.25f), 0.5f, 0.5f, true);

        // Rises from inside the ground to 2.7, then starts again from the bottom.
        var platform = Make("Platform", "Untagged", 24, -0.3f);
        platform.AddComponent<MeshRenderer>();
        Box(platform, 2, 0.2f);
        var moving = platform.AddComponent<MovingPlatform>();
        (moving.speed, moving.max, moving.offset) = (0.02f, 1.5f, 1.2f);

        var canvas = Make("Canvas", "Canvas", 10, 6);
        canvas.AddComponent<TextAppear>();
        for (int i = 0; i < 4; i++) Make("Marker " + i, "Untagged", i - 1.5f, 0, canvas).SetActive(false);
        Make("Finish", "Finish", 28, 0.5f);
        Make("Text", "Text", 10, 5).AddComponent<SpriteRenderer>().enabled = false;
        var camera = Make("Main Camera", "MainCamera", 10, 2);
        camera.transform.position = new Vector3(10, 2, -10);
        camera.AddComponent<Camera>();
        Make("Mount", "Mount", 0, 3).transform.Rotate(30, 0, 0);
        Make("Turning tool", "Untagged", 2, 3).AddComponent<ToolRotateAround>();
    }

    static GameObject Make(string name, string tag, float x, float y, GameObject parent = null)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent?.transform);
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    static void Box(GameObject owner, float width, float height, bool trigger = false)
    {
        var box = owner.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 1);
        box.isTrigger = trigger;
    }

    /// <summary>
    /// One typed line: key names to press and hold, "mouse X Y" for the pointer, a number of frames
    /// (1 if none); or "look". Prints a status line after the frames.
    /// </summary>
    public static void Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 1 && words[0].Equals("look", StringComparison.OrdinalIgnoreCase))
        {
            Look();
            return;
        }
        var (keys, frames, pointer) = (new List<KeyCode>(), 1, Input.mousePosition);
        for (int i = 0; i < words.Length; i++)
        {
            if (words[i] == "mouse" && i + 2 < words.Length && float.TryParse(words[i + 1], CultureInfo.InvariantCulture, out var x) && float.TryParse(words[i + 2], CultureInfo.InvariantCulture, out var y))
            {
                pointer = new Vector3(x, y, 0);
                i += 2;
            }
            else if (int.TryParse(words[i], out var count)) frames = count;
            else if (Enum.TryParse(words[i], true, out KeyCode key)) keys.Add(key);
            else
            {
                Console.WriteLine($"unknown word '{words[i]}': line skipped");
                return;
            }
        }
        Input.mousePosition = pointer;
        Input.Press(keys.ToArray());
        for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
        if (Engine.quit)
        {
            Console.WriteLine("The game called Application.Quit: the run ends.");
            return;
        }
        var tools = Enumerable.Range(0, 4).Select(player.transform.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name);
        Console.WriteLine($"t={Time.time.ToString("F2", CultureInfo.InvariantCulture)} position={player.transform.position} velocity={player.GetComponent<Rigidbody>().velocity} " +
            $"facing={(player.transform.eulerAngles.y > 90 ? "right" : "left")} jumping={player.GetComponent<Animator>().GetBool("Jumping")} tools=[{string.Join(", ", tools)}]");
    }

    static void Look()
    {
        foreach (var seen in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var sprite = seen.GetComponent<SpriteRenderer>();
            Console.WriteLine($"  {seen.name} [{seen.tag}] at {seen.transform.position} angle {seen.transform.eulerAngles.z:F0}" +
                (sprite == null ? "" : $" colour {sprite.color} {(sprite.enabled ? "shown" : "hidden")}"));
        }
    }
}

// Plays the engine's part: builds each level as its scene would, runs frames on typed input, prints the screen.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Name of the last level built, printed at the start of each output line.
    /// </summary>
    static string level;

    public static void Main()
    {
        // LoadLevel only records the name, so Load has to build the title scene here.
        Application.LoadLevel("title");
        Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A line "x y" runs one frame, "x y click" runs one clicked frame, and "x y n" runs n
            // frames without a click, as in "600 520 click"; fewer than two words throws.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Input.mousePosition = new Vector3(float.Parse(words[0]), float.Parse(words[1]), 0);
            Input.click = words.Length > 2 && words[2] == "click";
            int frames = words.Length > 2 && !Input.click ? int.Parse(words[2]) : 1;
            for (int i = 0; i < frames; i++)
            {
                Application.Frame();
                // Loading after each frame lets a level requested during that frame replace the
                // scene before the next frame runs.
                Load();
            }
            // Lists each scene object with its position to one decimal and any GUIText in quotes,
            // then appends the button labels still recorded, in brackets.
            Console.WriteLine(level + ":" + string.Join(";", Application.scene.Select(o =>
                $" {o.name} {o.transform.position.x:0.0},{o.transform.position.y:0.0}" +
                (o.GetComponent<GUIText>() is GUIText text ? $" \"{text.text}\"" : "")))
                + string.Concat(GUI.labels.Select(label => $" [{label}]")));
        }
    }

    static void Load()
    {
        if (Application.levelToLoad != null)
            Build(Application.levelToLoad);
    }

    public static void Build(string name)
    {
        level = name;
        // Cleared first so that Load does not rebuild the level on every later frame.
        Application.levelToLoad = null;
        Application.scene.Clear();
        GUI.labels.Clear();
        if (name == "title") Add("title").AddComponent<Title>();
        if (name == "story") Add("story").AddComponent<story>();
        // Any other name, such as a requested "end", leaves an empty scene.
        if (name != "thebreakup") return;
        // Kept out of the scene as the template handed to the scripts, so only copies made by
        // Instantiate show up.
        var explosion = new GameObject("explosion");
        explosion.AddComponent<ParticleSystem>();
        explosion.AddComponent<DestroyParticleSystem>();
        var player = Add("character", 30, 2);
        player.AddComponent<Collider>();
        player.AddComponent<AudioSource>();
        player.AddComponent<Animation>();
        var script = player.AddComponent<character>();
        script.health = 2;
        script.clip1 = new AudioClip { name = "catch" };
        script.clip2 = new AudioClip { name = "boom" };
        script.explosion = explosion;
        script.hitCounter = Add("hitCounter").AddComponent<GUIText>();
        script.healthCounter = Add("healthCounter").AddComponent<GUIText>();
        // The stein starts at x 20 and falls at 10, and the bomb starts at x 40 and falls at 15,
        // both from y 50 and tagged with their names.
        foreach (var (tag, x, speed) in new[] { ("stein", 20, 10), ("bomb", 40, 15) })
        {
            var falling = Add(tag, x, 50);
            falling.tag = tag;
            falling.AddComponent<Collider>();
            falling.AddComponent<AudioSource>();
            var fall = falling.AddComponent<FallingObject>();
            fall.speed = speed;
            fall.audioClips = new[] { new AudioClip { name = "splash" }, new AudioClip { name = "thud" } };
            fall.prefab = explosion;
        }
    }

    static GameObject Add(string name, float x = 0, float y = 0)
    {
        var created = new GameObject(name);
        created.transform.position = new Vector3(x, y, -16);
        Application.scene.Add(created);
        return created;
    }
}

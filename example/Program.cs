// The start: the host's part, which Unity's editor and player do for the game. It builds the scenes
// "prueba1" and "Nivel1" in code, wired as their scene files would be, with blank placeholder
// sprites and clips, and plays one frame for each line of standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Registers the two scene builders, loads the title, then turns each line of standard input into
// one frame. Host.Play parses the line into held keys, axis values, contacts and a time step,
// hands them to Input and World, runs World.Frame and returns the Status line that is printed.
// Register must come before World.Load, which looks the scene's builder up by name.
Host.Register();
World.Load("prueba1");
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(Host.Play(line));
}

public static class Host
{
    public static void Register()
    {
        // World.Load and SceneManager.LoadScene look scenes up by these keys; calling Register
        // again only overwrites the same two entries.
        SceneManager.builders["prueba1"] = Title;
        SceneManager.builders["Nivel1"] = Level;
    }

    static void Title()
    {
        Make("Title", 0, 0).AddComponent<ControllerIinicia>().LeveltoLoad = "Nivel1";
    }

    static void Level()
    {
        // Every load runs this anew on an emptied world, so no object or component from an earlier
        // load is reused.
        var controller = Make("Controller", 0, 0).AddComponent<Controller>();
        controller.startScreen = Make("StartScreen", 0, 0);
        controller.finalScreen = Make("FinalScreen", 0, 0);
        controller.finalScreen.SetActive(false);
        var score = Make("Score", 0, 0);
        // The Text sits on the same object as CoinsNumber, so Status can read the score through
        // coinsNumber.GetComponent<Text>().
        score.AddComponent<Text>().text = "0";
        controller.coinsNumber = score.AddComponent<CoinsNumber>();

        var sounds = Make("Sounds", 0, 0).AddComponent<Sounds>();
        sounds.audio = controller;
        // Three AudioSources share one object, and GetComponent<AudioSource> would return only the
        // first, so each is reached through its own field.
        sounds.songs = sounds.gameObject.AddComponent<AudioSource>();
        sounds.effects = sounds.gameObject.AddComponent<AudioSource>();
        sounds.onWin = sounds.gameObject.AddComponent<AudioSource>();
        sounds.song = new AudioClip { name = "song" };
        sounds.coin = new AudioClip { name = "coin" };
        sounds.bullet = new AudioClip { name = "bullet" };
        sounds.die = new AudioClip { name = "die" };
        sounds.win = new AudioClip { name = "win" };
        sounds.jump = new AudioClip { name = "jump" };
        sounds.explotion = new AudioClip { name = "explotion" };

        // Passing trigger false gives the player a solid collider, so its contacts arrive as
        // collisions unless the other side is a trigger.
        var player = Make("Player", 0, 1, false, "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "player" };
        var character = player.AddComponent<Character>();
        character.sounds = sounds;
        // Make sets the position before the parent, and the parent setter keeps the world
        // position, so (0, 1) is a world point: with the player at (0, 1) the aim pivot's offset
        // is zero. The aim pivot gets no collider; the shield gets a trigger.
        character.pivot = Make("Aim", 0, 1, parent: player.transform);
        character.pivotShield = Make("Shield", 0, 1, true, parent: player.transform);
        character.pivotShield.AddComponent<Shield>();

        // Platforms sit at x 0, 6 and 12 on y 0; the first is kept so the player can be seated on
        // it below.
        var first = Platform("Platform1", 0, false);
        Platform("Platform2", 6, true);
        Platform("Platform3", 12, false).isStatic = true;

        var camera = Make("Camera", 0, 0).AddComponent<Camera>();
        camera.controller = controller;
        camera.character = character;
        camera.distance = 0.05f;
        // As a child of the camera, the barrier keeps its offset and moves with it.
        var barrier = Make("Barrier", 0, 0, parent: camera.transform).AddComponent<Barrier>();
        barrier.controller = controller;
        barrier.player = player;

        // One parent is shared by the bullets of both enemies.
        var pool = Make("BulletPool", 0, 0).transform;
        var enemy = Make("Enemy", 10, 5).AddComponent<Enemy>();
        // Turned 180° about z, its transform.up is (-sin 180°, cos 180°) = (0, -1), pointing down.
        enemy.transform.rotation = Quaternion.Euler(0, 0, 180);
        enemy.sounds = sounds;
        enemy.controller = controller;
        enemy.bulletPool = pool;
        enemy.bullet = Bullet("Bullet", controller, player.transform);
        var enemy2 = Make("Enemy2", 16, 5).AddComponent<Enemy2>();
        enemy2.startingTime = 1.2f;
        enemy2.sounds = sounds;
        enemy2.controller = controller;
        enemy2.bulletPool = pool;
        enemy2.bullet = Bullet("Bullet2", controller, player.transform);

        // Coins are triggers tagged Coins; the floor and ceiling below are solid and untagged.
        Make("Coin1", 3, 2, true, "Coins").AddComponent<Coins>().puntos = controller;
        Make("Coin2", 9, 2, true, "Coins").AddComponent<Coins>().puntos = controller;
        Make("Floor", 0, -5, false).AddComponent<Piso>().controller = controller;
        Make("Ceiling", 0, 8, false).AddComponent<techo>();

        var goal = Make("Goal", 30, 0, true);
        goal.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "goal" };
        var final = goal.AddComponent<Final>();
        final.winner = Make("WinnerScreen", 0, 0);
        final.winner.SetActive(false);
        final.sounds = sounds;
        final.controller = controller;
        final.winning = new Sprite { name = "winning" };

        // The player rests on the first platform, as the physics reports on the first frame.
        World.Contact(player, first.gameObject);
    }

    /// <summary>
    /// A null trigger leaves the object without a collider; true or false adds a Collider2D with
    /// that isTrigger.
    /// </summary>
    static GameObject Make(string name, float x, float y, bool? trigger = null, string tag = "Untagged", Transform parent = null)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y);
        made.transform.parent = parent;
        if (trigger != null)
        {
            made.AddComponent<Collider2D>().isTrigger = trigger.Value;
        }
        return made;
    }

    static TestCollisionScript Platform(string name, float x, bool upDown)
    {
        var platform = Make(name, x, 0, false).AddComponent<TestCollisionScript>();
        platform.interval = 2;
        platform.speed = 0.05f;
        platform.upDown = upDown;
        return platform;
    }

    // A prefab: an asset that Instantiate copies, not an object of the scene.
    static GameObject Bullet(string tag, Controller controller, Transform player)
    {
        var bullet = Make(tag, 0, 0, true, tag);
        bullet.AddComponent<Rigidbody2D>();
        var bullets = bullet.AddComponent<Bullets>();
        bullets.controller = controller;
        bullets.player = player;
        // Taking the prefab out of World.objects keeps it from running Start or Update, from
        // GameObject.Find and from Status's bullet list. Only its Instantiate copies, which the
        // GameObject constructor adds, take part.
        World.objects.Remove(bullet);
        return bullet;
    }

    // One line is one frame: held KeyCode names, Axis=value, "touch A B" and "+SECONDS".
    public static string Play(string line)
    {
        // Words are separated by spaces and checked in order: touch, then a leading +, then
        // name=value, else a key name.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var keys = new List<KeyCode>();
        var axes = new Dictionary<string, float>();
        var touches = new List<(string, string)>();
        double seconds = 0.1;
        for (int i = 0; i < words.Length; i++)
        {
            var parts = words[i].Split('=');
            if (words[i] == "touch")
            {
                // touch takes the next two words as object names; a touch without two names after
                // it throws.
                touches.Add((words[++i], words[++i]));
            }
            else if (words[i].StartsWith("+"))
            {
                // double.Parse accepts the leading plus, so +0.5 gives a 0.5 s frame; the last
                // such word wins.
                seconds = double.Parse(words[i]);
            }
            else if (parts.Length == 2)
            {
                axes[parts[0]] = float.Parse(parts[1]);
            }
            else
            {
                // Any other word must be a KeyCode name, or Enum.Parse throws.
                keys.Add(Enum.Parse<KeyCode>(words[i]));
            }
        }
        // Input is set first, so contact handlers and this frame's updates see the new keys. A key
        // counts as pressed only on the first line that holds it.
        Input.Set(keys, axes);
        foreach (var (a, b) in touches)
        {
            // Contacts are delivered before the frame advances the clock. A name that Find misses,
            // because it is absent or inactive, gives null and the contact is dropped.
            World.Contact(GameObject.Find(a), GameObject.Find(b));
        }
        World.Frame(seconds);
        return Status();
    }

    public static string Status()
    {
        if (World.scene != "Nivel1")
        {
            return World.scene;
        }
        var controller = GameObject.Find("Controller").GetComponent<Controller>();
        var player = GameObject.Find("Player");
        var character = player.GetComponent<Character>();
        var sounds = GameObject.Find("Sounds").GetComponent<Sounds>();
        var aim = character.pivot.active ? "aim=" + Angle(character.pivot) : "shield=" + Angle(character.pivotShield);
        // Only fired copies count, since the prefabs left World.objects; each is shown by its
        // velocity.
        var bullets = World.objects.Where(o => o.GetComponent<Bullets>() != null).Select(o => Show(o.GetComponent<Rigidbody2D>().velocity));
        return $"Nivel1 run={(controller.runing ? "on" : "off")} start={Shows(controller.startScreen)} final={Shows(controller.finalScreen)}"
            + $" winner={Shows(GameObject.Find("Goal").GetComponent<Final>().winner)} score={controller.coinsNumber.GetComponent<Text>().text}"
            + $" player={Show(player.transform.position)} on={(player.transform.parent == null ? "nothing" : player.transform.parent.gameObject.name)}"
            + $" {aim} camera={GameObject.Find("Camera").transform.position.x:0.##} bullets=[{string.Join(" ", bullets)}]"
            + $" song={Plays(sounds.songs)} effects={Plays(sounds.effects)} win={Plays(sounds.onWin)}";
    }

    static string Shows(GameObject screen) => screen.active ? "shown" : "hidden";
    static string Angle(GameObject pivot) => $"{pivot.transform.rotation.eulerAngles.z:0.#}";
    /// <summary>
    /// Up to two decimals are shown, so (3, 1.5) prints as (3,1.5).
    /// </summary>
    static string Show(Vector3 v) => $"({v.x:0.##},{v.y:0.##})";
    /// <summary>
    /// A source shows its clip's name while it plays, otherwise a dash.
    /// </summary>
    static string Plays(AudioSource source) => source.isPlaying ? source.clip.name : "-";
}

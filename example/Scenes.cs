// The example's scenes, built in code from the game's scripts as the engine player would load
// them from the build list.
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// The position in this array is the build index that Engine.Load and Application.loadedLevel
    /// use, so Level1 to Level12 sit at 1 to 12, which is the range that Build checks.
    /// </summary>
    public static readonly string[] names =
    {
        "MainMenu", "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7", "Level8",
        "Level9", "Level10", "Level11", "Level12", "1-2", "ClosingLevel", "scoreBoard"
    };

    /// <summary>
    /// Sets up the screen and the build list, then loads the scene of that name.
    /// </summary>
    public static void Start(string scene)
    {
        // The size is set before any scene is built, so scripts that read Screen.width or
        // Screen.height in Start get 1024 by 768.
        Screen.width = 1024;
        Screen.height = 768;
        Engine.scenes = names;
        // The hook must be in place before Load, because Load calls it, and later level changes
        // through Engine.pendingLevel call it too.
        Engine.build = Build;
        Engine.Load(Array.IndexOf(names, scene));
    }

    public static void Build(int index)
    {
        Console.WriteLine("Scene loaded: " + names[index]);
        // Only the twelve numbered levels get the plane, gates and enemies; the menu, 1-2,
        // ClosingLevel and scoreBoard scenes get only what follows.
        if (index >= 1 && index <= 12)
        {
            Level(index);
        }
        GUIText heading = null;
        GUIText hint = null;
        // Outside 1-2, heading and hint stay null, so the menu's t1 and t2 are null there.
        if (names[index] == "1-2")
        {
            Make("Analytics").AddComponent<GoogleAnalytics>();
            heading = Text("Heading");
            hint = Text("Hint");
        }
        if (names[index] == "scoreBoard")
        {
            for (int level = 1; level <= 12; level++)
            {
                // The "00" format gives Score01 to Score12, all tagged Rezultati.
                Text("Score" + level.ToString("00")).tag = "Rezultati";
            }
        }
        // Every scene, menus included, gets its own pause menu object.
        pauseMenu1 menu = Make("Menu").AddComponent<pauseMenu1>();
        menu.t1 = heading;
        menu.t2 = hint;
    }

    static void Level(int index)
    {
        // The ground box is 2000 by 1 by 2000 at the origin, so its top face is at y 0.5, and it
        // is not a trigger.
        Make("Zemlja", new Vector3(0, 0, 0), null, "Planina").AddComponent<Collider>().size = new Vector3(2000, 1, 2000);

        GameObject plane = Make("Avion", new Vector3(-60, 10, 0), null, "Avion");
        avion flight = plane.AddComponent<avion>();
        AvionCheckpoint gates = plane.AddComponent<AvionCheckpoint>();
        // The plane's box is a trigger, so overlapping the solid ground or an enemy's box counts
        // as a trigger contact.
        plane.AddComponent<Collider>().isTrigger = true;
        Make("AvionPoint", new Vector3(-57, 10, 0), plane.transform);
        Make("Wing", new Vector3(-60, 10, 1), plane.transform, "DeoAviona").AddComponent<ConstantForce>();
        Make("Tail", new Vector3(-61, 10, 0), plane.transform, "DeoAviona").AddComponent<ConstantForce>();
        // Prefab takes the explosion out of the scene, so it serves only as a template to copy.
        flight.explosion = Engine.Prefab(Make("Explosion"));
        flight.missile = Missile(true);
        flight.guiScore = Text("Score");
        flight.guiInfo = Text("Info");
        flight.lifeIcon = Texture("life");
        flight.timeIcon = Texture("time");
        flight.crashSound = Sound("crash");
        flight.gateSound = Sound("gate");

        GameObject camera = Make("Main Camera", new Vector3(-60, 10, -20), null, "MainCamera");
        camera.AddComponent<Camera>();
        pratiAvion follow = camera.AddComponent<pratiAvion>();
        follow.player = plane;
        follow.offset = new Vector3(0, 0, -20);
        Make("Muzika", camera.transform.position, camera.transform).AddComponent<AudioSource>();

        Make("MinimapPlane", new Vector3(1, 0, 0), Make("minimap").transform);

        Transform gateRoot = Make("Kapije").transform;
        Transform fontRoot = Make("font").transform;
        Transform helpRoot = index == 1 ? Make("help").transform : null;
        // Five gates stand at x -50, -40, -30, -20 and -10, at height 10; each is a 1 by 6 by 1
        // trigger, and the array order is the order to pass them.
        gates.checkPointArray = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject gate = Make("CheckPintTrigger" + (i + 1), new Vector3(-50 + 10 * i, 10, 0), gateRoot, "CheckPoint");
            gate.AddComponent<checkpoints>();
            gate.AddComponent<Renderer>();
            Collider box = gate.AddComponent<Collider>();
            box.isTrigger = true;
            box.size = new Vector3(1, 6, 1);
            if (index == 4)
            {
                gate.AddComponent<upDownCheckpoint>();
            }
            gates.checkPointArray[i] = gate.transform;
            // Only the first gate's marker starts enabled; the help markers on level 1 and the
            // lights on level 7 follow the same rule.
            Make("Text_" + i, gate.transform.position, fontRoot).AddComponent<Renderer>().enabled = i == 0;
            if (helpRoot != null)
            {
                Make("hit" + i, gate.transform.position, helpRoot).AddComponent<Renderer>().enabled = i == 0;
            }
            if (index == 7)
            {
                Make("L" + i, gate.transform.position).AddComponent<Light>().enabled = i == 0;
            }
        }

        // The enemy is a template at the origin; both spawners hold this same object, and Hover
        // reuses the plane's explosion.
        GameObject enemy = Engine.Prefab(Make("Enemy", new Vector3(0, 0, 0), null, "Neprijatelj"));
        Hover hover = enemy.AddComponent<Hover>();
        enemy.AddComponent<Collider>().isTrigger = true;
        enemy.AddComponent<ConstantForce>();
        hover.Paket = Engine.Prefab(Make("Paket"));
        hover.explosion = flight.explosion;
        Make("Spawn", new Vector3(40, 30, 0)).AddComponent<spawn>().Enemy = enemy;
        Make("SpawnBack", new Vector3(80, 40, 0)).AddComponent<spawnBack>().Enemy = enemy;
        // Only level 8 has a launcher, and it gets an enemy missile (nasaRaketa false).
        if (index == 8)
        {
            WeaponLauncherAvion launcher = Make("Launcher", new Vector3(0, 2, 0)).AddComponent<WeaponLauncherAvion>();
            launcher.missile = Missile(false);
            launcher.SoundGun = new[] { Sound("launch") };
        }

        Make("TopBar").AddComponent<GUITexture>().gameObject.AddComponent<topBackground>();
        Make("Analytics").AddComponent<GoogleAnalytics>();
    }

    static GameObject Missile(bool ours)
    {
        // Each call makes its own missile template and its own explosion template.
        GameObject missile = Engine.Prefab(Make("Missile"));
        MoverMissile mover = missile.AddComponent<MoverMissile>();
        mover.nasaRaketa = ours;
        mover.explosion = Engine.Prefab(Make("Explosion"));
        mover.crashSound = Sound("hit");
        missile.AddComponent<AudioSource>();
        missile.AddComponent<Collider>().isTrigger = true;
        return missile;
    }

    /// <summary>
    /// The defaults are the origin, no parent and Untagged, so a bare Make("X") gives an untagged
    /// root object at the origin.
    /// </summary>
    static GameObject Make(string name, Vector3 position = new Vector3(), Transform parent = null, string tag = "Untagged")
    {
        var made = new GameObject(name);
        made.tag = tag;
        made.transform.position = position;
        made.transform.parent = parent;
        return made;
    }

    static GUIText Text(string name)
    {
        return Make(name).AddComponent<GUIText>();
    }

    static Texture2D Texture(string name)
    {
        // Textures and clips carry only a name, which is all that the printed state shows of them.
        return new Texture2D { name = name };
    }

    static AudioClip Sound(string name)
    {
        return new AudioClip { name = name };
    }
}

// The host's scenes, built in code with the objects, names, tags and Inspector values that the
// game's scripts expect, as the Unity editor would have saved them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Each builder makes one scene's objects; Engine.Load runs it and then wakes the new components.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These names are the keys that Engine.Start and SceneManager.LoadScene look up; an
    /// unregistered name throws in Engine.Load.
    /// </summary>
    public static void Register()
    {
        Engine.Register("splash", Splash);
        Engine.Register("menu", () => Make("menu background"));
        Engine.Register("environment 1", () => Environment(1));
        Engine.Register("environment 2", () => Environment(2));
    }

    /// <summary>
    /// The tag and parent are set before SetActive. Components on an object made inactive here only
    /// wake once it becomes active in the hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Returns the added component, which is why callers append .gameObject when they need the
    /// object.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null, bool active = true, string tag = "Untagged") where T : Component, new() =>
        Make(name, parent, active, tag).AddComponent<T>();

    /// <summary>
    /// Numbered from 1: Sprites("season", 2) gives "season 1" and "season 2".
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(1, count).Select(i => new Sprite { name = name + " " + i }).ToArray();

    /// <summary>
    /// Builds the GUI tree that guimanager's fields point at. Only the splash image, main panel,
    /// map button, objectives and kill counter start visible.
    /// </summary>
    static void Splash()
    {
        var root = Make("GUI");
        var gui = root.AddComponent<guimanager>();
        gui.splash = Make<Image>("splash", root);
        gui.mainpanel = Make("mainpanel", root);
        // The settings panel is a child of the main panel, so it can only show while the main
        // panel is active.
        gui.settingpanel = Make("settingpanel", gui.mainpanel, false);
        gui.soundon = Make<Image>("soundon", gui.settingpanel).gameObject;
        gui.soundoff = Make<Image>("soundoff", gui.settingpanel).gameObject;
        gui.levelpanel = Make<Image>("levelpanel", root, false).gameObject;
        gui.lockimage = Make("lockimage", gui.levelpanel, false);
        gui.playimage = Make("playimage", gui.levelpanel);
        gui.levels = new GameObject[6];
        // Six level entries. Only "level 1" is active, and only its play button is interactable,
        // so at the start only the first level is open.
        for (int i = 0; i < 6; i++)
        {
            gui.levels[i] = Make("level " + (i + 1), gui.levelpanel, i == 0);
            Make<Button>("play " + (i + 1), gui.levels[i]).interactable = i == 0;
        }
        gui.seasons = Sprites("season", 2);
        gui.companel = Make("companel", root, false);
        Make("next", gui.companel);
        gui.gameoverpanel = Make("gameoverpanel", root, false);
        gui.pausepanel = Make("pausepanel", root, false);
        gui.mappanel = Make("mappanel", root, false);
        gui.loadingscreen = Make<Image>("loadingscreen", root, false).gameObject;
        gui.mapbutton = Make("mapbutton", root);
        gui.objectives = Enumerable.Range(1, 3).Select(i => Make<Image>("objective " + i, root).gameObject).ToArray();
        gui.remainingkills = Make<Text>("remainingkills", root);
        // birdfeathure and birdbase are parallel arrays in the order brown, white, black, so index
        // 0 is brown in both.
        gui.birdMaterial = new[] { new Material { name = "eagle feathers" }, new Material { name = "eagle base" } };
        string[] colours = { "brown", "white", "black" };
        gui.birdfeathure = colours.Select(c => new Texture { name = c + " feathers" }).ToArray();
        gui.birdbase = colours.Select(c => new Texture { name = c + " base" }).ToArray();
        // A root object of its own, outside the GUI tree.
        Make<Adsapi>("Adsapi").showTestMenu = true;
    }

    /// <summary>
    /// The number picks the animal set and sets LevelManager.issecondseason, which is true only for
    /// 2.
    /// </summary>
    static void Environment(int number)
    {
        var canvas = Make("gameplay canvas");
        // Tagged Player; its CharacterController moves it and holds it on the ground plane y = 0.
        var eagle = Make("eagle", tag: "Player");
        eagle.AddComponent<CharacterController>();
        var model = Make<Animator>("model", eagle).gameObject;
        var carcass = Make<Rigidbody>("carcass").gameObject;
        carcass.transform.position = new Vector3(3, 0, 3);
        carcass.AddComponent<BoxCollider>();
        carcass.AddComponent<BoxCollider>();
        var player = eagle.AddComponent<ThidPersonExampleController>();
        // These sliders keep the default range 0 to 1, and any value set on them is clamped to it.
        player.boostslider = Make<Slider>("boost", canvas);
        player.hungerslider = Make<Slider>("hunger", canvas);
        player.healthslider = Make<Slider>("health", canvas);
        // Health alone gets the range 0 to 100.
        player.healthslider.maxValue = 100;
        player.eatbtn = Make("eat", canvas, false);
        player.grabbtn = Make("grab", canvas);
        player.dropbtn = Make("drop", canvas, false);
        player.eatlimit = 1;
        player.carrybone = Make("carry bone", model);
        // Placed half a unit below the model, which is the point the eagle carries things from.
        player.carrybone.transform.localPosition = new Vector3(0, -0.5f, 0);
        player.carryobj = carcass;

        // The MainCamera tag is what Camera.main searches for, so SmoothFollow's camera is found
        // through it.
        var camera = Make<Camera>("Main Camera", tag: "MainCamera");
        camera.transform.position = new Vector3(0, 2, -10);
        camera.gameObject.AddComponent<SmoothFollow>().target = eagle.transform;
        var map = Make<Camera>("map camera");
        map.gameObject.AddComponent<mapcamera>().player = eagle.transform;
        // Minimap markers are placed from their owners' offsets to this map camera.
        Make<MiniMapController>("minimap").mapcamera = map.transform;
        var sound = Make<soundmanager>("soundmanager");
        sound.background = sound.gameObject.AddComponent<AudioSource>();
        sound.flapping = sound.gameObject.AddComponent<AudioSource>();
        sound.dive = sound.gameObject.AddComponent<AudioSource>();
        sound.eagleattack = sound.gameObject.AddComponent<AudioSource>();
        Make<distanceCheck>("distanceCheck");

        var level = Make<LevelManager>("LevelManager");
        level.description = Make<Text>("description", canvas, false);
        level.desImage = Make<Image>("description image", canvas, false);
        // Six sprites each for objectives still open and objectives done.
        level.objectiveEnable = Sprites("objective", 6);
        level.objectiveDisabled = Sprites("objective done", 6);
        level.lastobj = Make<Text>("last target", canvas, false).gameObject;
        level.issecondseason = number == 2;

        var nest = Make<nest>("Nest").gameObject;
        nest.AddComponent<BoxCollider>();
        nest.AddComponent<makeMapObject>().image = Icon("nest");
        // Tagged water and placed 40 units west of the nest.
        Make("water", tag: "water").AddComponent<BoxCollider>().transform.position = new Vector3(-40, 0, 0);

        // Of each species, the most that one of the environment's levels asks for, within 30 units
        // of the nest, and one more beyond 200 units.
        var wanted = number == 1 ? new[] { ("rabbit", 3), ("duck", 2), ("boar", 3) } : new[] { ("rabbit", 3), ("chicken", 3), ("boar", 2), ("stag", 4) };
        // Each species gets most + 1 animals. Rabbit, at s = 0 with most = 3, gets animals at
        // distances 15, 19 and 23, angles 0, 0.4 and 0.8, plus rabbit 4 at distance 250 and angle
        // 1.2. The largest near distance, for stag at i = 3, is 27.
        for (int s = 0; s < wanted.Length; s++)
        {
            var (species, most) = wanted[s];
            var icon = Icon(species);
            for (int i = 0; i <= most; i++)
            {
                float angle = s * 1.5f + i * 0.4f, distance = i < most ? 15 + 4 * i : 250;
                var at = new Vector3(MathF.Sin(angle) * distance, 0, MathF.Cos(angle) * distance);
                string name = species + " " + (i + 1);
                // In environment 2 each animal sits under a root object of its own named "<name>
                // parent"; in environment 1 it is a root itself. The tag is the species name.
                var animal = Make(name, number == 2 ? Make(name + " parent") : null, tag: species);
                animal.transform.position = at;
                animal.AddComponent<NavMeshAgent>();
                animal.AddComponent<Animator>();
                // The collider starts disabled and the health bar inactive.
                animal.AddComponent<BoxCollider>().enabled = false;
                animal.AddComponent<makeMapObject>().image = icon;
                var prey = animal.AddComponent<attackers>();
                prey.bar = Make<Image>("bar", Make("health bar", animal, false));
                prey.destinations = Enumerable.Range(0, 5).Select(k => Make(name + " destination " + (k + 1))).ToArray();
                // Five root-level points around the spawn, with x offsets -4, -2, 0, 2, 4 and z
                // offsets -2, 2, -2, 2, -2.
                for (int k = 0; k < 5; k++) prey.destinations[k].transform.position = at + new Vector3(2 * k - 4, 0, k % 2 * 4 - 2);
            }
        }
    }

    /// <summary>
    /// An inactive image whose sprite RegisterMapObject copies onto a marker; one icon is shared by
    /// every animal of a species.
    /// </summary>
    static Image Icon(string name)
    {
        var icon = Make<Image>(name + " icon", null, false);
        icon.sprite = new Sprite { name = name + " icon" };
        return icon;
    }
}

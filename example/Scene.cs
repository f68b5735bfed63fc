// The engine's part: builds the game's scene in code, runs its frames and passes typed commands on as the scene's buttons do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DiasGames.ThirdPersonSystem;
using DiasGames.ThirdPersonSystem.ClimbingSystem;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scene
{
    /// <summary>
    /// Holds every Text made through AddText, in creation order. Show prints those whose object is
    /// active in the hierarchy, and Load empties the list.
    /// </summary>
    static List<Text> texts = new List<Text>();

    /// <summary>
    /// A null parent leaves the new object at the root.
    /// </summary>
    static GameObject Make(string name, GameObject parent)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        return g;
    }

    static Text AddText(GameObject g)
    {
        Text t = g.AddComponent<Text>();
        texts.Add(t);
        return t;
    }

    // Clears the world and builds the scene; the prefabs sit under one inactive object, so only their copies run
    public static GameManager Load()
    {
        // The console writer is kept here and put back just before Load returns.
        TextWriter output = Console.Out;
        Console.SetOut(TextWriter.Null);//the scene as it starts: nothing is shown or hidden yet
        // Engine.Clear destroys every object and drops pending invokes and destroys, so loading
        // again starts from an empty world.
        Engine.Clear();
        texts.Clear();
        GameObject prefabs = Make("prefabs", null);
        // Because the holder is inactive, FindObjectOfType and FindGameObjectsWithTag also skip
        // the prefabs.
        prefabs.SetActive(false);
        GameManager gm = Make("gameManager", null).AddComponent<GameManager>();

        gm.listCharacters = new List<GameObject>();
        gm.listFloors = new List<GameObject>();
        // Makes two heroes and two floor pieces. hero0 costs 0 coins and hero1 costs 100; floor1
        // is 15 high and floor2 is 20.
        for (int i = 0; i < 2; i++)
        {
            GameObject hero = Make("hero" + i, prefabs);
            Characters c = hero.AddComponent<Characters>();
            c.id = i;
            c.price = 100 * i;
            hero.AddComponent<Rigidbody>();
            hero.AddComponent<ThirdPersonSystem>();
            hero.AddComponent<Locomotion>();
            hero.AddComponent<JumpAbility>();
            hero.AddComponent<FallAbility>();
            hero.AddComponent<UnityInputManager>();
            hero.AddComponent<ClimbLadderAbility>();
            hero.AddComponent<ClimbingAbility>();
            gm.listCharacters.Add(hero);

            GameObject floor = Make("floor" + (i + 1), prefabs);
            Floors f = floor.AddComponent<Floors>();
            f.height = 15 + 5 * i;
            f.matBuilding = new List<Renderer> { floor.AddComponent<Renderer>() };
            // The glass Renderer sits on a child called glass, so a copy of the floor carries it
            // along.
            f.matGlass = new List<Renderer> { Make("glass", floor).AddComponent<Renderer>() };
            gm.listFloors.Add(floor);
        }
        gm.floor = Make("floor", prefabs);
        gm.floor.AddComponent<FirstFloor>().matBuilding = new List<Renderer> { gm.floor.AddComponent<Renderer>() };
        gm.roof = Make("roof", prefabs);
        gm.roof.AddComponent<Roof>();
        gm.effectArrow = Make("effectArrow", prefabs);
        gm.effectObstacle = Make("effectObstacle", prefabs);
        gm.listMatBuilding = new List<ListStyleBuilding>
        {
            new ListStyleBuilding(new Material { name = "brick" }, new Material { name = "blueGlass" }),
            new ListStyleBuilding(new Material { name = "concrete" }, new Material { name = "greenGlass" })
        };

        // containFloor, containCamera and checkFail are live roots, unlike the prefabs.
        gm.containFloor = Make("containFloor", null);
        gm.containCamera = Make("containCamera", null);
        CameraFollower cam = gm.containCamera.AddComponent<CameraFollower>();
        cam.originPoint = new Vector3(0, 5, -14.8f);
        cam.offset = new Vector3(0, 4, -10);
        gm.checkFail = Make("checkFail", null);
        gm.checkFail.AddComponent<CheckFail>();

        // Sounds and boxes, by the names of GameManager's fields
        foreach (FieldInfo field in typeof(GameManager).GetFields())
        {
            // Each AudioSource field gets its own root object named after the field, and that is
            // the name AudioSource.Play prints.
            if (field.FieldType == typeof(AudioSource))
                field.SetValue(gm, Make(field.Name, null).AddComponent<AudioSource>());
            if (field.FieldType == typeof(AudioClip))
                field.SetValue(gm, new AudioClip { name = field.Name });
            // Each field whose name starts with box gets an inactive object with an Animator, so a
            // box runs and is found only once the game activates it.
            if (field.Name.StartsWith("box"))
            {
                GameObject box = Make(field.Name, null);
                box.AddComponent<Animator>();
                box.SetActive(false);
                field.SetValue(gm, box);
            }
        }
        gm.listAudioEffect = new List<AudioClip> { new AudioClip { name = "audioEffect1" }, new AudioClip { name = "audioEffect2" } };
        // audioRoof exists only after the loop above, so this must come after it.
        gm.audioRoof.gameObject.SetActive(false);
        gm.boxLoading.AddComponent<BoxLoadLevel>().myProcess = gm.boxLoading.AddComponent<Image>();
        gm.boxHeroStore.AddComponent<BoxHeroStore>();
        // The hero store and the level list write into these Texts; while their boxes are hidden,
        // Show leaves them out.
        AddText(gm.boxHeroStore);
        gm.boxLevelList.AddComponent<BoxLevelList>();
        AddText(gm.boxLevelList);
        gm.boxCoinStore.AddComponent<BoxCoinStore>();
        // This Text and the coins object below both carry the PlayerCoin tag.
        AddText(gm.boxCoinStore).gameObject.tag = "PlayerCoin";

        AddText(Make("coins", null)).gameObject.tag = "PlayerCoin";
        gm.levelTextContain = Make("levelTextContain", null);
        gm.textLevel = AddText(Make("textLevel", gm.levelTextContain));
        gm.textMeter = AddText(Make("textMeter", gm.levelTextContain));
        gm.levelTextContain.SetActive(false);
        gm.effectBonus = Make("effectBonus", null);
        gm.effectBonus.AddComponent<Animator>();
        AddText(Make("bonus", gm.effectBonus));
        gm.effectBonus.SetActive(false);
        gm.aniScene = Make("aniScene", null).AddComponent<Animator>();
        gm.particleUnlock = new List<ParticleSystem> { Make("particleUnlock", null).AddComponent<ParticleSystem>() };
        gm.mySwiper = Make("mySwiper", null).AddComponent<SwipeController>();
        Make("adController", null).AddComponent<AdController>();
        Console.SetOut(output);
        return gm;
    }

    /// <summary>
    /// One frame runs before the first Show, so every live behaviour has had Awake, Start and one
    /// Update. Each later command is followed by Show.
    /// </summary>
    public static void Main()
    {
        GameManager gm = Load();
        Engine.Frame();
        Show(gm);
        string line;
        // Reading stops at the end of input or once Application.Quit has set quit.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            // The command is echoed before it runs, so its printed effects come after it.
            Console.WriteLine("> " + line);
            try
            {
                Run(gm, words[0], words.Skip(1).Select(Argument).ToArray());
                Show(gm);
            }
            catch (Exception e)
            {
                // A failing command prints its message and skips Show, and the loop goes on with
                // the next line.
                Console.WriteLine("can't follow \"" + line + "\": " + e.Message);
            }
        }
    }

    /// <summary>
    /// Tries int, then float, then bool, and otherwise keeps the text. "3" gives 3, "2.5" gives
    /// 2.5f, "True" gives true and "abc" stays a string.
    /// </summary>
    static object Argument(string word)
    {
        if (int.TryParse(word, out int i))
            return i;
        if (float.TryParse(word, out float f))
            return f;
        if (bool.TryParse(word, out bool b))
            return b;
        return word;
    }

    static void Run(GameManager gm, string command, object[] args)
    {
        if (command == "frames")
        {
            // The count must be an int: "frames 2.5" yields a float, the cast throws, and Main
            // reports the error.
            for (int i = (int)args[0]; i > 0; i--)
            {
                Engine.Frame();
            }
        }
        else if (command == "hero")//the player's control and the physics
        {
            if (Modules.myHeroNow == null)
                throw new InvalidOperationException("there is no hero");
            // Convert.ToSingle accepts both int and float arguments, so "hero 0 12 0" works.
            Modules.myHeroNow.transform.position = new Vector3(Convert.ToSingle(args[0]), Convert.ToSingle(args[1]), Convert.ToSingle(args[2]));
        }
        else
        {
            string[] name = command.Split('.');
            // A bare name means a GameManager method. "BoxLevelList.ButLevelClick" looks the type
            // up in GameManager's assembly and throws if it is not there.
            Type type = name.Length == 1 ? typeof(GameManager) : typeof(GameManager).Assembly.GetType(name[0], true);
            // The type is known only at run time, so FindObjectOfType is called by reflection. It
            // gives the newest live instance or null, and a null target suits only static methods.
            // A hidden box is not live, so its methods can't be called until it is shown.
            object target = typeof(Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null);
            // OptionalParamBinding lets trailing optional parameters take their defaults.
            // DoNotWrapExceptions makes Main print the method's own exception message rather than
            // a TargetInvocationException's.
            type.InvokeMember(name[name.Length - 1], BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.OptionalParamBinding | BindingFlags.DoNotWrapExceptions, null, target, args);
        }
    }

    // What the screen shows
    static void Show(GameManager gm)
    {
        foreach (Text t in texts.Where(t => t.gameObject.activeInHierarchy))
        {
            Console.WriteLine(t.gameObject.name + ": " + t.text);
        }
        Console.WriteLine("hero: " + (Modules.myHeroNow == null ? "none" : Modules.myHeroNow.transform.position.ToString()) + ", camera: " + gm.containCamera.transform.position);
        // Lists each direct child of containFloor with its world height and the material name of
        // its first Renderer; a child without a Renderer ends with no name.
        Console.WriteLine("tower:" + string.Join(",", gm.containFloor.transform.Cast<Transform>().Select(f => " " + f.gameObject.name + " at " + f.position.y + " " + f.GetComponent<Renderer>()?.material.name)));
    }
}

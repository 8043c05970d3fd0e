// The host example: builds each scene and prefab of the game in code, as the engine's editor would, wiring the
// scripts' public fields (art and sound are blank placeholders); then reads typed commands, one a line (several
// split by ';' fall in the same frame), and runs frames at a fixed step. The argument names the platform (Android
// unless given).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed at start, and whenever a command lacks a word or a number fails to parse.
    /// </summary>
    const string Usage = "commands: press <method> [item] | gas|brake down|up | pointer down|move|up <x> <y> | axis <name> <value>"
        + " | place <object> <x> <y> <z> [yaw] | wait <seconds> | show <object> | prefs | quit";

    /// <summary>
    /// The link methods that the title, level-select and lose screens each get as buttons.
    /// </summary>
    static readonly string[] Links = { "PressFbBtn", "PressTtBtn", "PressMoreGamesBtn", "PressRemoveAdsBtn" };

    public static void Main(string[] args)
    {
        // TryParse ignores case and writes straight into Application.platform; this has to come
        // before the first MyGameManager is made, because its isPC reads the platform once.
        if (args.Length > 0 && !Enum.TryParse(args[0], true, out Application.platform))
        {
            Console.WriteLine("platforms: " + string.Join(", ", Enum.GetNames(typeof(RuntimePlatform))));
            return;
        }
        // The keys must match the names given to LoadLevel; the frame loop calls the builder after
        // clearing the old scene.
        Engine.scenes["Conver"] = Conver;
        Engine.scenes["Help"] = Help;
        Engine.scenes["LevelSelect"] = LevelSelect;
        Engine.scenes["Loading"] = Loading;
        Engine.scenes["Game"] = Game;
        foreach (string clip in new[] { "MainmenuBgm", "GameBgm", "huanDang", "win" }) Resources.assets[clip] = new AudioClip(clip);
        // Prefab takes each level out of the scene, so a level appears only once it is
        // instantiated.
        for (int n = 1; n <= 30; n++) Resources.assets["Level/Level" + n] = Engine.Prefab(Level(n));
        Console.WriteLine("platform " + Application.platform + "\n" + Usage);
        // LoadLevel only records the scene; Step then runs the empty first frame, the build, and
        // the title screen's first frame.
        Application.LoadLevel("Conver");
        Step();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // One frame follows the whole line, so its ';'-separated commands share that frame; a
            // line made only of wait, show, prefs or failed commands runs no frame.
            bool input = false;
            foreach (string command in line.Split(';'))
            {
                // Lookups that find nothing give null, so a null reference here means the target
                // is absent.
                try { input |= Command(command.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
                catch (NullReferenceException) { Console.WriteLine("not on this screen: " + command.Trim()); }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine(Usage); }
            }
            if (input) Step();
        }
    }

    // A frame, and where it loads a scene, the new scene's first frame too.
    static void Step()
    {
        // Frame returns true after a scene load, so the new scene's first frame also runs before
        // the next command.
        while (Engine.Frame()) { }
    }

    // Applies one command; true when it is input that a frame must follow. wait runs the frames of its seconds.
    static bool Command(string[] w)
    {
        // Empty words are dropped, so a blank command, such as the text after a trailing ';',
        // falls to default.
        switch (w.Length == 0 ? "" : w[0])
        {
            case "press":
                // Takes the first UI item on an active object that lists the method and, when a
                // third word is given, bears that name: press PressLevelBtn 12 picks the button
                // for level 12.
                GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<tk2dUIItem>())
                    .FirstOrDefault(i => i.messages.Contains(w[1]) && (w.Length < 3 || i.name == w[2])).Press(w[1]);
                return true;
            case "gas":
            case "brake":
                // Pedal gives these objects the names gas and brake in the Game scene.
                tk2dButton pedal = GameObject.Find(w[0]).GetComponent<tk2dButton>();
                if (w[1] == "down") pedal.Down();
                else if (w[1] == "up") pedal.Up();
                else throw new FormatException();
                return true;
            case "pointer":
                // down and up also set the button, and Input reports that press or release in the
                // next frame; move only shifts the pointer.
                if (w[1] != "down" && w[1] != "move" && w[1] != "up") throw new FormatException();
                Input.mousePosition = new Vector3(float.Parse(w[2]), float.Parse(w[3]), 0);
                if (w[1] != "move") Input.SetMouseButton(w[1] == "down");
                return true;
            case "axis":
                Input.axes[w[1]] = float.Parse(w[2]);
                return true;
            case "place":
                // Takes a single-word name, active or not; the position is in world space, and a
                // yaw replaces the whole rotation with a turn about y.
                Transform t = Named(w[1]).transform;
                t.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
                if (w.Length > 5) t.eulerAngles = new Vector3(0, float.Parse(w[5]), 0);
                return true;
            case "wait":
                // Seconds divided by the 0.02 step, rounded: wait 1 runs 50 frames, wait 0.1 runs
                // 5, and zero or less runs none. It returns false because its frames have already
                // run.
                for (int i = (int)Math.Round(float.Parse(w[1]) / Engine.step); i > 0; i--) Step();
                return false;
            case "show":
                // MyGameManager is no scene object; any other name may hold spaces, as in show
                // Main Camera.
                if (w[1] == "MyGameManager") Console.WriteLine("MyGameManager: " + Fields(MyGameManager.GetInstance(), typeof(object)) + ", time scale " + Time.timeScale);
                else Show(Named(string.Join(" ", w.Skip(1))));
                return false;
            case "prefs":
                Console.WriteLine("prefs " + string.Join(", ", PlayerPrefs.values.Select(kv => kv.Key + "=" + kv.Value)));
                return false;
            default:
                throw new FormatException();
        }
    }

    /// <summary>
    /// The first match in creation order, active or not; prefabs are out of the scene and never
    /// match.
    /// </summary>
    static GameObject Named(string name) => GameObject.scene.FirstOrDefault(g => g.name == name);

    // Prints the object's place, whether it is active, and its components' public fields and properties.
    static void Show(GameObject go)
    {
        // A name that matched nothing arrives here as null and throws, which Main reports as not
        // on this screen.
        Transform t = go.transform;
        Console.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " position " + t.position
            + " euler " + t.eulerAngles + " scale " + t.localScale);
        foreach (Component c in go.components.Where(c => !(c is Transform)))
            Console.WriteLine("  " + c.GetType().Name + ": " + Fields(c, typeof(Component)));
    }

    // The public fields and properties that the object's types below the given base declare.
    static string Fields(object o, Type below)
    {
        List<string> values = new List<string>();
        // Walks up to, but not including, the stop type, which must be one of the object's bases:
        // with Component as the stop, a script's fields print along with Behaviour's enabled, but
        // not name or gameObject.
        for (Type type = o.GetType(); type != below; type = type.BaseType)
            foreach (MemberInfo m in type.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                if (m is FieldInfo f) values.Add(f.Name + "=" + Text(f.GetValue(o)));
                else if (m is PropertyInfo p) values.Add(p.Name + "=" + Text(p.GetValue(o)));
        return string.Join(", ", values);
    }

    /// <summary>
    /// Objects print by name, floats with up to three decimals, and arrays element by element
    /// through this same method.
    /// </summary>
    static string Text(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o.name,
        float f => f.ToString("0.###"),
        Array a => "[" + string.Join(", ", a.Cast<object>().Select(Text)) + "]",
        _ => value.ToString()
    };

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Part<T>(string name, GameObject parent, float x = 0, float y = 0, float z = 0) where T : Component, new() =>
        Obj(name, parent, x, y, z).AddComponent<T>();

    // A UI item on the object that sends its messages to the screen's scripts.
    static T Item<T>(GameObject go, GameObject screen, params string[] messages) where T : tk2dUIItem, new()
    {
        T item = go.AddComponent<T>();
        item.sendMessageTarget = screen;
        item.messages = messages;
        return item;
    }

    /// <summary>
    /// One child per method, named after it, whose item sends only that method to the screen.
    /// </summary>
    static void Buttons(GameObject screen, params string[] methods)
    {
        foreach (string method in methods) Item<tk2dUIItem>(Obj(method, screen), screen, method);
    }

    static GameObject MainCamera()
    {
        // Each scene builds its own camera, because a scene load removes every object not kept;
        // Camera.main finds it by this tag.
        GameObject go = Obj("Main Camera");
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        return go;
    }

    static void Conver()
    {
        MainCamera();
        GameObject ui = Obj("UI_Conver");
        UI_Conver screen = ui.AddComponent<UI_Conver>();
        screen.uiSet = Obj("uiSet", ui);
        screen.bg = ui.AddComponent<BoxCollider>();
        Buttons(ui, "PressStartBtn", "PressSetBtn", "PressHelpBtn");
        Buttons(ui, Links);
        GameObject showcase = Obj("showcase", null, 0, 0, 10);
        showcase.AddComponent<TouchGesture>().obj = showcase;
    }

    static void Help()
    {
        MainCamera();
        GameObject ui = Obj("UI_Help");
        ui.AddComponent<UI_Help>().bg = ui.AddComponent<BoxCollider>();
        Buttons(ui, "CloseBtn", "PressMoreGamesBtn");
    }

    static void LevelSelect()
    {
        MainCamera();
        GameObject ui = Obj("UI_LevelSelect");
        ui.AddComponent<UI_LevelSelect>();
        Buttons(ui, "PressBackBtn");
        Buttons(ui, Links);
        for (int n = 1; n <= 30; n++) Item<tk2dUIItem>(Obj(n.ToString(), ui), ui, "PressLevelBtn");
    }

    static void Loading()
    {
        MainCamera();
        GameObject ui = Obj("UI_Load");
        ui.AddComponent<UI_Load>().dots = new[] { Obj("dot1", ui), Obj("dot2", ui), Obj("dot3", ui) };
    }

    static void Game()
    {
        GameObject camera = MainCamera();
        // Only where isPC holds is the level built straight into this scene from code.
        if (MyGameManager.GetInstance().isPC) Level(MyGameManager.GetInstance().curLevel);
        GameObject ui = Obj("UI_Game");
        UI_Game screen = ui.AddComponent<UI_Game>();
        screen.sf = camera.AddComponent<SmoothFollow>();
        screen.TierodButton = Item<tk2dUIToggleButton>(Obj("tierod", ui), ui, "PressTierodBtn");
        screen.bar = Part<tk2dUIProgressBar>("bar", ui);
        screen.progressBar = Part<Image>("progressBar", ui);
        screen.p_img = Part<Image>("p_img", ui);
        screen.p_bg = Part<Image>("p_bg", ui);
        // Prefabs stay out of the scene until instantiated, as GameTime does with uiLose when the
        // time runs out.
        screen.ui_pause = Engine.Prefab(Obj("UI_Pause"));
        screen.pan = Part<PanCtrl>("pan", ui);
        Item<tk2dUIItem>(screen.pan.gameObject, ui, "OnTouchDown", "OnTouchUp");
        screen.gasButton = Pedal(ui, "gas", "OnGasDown", "OnGasUp");
        screen.breakeButton = Pedal(ui, "brake", "OnBreakDown", "OnBreakUp");
        Buttons(ui, "PressPauseBtn", "PressChangeViewBtn");
        screen.gameTime = Part<GameTime>("gameTime", ui);
        screen.gameTime.uiLose = Lose();
    }

    /// <summary>
    /// The object's name is what the gas and brake commands find; its UI item sends the down and up
    /// messages to the screen.
    /// </summary>
    static tk2dButton Pedal(GameObject ui, string name, params string[] messages)
    {
        GameObject go = Obj(name, ui);
        go.AddComponent<tk2dSprite>();
        Item<tk2dUIItem>(go, ui, messages);
        return go.AddComponent<tk2dButton>();
    }

    static GameObject Lose()
    {
        GameObject ui = Obj("UI_Lose");
        ui.AddComponent<UI_Lose>().bg = ui.AddComponent<BoxCollider>();
        Buttons(ui, "PressReStartBtn", "PressSelectLevelBtn", "PressMainmenuBtn");
        Buttons(ui, Links);
        return Engine.Prefab(ui);
    }

    // A level: the truck at the start and, ahead of it, the bay with its two sensors.
    static GameObject Level(int n)
    {
        GameObject level = Obj("Level" + n);
        GameObject truck = Obj("Car", level);
        truck.tag = "Car";
        Car car = truck.AddComponent<Car>();
        car.maxSteer = 30;
        car.maxMoto = 300;
        car.carBreakToque = 10;
        car.wfl = Part<WheelCollider>("wfl", truck, -1, 0, 2.5f);
        car.wfr = Part<WheelCollider>("wfr", truck, 1, 0, 2.5f);
        car.wbl = Part<WheelCollider>("wbl", truck, -1, 0, -2.5f);
        car.wbr = Part<WheelCollider>("wbr", truck, 1, 0, -2.5f);
        car.leftLight = Part<Renderer>("leftLight", truck, -1, 1, -4);
        car.rightLight = Part<Renderer>("rightLight", truck, 1, 1, -4);
        car.motoSound = truck.AddComponent<AudioSource>();
        car.motoSound.clip = new AudioClip("engine");
        car.motoSound.volume = 0;
        car.motoSound.pitch = 0.5f;
        // This 2.5 by 3 by 8 solid box around the truck's centre is what meets the bay's trigger
        // sensors.
        truck.AddComponent<BoxCollider>().size = new Vector3(2.5f, 3, 8);
        GameObject model = Obj("heavyTruck_0313", truck);
        truck.AddComponent<CollectOrOutRubbish>().bin = Obj("bin", model, 0, 1.5f, -1).transform;
        // Camera anchors: SmoothFollow puts the camera at the place and angles of the one it is
        // given by name, Camera2 first.
        Obj("Camera2", truck, 0, 5, -12);
        Obj("Camera3", truck, 0, 3, 3);

        // The bay centre lies 20 + n ahead on z: 21 for level 1, 50 for level 30.
        GameObject bay = Obj("bay", level, 0, 0, 20 + n);
        TrueParkingSpace space = bay.AddComponent<TrueParkingSpace>();
        // Unit trigger boxes 3 units before and after the bay centre: the unturned 8-long truck
        // box at x 0 meets both only while its centre is within 4 - 2.5 = 1.5 of the bay centre.
        space.cube1 = Cube("cube1", bay, -3);
        space.cube2 = Cube("cube2", bay, 3);
        space.winObj = Engine.Prefab(Obj("UI_Win"));
        return level;
    }

    static StopCube Cube(string name, GameObject bay, float z)
    {
        GameObject go = Obj(name, bay, 0, 0, z);
        go.AddComponent<Renderer>();
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go.AddComponent<StopCube>();
    }
}

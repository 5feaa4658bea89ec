// The host's part of the program. Unity can't run here, so this console program does what it
// would: it builds each scene's objects in code, runs frames and feeds input, from commands typed
// one a line. The scripts in src/ do the rest.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host shares its state with PlayerLoop and the stub statics, such as Screen, Input and
/// PlayerPrefs. Main loads the menu, then hands each typed line to Run, and Run returns the text to
/// print.
/// </summary>
public static class Host
{
    // Build list: 0 "Menu" is the start screen, N "Level N" plays level N.
    const int levelCount = 40;
    /// <summary>
    /// Every line of levels.txt next to the executable is read once and given whole to each level's
    /// LevelControl as its level field.
    /// </summary>
    static readonly string[] levels = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "levels.txt"));
    static readonly Color green = new Color(0, 1, 0, 1);

    static void Main()
    {
        // Starts at build index 0, the start screen, as a player would.
        Console.Write(Load(0));
        // The loop ends at end of input, when ReadLine gives null, so a piped command file ends
        // the program.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                Console.Write(Run(line));
            }
            catch (Exception e)
            {
                // Any failure in a command prints as one error line and the loop goes on. Examples
                // are a missing argument, a bad number or an unknown object. Whatever the command
                // changed before it threw stays changed.
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>
    /// Valid indexes run from 0 to levelCount. Load(3) builds "Level 3" and returns "scene 3 Level
    /// 3". An index out of range leaves the current scene as it is.
    /// </summary>
    public static string Load(int index)
    {
        if (index < 0 || index > levelCount)
        {
            return "no scene " + index + "\n";
        }
        // The old objects and pending coroutines are cleared and the new name is set before the
        // build. Awake methods run while the objects are built below, and they already see the new
        // Application.loadedLevelName.
        PlayerLoop.LoadScene(index == 0 ? "Menu" : "Level " + index);
        if (index == 0)
        {
            BuildMenu();
        }
        else
        {
            BuildLevel();
        }
        return "scene " + index + " " + Application.loadedLevelName + "\n";
    }

    /// <summary>
    /// A command is the first space-separated word, and repeated spaces are ignored. A command that
    /// prints nothing returns "".
    /// </summary>
    public static string Run(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (a.FirstOrDefault())
        {
            // A blank line splits into no words, so FirstOrDefault gives null.
            case null:
                return "";
            case "scene":
                return Load(int.Parse(a[1]));
            case "screen":
                // SteeringWheelControl reads Screen.height in Start. A new size only reaches
                // scripts that have not started yet, so set it before "scene".
                Screen.width = int.Parse(a[1]);
                Screen.height = int.Parse(a[2]);
                return "";
            case "touch":
                // "touch" alone lifts every finger. "touch x y Phase" adds one more, with y
                // measured up from the bottom. Phase must name a TouchPhase exactly. A Began
                // finger becomes Stationary after one frame.
                Input.touches = a.Length == 1 ? new Touch[0] : Input.touches.Append(new Touch { position = new Vector2(float.Parse(a[1]), float.Parse(a[2])), phase = Enum.Parse<TouchPhase>(a[3]) }).ToArray();
                return "";
            case "click":
                // The click is in GUI coordinates, with y down from the top. The first button
                // whose rect holds it takes it, and Frame clears it afterwards.
                PlayerLoop.click = new Vector2(float.Parse(a[1]), float.Parse(a[2]));
                return "";
            case "key":
                KeyCode key = Enum.Parse<KeyCode>(a[1]);
                PlayerLoop.keys.Add(key);
                // keysDown lasts one frame, cleared by Frame. keys is held through every frame of
                // the next "frame" command and cleared after it.
                PlayerLoop.keysDown.Add(key);
                return "";
            case "frame":
                string output = "";
                // "frame [count [seconds]]" defaults to one frame of 0.02 s. For example, "frame
                // 50 0.02" advances Time.time by 1 s.
                for (int i = a.Length > 1 ? int.Parse(a[1]) : 1; i > 0; i--)
                {
                    PlayerLoop.Frame(a.Length > 2 ? float.Parse(a[2]) : 0.02f);
                    // Flushing after each frame means a scene asked for in one frame is loaded
                    // before the next frame runs.
                    output += Flush();
                }
                PlayerLoop.keys.Clear();
                return output;
            case "set":
                // "set object Component member value" picks the first component whose exact type
                // name matches. GetMember finds only public members, and [0] throws when none
                // matches.
                Component component = Named(a[1]).GetComponents<Component>().First(c => c.GetType().Name == a[2]);
                MemberInfo member = component.GetType().GetMember(a[3])[0];
                if (member is FieldInfo field)
                {
                    field.SetValue(component, Parse(a[4], field.FieldType));
                }
                else
                {
                    ((PropertyInfo)member).SetValue(component, Parse(a[4], ((PropertyInfo)member).PropertyType));
                }
                return "";
            case "send":
                // "send object Method [argument]" calls the method on every component of the
                // object that has it.
                return Send(Named(a[1]), a[2], a.ElementAtOrDefault(3));
            case "show":
                GameObject g = Named(a[1]);
                // Only the yaw of the rotation is shown. Transform is left out of the component
                // list below.
                string shown = $"{g.name} at {g.transform.position} yaw {g.transform.rotation.eulerAngles.y:0.#} active {g.activeSelf}\n";
                foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
                {
                    shown += "  " + c.GetType().Name + Members(c.GetType(), c) + "\n";
                }
                return shown;
            case "static":
                // The type needs its full name. It is looked up in GameControl's assembly first,
                // then in PlayerLoop's. An unknown name gives null, so Members throws.
                Type type = typeof(GameControl).Assembly.GetType(a[1]) ?? typeof(PlayerLoop).Assembly.GetType(a[1]);
                return a[1] + Members(type, null) + "\n";
            case "gui":
                // Lists what the last frame's OnGUI calls drew.
                return string.Concat(PlayerLoop.drawn.Select(d => d + "\n"));
            case "prefs":
                // SortedDictionary lists the keys in sorted order.
                return string.Concat(PlayerPrefs.stored.Select(p => p.Key + " " + p.Value + "\n"));
            case "pref":
                PlayerPrefs.SetInt(a[1], int.Parse(a[2]));
                return "";
        }
        return "unknown command " + a[0] + "\n";
    }

    // What the frame or a message asked for: lines to print and a scene to load.
    static string Flush()
    {
        // Clearing printed means each line is printed only once.
        string output = string.Concat(PlayerLoop.printed.Select(p => p + "\n"));
        PlayerLoop.printed.Clear();
        if (PlayerLoop.sceneToLoad is string name)
        {
            // "Menu" maps to 0, and any other name gives its second word as the index, so "Level
            // 7" loads 7. Load resets sceneToLoad through LoadScene.
            output += Load(name == "Menu" ? 0 : int.Parse(name.Split(' ')[1]));
        }
        else if (PlayerLoop.sceneToLoad is int index)
        {
            output += Load(index);
        }
        return output;
    }

    // The argument is a Collision or Collider from the object it names where the method takes
    // one, else a number or text.
    static string Send(GameObject target, string method, string argument)
    {
        object value = null;
        if (argument != null)
        {
            // The argument's type comes from the first parameter of the first component method
            // with that name, of any access. If no component has such a method, First throws.
            Type type = target.GetComponents<Component>().Select(c => c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)).First(m => m != null).GetParameters()[0].ParameterType;
            if (type == typeof(Collision))
            {
                // The Collision is given one contact, so code that reads contacts[0] finds an
                // element.
                value = new Collision { gameObject = Named(argument), contacts = new ContactPoint[1] };
            }
            else if (type == typeof(Collider))
            {
                value = Named(argument).GetComponent<Collider>();
            }
            else
            {
                // Text such as "3" is converted to the parameter's type, for example int or float.
                value = Convert.ChangeType(argument, type);
            }
        }
        target.SendMessage(method, value);
        // Returns what the message printed and loads any scene it asked for.
        return Flush();
    }

    static GameObject Named(string name)
    {
        // Unlike GameObject.Find, this matches inactive objects too. With duplicate names, the
        // first object created wins.
        return PlayerLoop.objects.Find(g => g.name == name) ?? throw new ArgumentException("no object " + name);
    }

    // Inspector-style: Vector3 and Euler rotations as x,y,z.
    static object Parse(string text, Type type)
    {
        float[] v = text.Split(',').Select(float.Parse).ToArray();
        if (type == typeof(Vector3))
        {
            // For example, "1,0,2" becomes Vector3(1, 0, 2).
            return new Vector3(v[0], v[1], v[2]);
        }
        // "0,90,0" becomes a quaternion with a yaw of 90. Other types get the whole text through
        // Convert.ChangeType, so "3.5" becomes a float.
        return type == typeof(Quaternion) ? Quaternion.Euler(v[0], v[1], v[2]) : Convert.ChangeType(text, type);
    }

    // Public fields and properties of a component (instance) or a type (statics), but for those
    // that every component has.
    static string Members(Type type, object instance)
    {
        string s = "";
        // Without DeclaredOnly, inherited public members come back too, hence the filter below.
        foreach (MemberInfo m in type.GetMembers(BindingFlags.Public | (instance == null ? BindingFlags.Static : BindingFlags.Instance)))
        {
            // This drops name, gameObject, transform and the other members every component shares.
            if (m.DeclaringType != typeof(UnityEngine.Object) && m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(MonoBehaviour))
            {
                if (m is FieldInfo f)
                {
                    s += " " + m.Name + "=" + Format(f.GetValue(instance));
                }
                else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0)
                {
                    s += " " + m.Name + "=" + Format(p.GetValue(instance));
                }
            }
        }
        return s;
    }

    static string Format(object value)
    {
        // Order matters here. Component comes before UnityEngine.Object, so a component prints its
        // object's name. string comes before IEnumerable, so text is not split into characters. A
        // Material array prints like "[red blue]".
        switch (value)
        {
            case null:
                return "null";
            case Component c:
                return c.gameObject.name;
            case UnityEngine.Object o:
                return o.name;
            case string s:
                return s;
            case IEnumerable e:
                return "[" + string.Join(" ", e.Cast<object>().Select(Format)) + "]";
            case Quaternion q:
                return q.eulerAngles.ToString();
        }
        return value.ToString();
    }

    // Rate, Menu and Levels draw the start screen; FGMenu has its car, swatches, panels and worlds.
    static void BuildMenu()
    {
        // Scripts go through Add, not AddComponent, so their empty art fields get named blanks.
        Add<Rate>(new GameObject("Rate"));
        Add<Menu>(new GameObject("Menu"));
        Add<Levels>(new GameObject("Levels"));
        // materialColors holds these four, with index 0 as red and index 3 as white.
        Material[] colors = { Paint("red"), Paint("blue"), Paint("black"), Paint("white") };
        foreach (string part in new[] { "body", "doorLeft", "doorRight" })
        {
            // Each part has glass in slot 0 and paint in slot 1. This matches bodyMaterialIndex
            // and doorMaterialIndex, both 1 below.
            new GameObject(part).AddComponent<MeshRenderer>().materials = new[] { Paint(part + "Glass"), Paint(part + "Paint") };
        }
        for (int i = 0; i < colors.Length; i++)
        {
            // These are ImageC0 to ImageC3, one for each entry of colors.
            new GameObject("ImageC" + i).AddComponent<RectTransform>();
        }
        FGMenu menu = Add<FGMenu>(new GameObject("FGMenu"));
        // World 0 is open and world 1 is locked.
        menu.worlds = new[] { World(0, true), World(1, false) };
        menu.materialColors = colors;
        menu.bodyMaterialIndex = 1;
        menu.doorMaterialIndex = 1;
        menu.isHaveRightDoor = true;
        menu.sliderSensitivity = new GameObject("sliderSensitivity").AddComponent<Slider>();
        menu.textSliderSensitivityRate = new GameObject("textSliderSensitivityRate").AddComponent<Text>();
        menu.imageSteer = new GameObject("imageSteer").AddComponent<Image>();
        menu.imageButton = new GameObject("imageButton").AddComponent<Image>();
        menu.imageSensor = new GameObject("imageSensor").AddComponent<Image>();
        menu.imageSteerLeft = new GameObject("imageSteerLeft").AddComponent<Image>();
        menu.imageSteerRight = new GameObject("imageSteerRight").AddComponent<Image>();
        menu.panelMain = new GameObject("panelMain");
        menu.panelOptions = new GameObject("panelOptions");
        // Only panelMain starts active.
        menu.panelOptions.SetActive(false);
        menu.panelLoading = new GameObject("panelLoading");
        menu.panelLoading.SetActive(false);
        menu.colorGreen = green;
        menu.colorGrey = Color.gray;
    }

    static World World(int id, bool active)
    {
        // Both worlds get 30 levels, and the lock icon starts hidden.
        World world = new World { active = active, levelCount = 30, lockedIcon = new GameObject("lockedIcon" + id) };
        world.progressSlider = new GameObject("progressSlider" + id).AddComponent<Slider>();
        world.levelText = new GameObject("levelText" + id).AddComponent<Text>();
        world.lockedIcon.SetActive(false);
        return world;
    }

    // The car with its wheels, lamps and brake lights, the crash sound, the parking spot with its
    // trigger and borders, the prefabs, and the round's scripts. The scene's name gives the level.
    static void BuildLevel()
    {
        GameObject car = new GameObject("Car");
        // Awake runs as each component is attached. The Rigidbody, AudioSource and car controller
        // exist before CarControl and FGPlayerCar wake.
        car.AddComponent<Rigidbody>();
        car.AddComponent<AudioSource>();
        car.AddComponent<RCC_CarControllerV3>();
        Add<CarControl>(car);
        FGPlayerCar feedback = Add<FGPlayerCar>(car);
        feedback.brakeLights = Child("BrakeLights", car);
        feedback.colorGreen = green;
        foreach (string wheel in new[] { "FL", "FR", "RL", "RR" })
        {
            // The WheelFL-style objects carry the colliders. The lWheel ones are bare objects
            // beside them.
            Child("Wheel" + wheel, car).AddComponent<WheelCollider>();
            Child("lWheel" + wheel, car);
        }
        Child("Lamb1", car).AddComponent<Light>();
        Child("Lamb2", car).AddComponent<Light>();
        new GameObject("CrashSound").AddComponent<AudioSource>();
        GameObject park = new GameObject("Park");
        // Area_Finish is the parking spot's collider. Its four border models each get one named
        // material.
        Child("Area_Finish", park).AddComponent<Collider>();
        for (int i = 1; i <= 4; i++)
        {
            Child("Area_Finish_Model_" + i, park).AddComponent<MeshRenderer>().materials = new[] { Paint("Area_Finish_Model_" + i) };
        }
        LevelControl build = Add<LevelControl>(new GameObject("LevelControl"));
        // Prefabs here are ordinary active scene objects, so they stay in the scene beside their
        // copies.
        build.barriar = Prefab("barriar");
        build.item1 = Prefab("item1");
        build.item2 = Prefab("item2");
        build.item3 = Prefab("item3");
        build.finish = park;
        build.car = car;
        build.level = levels;
        // GameControl and SteeringWheelControl are added after LevelControl, so they wake after
        // it.
        Add<GameControl>(new GameObject("GameControl"));
        Add<SteeringWheelControl>(new GameObject("SteeringWheelControl"));
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        // Setting parent makes the child's position and yaw follow the parent's.
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.AddComponent<MeshRenderer>().materials = new[] { Paint(name) };
        prefab.AddComponent<Collider>();
        return prefab;
    }

    // A script as the scene holds it: its Texture2D, Font and Material fields that are left
    // empty get blank art named after the field.
    static T Add<T>(GameObject g) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        // Fields are filled after AddComponent returns, which is after Awake has run. Start, on
        // the first frame, sees them. Only public fields that are still null are filled.
        foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.GetValue(c) == null))
        {
            if (f.FieldType == typeof(Texture2D) || f.FieldType == typeof(Font) || f.FieldType == typeof(Material))
            {
                UnityEngine.Object art = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
                art.name = f.Name;
                f.SetValue(c, art);
            }
        }
        return c;
    }

    static Material Paint(string name)
    {
        // The color stays at Material's default, white.
        return new Material { name = name };
    }
}

// Plays the engine's part for the game's one scene: builds it as the editor would, runs its frames on the
// game clock, passes on the player's presses, and tells what changed on the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Load must run before Do: Do presses scripts found among Engine.objects and diffs the screen
/// against the snapshot that Load takes.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Every script goes on one camera object, and all of them are added before any field is
    /// filled.
    /// </summary>
    static readonly Type[] scripts = { typeof(GameManager), typeof(accountManager), typeof(quests), typeof(dailyReward), typeof(Inventory), typeof(ads), typeof(CatchIt), typeof(BoxOpen), typeof(shop), typeof(MenuManager), typeof(coinFlip), typeof(options), typeof(intro), typeof(language) };

    // The heroes in BoxOpen.CardGenerator's order.
    static readonly string[] heroes = { "Shelly", "Nita", "Colt", "Bull", "Jessie", "Brock", "Dynamike", "Bo", "El Primo", "Barley", "Poco", "Ricochet", "Darryl", "Piper", "Pam", "Mortis", "Tara", "Spike" };

    /// <summary>
    /// Length of each public array field, keyed as Type.Name + "." + field name; an array field
    /// with no entry here makes Build throw KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<string, int> sizes = new Dictionary<string, int>
    {
        ["GameManager.sfxs"] = 8, ["Inventory.heroes"] = 18, ["Inventory.head_heroes"] = 18, ["Inventory.countText"] = 18, ["Inventory.count"] = 18,
        ["BoxOpen.boxes"] = 6, ["BoxOpen.Optimize"] = 3, ["quests.fields"] = 3, ["quests.statsText"] = 3, ["quests.btns"] = 3, ["quests.id"] = 3,
        ["accountManager.btns"] = 2, ["language.texts"] = 5, ["language.lvls"] = 2, ["coinFlip.sprites"] = 2, ["dailyReward.boxes"] = 6,
    };

    // Windows that the scene opens hidden, and the quest buttons, which it opens disabled.
    static readonly string[] hidden = { "GameManager.msgBox", "GameManager.levelUp", "GameManager.accountPan", "accountManager.loading_Screen", "accountManager.wifi", "accountManager.mailPan", "BoxOpen.WinBox", "BoxOpen.WinCard", "BoxOpen.WinCoin", "BoxOpen.WinGem", "BoxOpen.Particle", "BoxOpen.clockImg", "Inventory.SellWindow", "CatchIt.panel1", "CatchIt.panel2", "quests.notif", "dailyReward.notif" };

    /// <summary>
    /// Last snapshot reported to the player, keyed by object name, or by name plus " button" or "
    /// text"; Changes diffs the live screen against it.
    /// </summary>
    static Dictionary<string, string> screen = new Dictionary<string, string>();
    public static GameObject camera;

    // Starts the game: the scene is built and its first frame run. Returns what the screen shows.
    public static List<string> Load()
    {
        // Destroying every object first means a restart rebuilds the scene from scratch, while
        // PlayerPrefs keep what was saved.
        foreach (var gameObject in Engine.objects.ToArray()) Object.Destroy(gameObject);
        // Application.LoadLevel rebuilds through this at the next frame.
        Engine.loadScene = Build;
        Build();
        // The snapshot is taken before frame 0, so Load returns only what the scripts' Start
        // methods changed, such as a built-hidden panel that Start shows.
        screen = Screen();
        Engine.Frame(0f);
        return Changes();
    }

    static void Build()
    {
        camera = new GameObject("Main Camera") { tag = "MainCamera" };
        // A field whose type is a script resolves, through Make, to the component already on the
        // camera, so all scripts must exist first.
        foreach (var type in scripts) camera.AddComponent(type);
        foreach (var type in scripts)
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                var script = camera.GetComponent(type);
                string name = type.Name + "." + field.Name;
                var element = field.FieldType.GetElementType();
                // Fields that already hold a value are kept, and value-type fields box to
                // non-null, so ints and floats are never touched.
                if (field.GetValue(script) != null) continue;
                if (element == null)
                {
                    field.SetValue(script, Make(field.FieldType, name));
                    continue;
                }
                var array = Array.CreateInstance(element, sizes[name]);
                // Arrays of value types, such as an int count array, stay at their defaults.
                for (int i = 0; i < array.Length && !element.IsValueType; i++)
                    array.SetValue(Make(element, type == typeof(Inventory) && element == typeof(Sprite) ? heroes[i] : name + "[" + i + "]"), i);
                field.SetValue(script, array);
            }
    }

    static object Make(Type type, string name)
    {
        if (type == typeof(Sprite)) return new Sprite { name = name };
        // A script-typed field gets the script on the camera, not a new object.
        if (typeof(MonoBehaviour).IsAssignableFrom(type)) return camera.GetComponent(type);
        var gameObject = new GameObject(name);
        gameObject.SetActive(!hidden.Contains(name));
        if (type == typeof(Transform)) return gameObject.transform;
        if (type != typeof(GameObject))
        {
            var component = gameObject.AddComponent(type);
            if (component is Button button) button.interactable = !name.StartsWith("quests.btns");
            return component;
        }
        // A plain GameObject field gets an Image, a Button and an Animator, so the scripts can
        // read these from it.
        gameObject.AddComponent<Image>();
        gameObject.AddComponent<Button>();
        gameObject.AddComponent<Animator>();
        // The prefab leaves the object list, so it is not shown, its catchBtn never starts, and
        // Press and Find see only its clones.
        if (name == "CatchIt.brawlerPrefab")
        {
            gameObject.AddComponent<catchBtn>();
            Engine.objects.Remove(gameObject);
        }
        return gameObject;
    }

    // Carries out one line of the player's: "wait S", "type NAME TEXT" or "Script.Method [ARG]". Returns what changed on the screen.
    public static List<string> Do(string line)
    {
        // Split into at most two parts, so an argument may contain spaces.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : null;
        try
        {
            // Seconds become 0.1 s frames, rounded: "wait 1.4" runs 14 frames, and "wait 0.04"
            // runs none.
            if (words[0] == "wait")
                for (int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 10); frames > 0; frames--) Engine.Frame(0.1f);
            else if (words[0] == "type")
            {
                string[] nameText = arg.Split(' ', 2);
                var field = Find(nameText[0]).GetComponent<InputField>() ?? throw new ArgumentException(nameText[0] + " is no input field");
                field.text = nameText.Length > 1 ? nameText[1] : "";
            }
            else Press(words[0], arg);
        }
        catch (Exception e)
        {
            // On an error no diff is taken, so changes made before it are reported after the next
            // line.
            return new List<string> { "can't do \"" + line + "\": " + e.Message };
        }
        return Changes();
    }

    // A button's OnClick: the public method on the live script of that type, given ARG as its parameter.
    static void Press(string command, string arg)
    {
        string[] parts = command.Split('.');
        // The script's full type name is expected; the game's scripts have no namespace.
        var type = typeof(GameManager).Assembly.GetType(parts[0]) ?? throw new ArgumentException("no script " + parts[0]);
        var method = parts.Length == 2 ? type.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) : null;
        // Only void methods with at most one parameter are accepted.
        if (method == null || method.ReturnType != typeof(void) || method.GetParameters().Length > 1) throw new ArgumentException("no button calls " + command);
        // The newest live object carrying that script is chosen.
        var script = Engine.objects.Select(o => o.GetComponent(type)).LastOrDefault(c => c != null) ?? throw new ArgumentException("no live " + parts[0]);
        var parameters = method.GetParameters().Select(p => Arg(p.ParameterType, arg)).ToArray();
        try
        {
            method.Invoke(script, parameters);
        }
        catch (TargetInvocationException e)
        {
            // An exception inside the script goes to standard error; the line still counts as done
            // and its changes are returned.
            Console.Error.WriteLine(e.InnerException);
        }
    }

    static object Arg(Type type, string arg)
    {
        if (type == typeof(PointerEventData)) return new PointerEventData();
        if (arg == null) throw new ArgumentException("the button gives a value");
        // A GameObject argument is looked up by name; anything else is converted, so "14" becomes
        // an int.
        return type == typeof(GameObject) ? Find(arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string name) => Engine.objects.FindLast(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    static Dictionary<string, string> Screen()
    {
        var state = new Dictionary<string, string>();
        foreach (var o in Engine.objects)
        {
            // Objects sharing a name share a key, so the later one in Engine.objects wins.
            state[o.name] = o.name + (o.activeSelf ? " shown" : " hidden");
            if (o.GetComponent<Button>() is Button button) state[o.name + " button"] = o.name + (button.interactable ? " enabled" : " disabled");
            if (o.GetComponent<Text>() is Text text) state[o.name + " text"] = o.name + ": " + text.text;
        }
        return state;
    }

    static List<string> Changes()
    {
        var now = Screen();
        // New or changed values are reported; an object that was removed while shown is reported
        // hidden, and other removed entries say nothing.
        var changes = now.Where(p => !screen.TryGetValue(p.Key, out string was) || was != p.Value).Select(p => p.Value)
            .Concat(screen.Where(p => !now.ContainsKey(p.Key) && p.Value == p.Key + " shown").Select(p => p.Key + " hidden")).ToList();
        screen = now;
        return changes;
    }
}

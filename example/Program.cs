// The Unity player's part for this game: loads the scenes (Scenes), runs the frames and takes typed
// commands on standard input, one a line:
//   <object path> <Method> [argument]   a tap: calls the public method on one of the object's components
//   key Escape                          holds the key down for one frame (Android's back key)
//   frames N                            runs N frames
//   quit                                ends (so does the end of input)
// After each it prints the new log lines, the UI texts that changed ("object path: text") and the pages
// shown or hidden ("shown: object path").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    const int StartFrames = 150;    // 5 s: the Start chains and the title intro
    const int CommandFrames = 10;

    static int printedLog;
    static readonly Dictionary<Text, string> shownTexts = new Dictionary<Text, string>();
    static readonly Dictionary<GameObject, bool> shownPages = new Dictionary<GameObject, bool>();

    // Components that no button sends to: the billing answer comes from the billing stand-in alone, and
    // PlayerState and the player's own components are reached by the game's code only.
    static readonly Type[] NoTaps = { typeof(Payment), typeof(PlayerState), typeof(PlayerHealth), typeof(PlayerShoot), typeof(PlayerMove) };
    // Public methods that the code calls and no button names: they grant what a purchase or a win grants.
    static readonly string[] NotButtons = { "UIManager.ShowVipThings", "UIManager.SetGoldsAdd", "UIManager.SetDiamondAdd", "FightUIManager.CaculateAccountData" };

    public static int Main(string[] args)
    {
        string save = "save";
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--save") save = args[i + 1];
        Start(save);
        Print();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Command(line);
            Print();
        }
        return 0;
    }

    // Loads the menu with its save folder and runs the frames of the start (tests start the same way).
    public static void Start(string save)
    {
        save = Path.GetFullPath(save);
        Directory.CreateDirectory(save);
        PlayerLoop.Reset();
        printedLog = 0;
        shownTexts.Clear();
        shownPages.Clear();
        PlayerLoop.persistentDataPath = save;
        PlayerLoop.sceneLoader = Scenes.Build;
        PlayerLoop.fieldFiller = Scenes.Fill;
        PlayerLoop.LoadScene(0);
        PlayerLoop.RunFrames(StartFrames);
    }

    // One typed command: "frames N", "key K" or a tap "<object path> <Method> [argument]"; false if it could not be run.
    public static bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return false;
        if (words.Length == 2 && words[0] == "frames" && int.TryParse(words[1], out int n))
        {
            PlayerLoop.RunFrames(n);
            return true;
        }
        if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out KeyCode key))
        {
            Input.SetKey(key, true);
            PlayerLoop.RunFrames(1);
            Input.SetKey(key, false);
            PlayerLoop.RunFrames(CommandFrames);
            return true;
        }
        if (!Tap(words)) return false;
        PlayerLoop.RunFrames(CommandFrames);
        return true;
    }

    // The object path may hold spaces ("Main Camera"): the longest leading words that name an active object.
    static bool Tap(string[] words)
    {
        for (int k = words.Length - 1; k >= 1; k--)
        {
            string path = string.Join(" ", words, 0, k);
            GameObject go = GameObject.Find(path);
            if (go == null) continue;
            string argument = k + 1 < words.Length ? string.Join(" ", words, k + 1, words.Length - k - 1) : null;
            return Call(go, path, words[k], argument);
        }
        Console.WriteLine(words.Length < 2 ? "commands: <object path> <Method> [argument] | key Escape | frames N | quit"
                                           : "unknown object in: " + string.Join(" ", words));
        return false;
    }

    // A public instance method of that name on one of the object's components, with no parameter or one
    // that the argument converts to; a method that no button reaches (Tappable) is refused.
    static bool Call(GameObject go, string path, string name, string argument)
    {
        bool named = false, refused = false;
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    if (!Tappable(m)) { refused = true; continue; }
                    if ((Scenes.Buttons.TryGetValue(name + " " + argument, out GameObject button) || Scenes.Buttons.TryGetValue(name, out button)) && button && !button.activeSelf)
                    {
                        Console.WriteLine("refused: the button that sends " + (name + " " + argument).Trim() + " is hidden");
                        return false;
                    }
                    named = true;
                    ParameterInfo[] ps = m.GetParameters();
                    object[] args = null;
                    if (argument == null ? ps.Length != 0 : ps.Length != 1 || !Convert(argument, ps[0].ParameterType, out args)) continue;
                    if (EventSystem.current) EventSystem.current.currentSelectedGameObject = go;
                    try { m.Invoke(mb, args); }
                    catch (TargetInvocationException e)
                    {
                        Exception x = e.InnerException ?? e;
                        PlayerLoop.Log("Exception: " + x.GetType().Name + ": " + x.Message + " at " + t.Name + "." + name);
                    }
                    return true;
                }
        Console.WriteLine(named ? "no " + name + " on " + path + " takes " + (argument == null ? "no argument" : "\"" + argument + "\"")
                        : refused ? "refused: no button sends " + name + " to " + path
                                  : "unknown method: " + name + " on " + path);
        return false;
    }

    // What a button can send: a public method, not a property accessor, one that the code doesn't keep
    // for itself (NotButtons), on a component that buttons send to (NoTaps).
    static bool Tappable(MethodInfo m)
    {
        return m.IsPublic && !m.IsSpecialName && Array.IndexOf(NoTaps, m.DeclaringType) < 0
            && Array.IndexOf(NotButtons, m.DeclaringType.Name + "." + m.Name) < 0;
    }

    // int, float, bool, string; a PointerEventData (the fight's touch handlers) from "x,y" screen coordinates.
    static bool Convert(string s, Type type, out object[] args)
    {
        object value = null;
        CultureInfo inv = CultureInfo.InvariantCulture;
        if (type == typeof(string)) value = s;
        else if (type == typeof(int) && int.TryParse(s, NumberStyles.Integer, inv, out int i)) value = i;
        else if (type == typeof(float) && float.TryParse(s, NumberStyles.Float, inv, out float f)) value = f;
        else if (type == typeof(bool) && bool.TryParse(s, out bool b)) value = b;
        else if (type == typeof(PointerEventData))
        {
            string[] xy = s.Split(',');
            if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, inv, out float x) && float.TryParse(xy[1], NumberStyles.Float, inv, out float y))
                value = new PointerEventData(EventSystem.current) { position = new Vector2(x, y), pressPosition = new Vector2(x, y) };
        }
        args = new[] { value };
        return value != null;
    }

    static void Print()
    {
        for (; printedLog < PlayerLoop.log.Count; printedLog++) Console.WriteLine(PlayerLoop.log[printedLog]);
        foreach (GameObject go in PlayerLoop.AllObjects())
            foreach (Text text in go.GetComponents<Text>())
            {
                string now = text.text ?? "";
                shownTexts.TryGetValue(text, out string shown);
                if (now == (shown ?? "")) continue;
                shownTexts[text] = now;
                Console.WriteLine(PathOf(go.transform) + ": " + now.Replace("\n", "\\n"));
            }
        Forget(shownTexts);
        PrintPages();
    }

    // The pages: the objects right under a root Canvas, printed when they are shown or hidden.
    static void PrintPages()
    {
        foreach (GameObject go in PlayerLoop.AllObjects())
        {
            Transform canvas = go.transform.parent;
            if (canvas == null || canvas.parent != null || canvas.gameObject.GetComponents<Canvas>().Length == 0) continue;
            if (shownPages.TryGetValue(go, out bool shown) && shown != go.activeSelf)
                Console.WriteLine((go.activeSelf ? "shown: " : "hidden: ") + PathOf(go.transform));
            shownPages[go] = go.activeSelf;
        }
        Forget(shownPages);
    }

    // Drops what was destroyed since.
    static void Forget<T, V>(Dictionary<T, V> shown) where T : UnityEngine.Object
    {
        var gone = new List<T>();
        foreach (T o in shown.Keys) if (!o) gone.Add(o);
        foreach (T o in gone) shown.Remove(o);
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}

// The start: does Unity's part on a phone. Loads the game's root prefab, runs frames at a fixed dt and
// delivers the device's input from standard input, one command a line:
//   tap NODE | touch left|right | slide left|right | wait SECONDS | show | quit
using System;
using System.Collections.Generic;
using SUIFW;
using UnityEngine;

public static class Program
{
    const float Dt = 1f / 30f;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && Command(line)) { }
    }

    public static void Start()
    {
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Game"));
        Frames(0.5f);
    }

    /// <summary>Runs one input line; false on quit.</summary>
    public static bool Command(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "tap": Tap(arg); break;
            case "touch": Touch(arg == "left" ? -1 : 1, false); break;
            case "slide": Touch(arg == "left" ? -1 : 1, true); break;
            case "wait": Frames(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "show": Show(); break;
            case "quit": return false;
            default: Console.WriteLine("unknown command: " + line); break;
        }
        return true;
    }

    static void Frames(float seconds)
    {
        for (int i = 0; i < Mathf.Max(1, Mathf.RoundToInt(seconds / Dt)); i++) Engine.Tick(Dt);
    }

    // A touch on one half of the screen, or a swipe from the middle towards that side.
    static void Touch(int side, bool slide)
    {
        Vector3 start = new Vector3(slide ? Screen.width / 2f : Screen.width * (side < 0 ? 0.25f : 0.75f), Screen.height / 2f, 0);
        Vector3 end = slide ? start + new Vector3(side * Screen.width / 3f, 0, 0) : start;
        Input.SetMouse(true, start);
        Engine.Tick(Dt);
        Input.SetMouse(true, end);
        Engine.Tick(Dt);
        Input.SetMouse(false, end);
        Engine.Tick(Dt);
    }

    // The open forms, top first: active form roots under the UI root, last sibling on top.
    public static List<BaseUIForm> OpenForms()
    {
        var forms = new List<BaseUIForm>();
        Collect(UIManager.GetInstance().transform, forms);
        forms.Reverse();
        return forms;
    }

    static void Collect(Transform t, List<BaseUIForm> forms)
    {
        if (!t.gameObject.activeInHierarchy) return;
        var form = t.GetComponent<BaseUIForm>();
        if (form != null) { forms.Add(form); return; }
        for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), forms);
    }

    public static GameObject FindOpenNode(string name)
    {
        foreach (var form in OpenForms())
        {
            var node = Find(form.transform, name);
            if (node != null) return node.gameObject;
        }
        return null;
    }

    static Transform Find(Transform t, string name)
    {
        if (!t.gameObject.activeInHierarchy) return null;
        if (t.name == name) return t;
        for (int i = 0; i < t.childCount; i++)
        {
            var found = Find(t.GetChild(i), name);
            if (found != null) return found;
        }
        return null;
    }

    static void Tap(string name)
    {
        var node = FindOpenNode(name);
        if (node == null) { Console.WriteLine("no open node " + name); return; }
        Engine.Click(node);
        Engine.Tick(Dt);
    }

    static void Show()
    {
        foreach (var form in OpenForms())
        {
            Console.WriteLine("[" + form.name.Replace("(Clone)", "") + "]");
            foreach (var text in form.GetComponentsInChildren<UnityEngine.UI.Text>())
            {
                if (!string.IsNullOrEmpty(text.text)) Console.WriteLine("  " + text.name + ": " + text.text);
            }
        }
    }
}

// The start: does Unity's part on a phone. Loads the game's root prefab, runs frames at a fixed dt and
// delivers the device's input from standard input, one command a line:
//   tap NODE [N] | touch left|right | slide left|right | wait SECONDS | show | quit
using System;
using System.Collections.Generic;
using SUIFW;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// 30 frames a second, so "wait 1" runs 30 ticks.
    /// </summary>
    const float Dt = 1f / 30f;

    public static void Main()
    {
        Start();
        string line;
        // Stops at the end of input or on quit.
        while ((line = Console.ReadLine()) != null && Command(line)) { }
    }

    public static void Start()
    {
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Game"));
        // Runs half a second (15 ticks) before the first command is read.
        Frames(0.5f);
    }

    /// <summary>Runs one input line; false on quit.</summary>
    public static bool Command(string line)
    {
        // Splits into at most two parts, so a node name with spaces stays whole in arg. "tap Btn
        // Ok 2" gives "tap" and "Btn Ok 2".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "tap": Tap(arg); break;
            // Anything but "left" means right, including an empty argument.
            case "touch": Touch(arg == "left" ? -1 : 1, false); break;
            case "slide": Touch(arg == "left" ? -1 : 1, true); break;
            case "wait":
                // Invariant culture, so "0.5" parses the same in every locale.
                if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds)) Frames(seconds);
                else Console.WriteLine("bad command: " + line);
                break;
            case "show": Show(); break;
            case "quit": return false;
            default: Console.WriteLine("unknown command: " + line); break;
        }
        return true;
    }

    static void Frames(float seconds)
    {
        // Always at least one tick, even for zero or negative seconds. 0.5 s is 15 ticks.
        for (int i = 0; i < Mathf.Max(1, Mathf.RoundToInt(seconds / Dt)); i++) Engine.Tick(Dt);
    }

    // A touch on one half of the screen, or a swipe from the middle towards that side.
    static void Touch(int side, bool slide)
    {
        // A touch lands at a quarter or three quarters of the width. A slide starts at the middle
        // and moves a third of the width.
        Vector3 start = new Vector3(slide ? Screen.width / 2f : Screen.width * (side < 0 ? 0.25f : 0.75f), Screen.height / 2f, 0);
        Vector3 end = slide ? start + new Vector3(side * Screen.width / 3f, 0, 0) : start;
        // Down, move and up each get their own tick, so input sees them in three separate frames.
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
        // Collect adds forms in sibling order, so reversing puts the last sibling, the top form,
        // first.
        forms.Reverse();
        return forms;
    }

    static void Collect(Transform t, List<BaseUIForm> forms)
    {
        if (!t.gameObject.activeInHierarchy) return;
        var form = t.GetComponent<BaseUIForm>();
        // The children of a form are not searched for more forms.
        if (form != null) { forms.Add(form); return; }
        for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), forms);
    }

    /// <summary>The index-th (0-based) active node of that name in the open forms, topmost form first.</summary>
    public static GameObject FindOpenNode(string name, int index = 0)
    {
        var found = new List<Transform>();
        foreach (var form in OpenForms()) Find(form.transform, name, found);
        return index < found.Count ? found[index].gameObject : null;
    }

    static void Find(Transform t, string name, List<Transform> found)
    {
        if (!t.gameObject.activeInHierarchy) return;
        if (t.name == name) found.Add(t);
        for (int i = 0; i < t.childCount; i++) Find(t.GetChild(i), name, found);
    }

    // "NODE" or "NODE N": the N-th node of that name.
    static void Tap(string arg)
    {
        int space = arg.LastIndexOf(' ');
        int index = 0;
        // A trailing number counts as an index only after a space past the start. "Button 2" is
        // the third "Button"; "Button x" looks for the name "Button x".
        string name = space > 0 && int.TryParse(arg.Substring(space + 1), out index) ? arg.Substring(0, space) : arg;
        var node = FindOpenNode(name, index);
        if (node == null) { Console.WriteLine("no open node " + arg); return; }
        Engine.Click(node);
        // One tick, so the click's effects run before the next command.
        Engine.Tick(Dt);
    }

    static void Show()
    {
        foreach (var form in OpenForms())
        {
            // Drops the "(Clone)" that Instantiate adds to the name.
            Console.WriteLine("[" + form.name.Replace("(Clone)", "") + "]");
            foreach (var text in form.GetComponentsInChildren<UnityEngine.UI.Text>())
            {
                if (!string.IsNullOrEmpty(text.text)) Console.WriteLine("  " + text.name + ": " + text.text);
            }
        }
        EGameState state = GL_Game._instance.GameState;
        if (state == EGameState.BeforeGame || state == EGameState.Playing || state == EGameState.Pause || state == EGameState.GameRevive) ShowTower();
    }

    // Stands in for the renderer: the character, then the rows from about five above it down to the one below it,
    // each with its steps' x (and the prop on a step) and the row's barrier.
    static void ShowTower()
    {
        int row = GL_CoreData._instance._curGameData._rowNum;
        GL_Character character = GL_Character._instance;
        Console.WriteLine("[tower] row " + row + ", x " + X(character.transform) + ", " + character.CharacterState);
        // Seven rows, from five above down to one below. Rows without data are skipped.
        for (int r = row + 5; r >= row - 1; r--)
        {
            GL_Scene_Row sceneRow = GL_SceneData._instance.GetRowByNumber(r);
            if (sceneRow == null) continue;
            var steps = new List<string>();
            foreach (GL_Scene_Step step in sceneRow._stepInfos)
            {
                if (step == null) continue;
                bool hasProps = step._props != null && step._props.gameObject.activeInHierarchy;
                steps.Add(X(step.transform) + (hasProps ? " " + step._props._propsType : ""));
            }
            string line = "  row " + r + ": " + string.Join(", ", steps);
            GL_Scene_Barrier barrier = sceneRow._barrier;
            if (barrier != null && barrier.gameObject.activeInHierarchy) line += " | " + barrier._barrierType + " at x " + X(barrier.transform);
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// Rounds to one decimal: 1.26 prints as 1.3.
    /// </summary>
    static float X(Transform t) => Mathf.RoundToInt(t.position.x * 10) / 10f;
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SUIFW;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game as the host starts it, in a fresh save folder; Restart keeps the saves.</summary>
public sealed class Game : IDisposable
{
    /// <summary>
    /// Unique per instance, so no other test's saves are read.
    /// </summary>
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "towergame-test-" + Guid.NewGuid().ToString("N"));

    public Game(int seed = 1)
    {
        // The variable and the engine are process-wide, which is why the assembly turns off
        // parallel tests.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        // Seeded before the first start, so seed-dependent values the tests assert repeat.
        UnityEngine.Random.InitState(seed);
        Restart();
    }

    /// <summary>Quits and starts the game again: no object or plain singleton survives, the save files do.</summary>
    public void Restart()
    {
        // Only types whose direct base is Singleton<> match; nulling _inst drops their instance.
        Engine.Reset();
        foreach (Type t in typeof(GL_Game).Assembly.GetTypes())
        {
            if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>))
                t.BaseType.GetField("_inst", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
        // LanguageMgr's instance sits in _instance, outside the loop above.
        typeof(LanguageMgr).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Program.Start();
    }

    /// <summary>Host commands, one after another.</summary>
    public void Run(params string[] commands)
    {
        foreach (string c in commands) Program.Command(c);
    }

    /// <summary>Past the first start's forms (user policy, sign-in, tutorial hand) to the home screen.</summary>
    public Game Home()
    {
        Run("tap btn_play", "tap root", "tap step_0");
        Assert.Equal("Start", Top);
        return this;
    }

    /// <summary>Home, then a classic run up to the first jump (the first game also asks for the control mode: taps).</summary>
    public Game Play()
    {
        Home().Run("tap btn_classic", "tap btn_click", "wait 2");
        Assert.Equal(EGameState.BeforeGame, GL_Game._instance.GameState);
        return this;
    }

    public static int Row => GL_CoreData._instance._curGameData._rowNum;

    public static float X => GL_Character._instance.transform.position.x;

    /// <summary>The step of that row standing at that x, or null.</summary>
    public static GL_Scene_Step Step(int row, float x) =>
        GL_SceneData._instance.GetRowByNumber(row)?.GetComponentsInChildren<GL_Scene_Step>()
            .FirstOrDefault(s => Mathf.Abs(s.transform.position.x - x) < 0.1f);

    /// <summary>Puts a prop on the step the character lands on when it jumps that way.</summary>
    public static GL_Scene_Props Put(EPropsType type, int side)
    {
        // A jump lands on the next row, 2 units to the side; Step matches within 0.1 units or
        // gives null.
        GL_Scene_Step step = Step(Row + 1, X + 2 * side);
        GL_Game._instance.StepRefresh_Specific(step, type);
        return step._props;
    }

    public string Top => Program.OpenForms().Select(f => f.name).FirstOrDefault();

    public bool IsOpen(string form) => Program.OpenForms().Any(f => f.name == form);

    public T Form<T>(string name) where T : BaseUIForm => (T)UIManager.GetInstance().GetUI(name);

    public string Text(string node) => Program.FindOpenNode(node).GetComponent<UnityEngine.UI.Text>().text;

    /// <summary>Runs the action with standard output captured; returns what was printed.</summary>
    public static string Printed(Action action)
    {
        // Console.Out is process-wide, so it is restored in finally even when the action throws.
        TextWriter old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }

    public static GL_CoreData Core => GL_CoreData._instance;

    public static ArchivedData_Character Saved => GL_CoreData._instance._archivedData_Character;

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
    }
}

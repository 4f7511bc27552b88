using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each test is a fresh play: the scripts' statics start over, as Unity reloads them when play
/// starts, and the save lives in a folder of the test's own.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter log = new StringWriter();

    // The scripts' statics as they stand before any play.
    static readonly Dictionary<FieldInfo, object> initialStatics = typeof(GameManager).Assembly.GetTypes()
        .Where(t => !t.IsDefined(typeof(CompilerGeneratedAttribute)) && !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .ToDictionary(f => f, f => f.GetValue(null));

    protected GameTest()
    {
        foreach (KeyValuePair<FieldInfo, object> field in initialStatics) field.Key.SetValue(null, field.Value);
        Time.timeScale = 1f;
        Host.sceneLoader = null;
        Application.persistentDataPath = saveDir;
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
    }

    /// <summary>The game scene, through its first frame: every Start, then the game room's opening.</summary>
    protected static GameScene StartGame()
    {
        GameScene scene = GameScene.Load();
        Host.Step();
        return scene;
    }

    /// <summary>A save as the game writes it, made from a fresh start's defaults and then changed.</summary>
    protected static void Save(Action change)
    {
        GameScene.Load();
        change();
        Savemanager.SavePlayer();
    }

    protected static string TextOf(GameObject go) { return go.GetComponent<Text>().text; }
}

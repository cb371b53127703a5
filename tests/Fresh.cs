using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine on its own temporary data folder.</summary>
public abstract class Fresh : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected Fresh()
    {
        Application.persistentDataPath = dataPath;
        Restart();
    }

    /// <summary>As a new start of the program: no objects, and the game's static state back to its defaults
    /// (the game's own and engine objects, flags and event handlers; constants, tables and names stay).</summary>
    protected static void Restart()
    {
        Engine.Reset();
        foreach (Type t in typeof(GameData).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly && (f.FieldType == typeof(bool) || typeof(Delegate).IsAssignableFrom(f.FieldType) || (!f.FieldType.IsValueType
                    && (f.FieldType.Assembly == typeof(GameData).Assembly || f.FieldType.Assembly == typeof(GameObject).Assembly))))
                    f.SetValue(null, f.FieldType == typeof(bool) ? (object)false : null);
    }

    protected readonly StringWriter output = new StringWriter();
    protected Host host;

    /// <summary>Starts the game as the player does and runs the given seconds.</summary>
    protected void Play(float seconds)
    {
        Host.Start();
        host = new Host(output);
        host.Frames(seconds);
    }

    /// <summary>Carries out player commands, one a line.</summary>
    protected void Do(params string[] commands)
    {
        foreach (string c in commands) host.Do(c);
    }

    /// <summary>The text of the active label whose path ends with path.</summary>
    protected static string Label(string path)
    {
        GameObject go = Host.Find(path);
        Assert.True(go != null, "no active label " + path);
        return go.GetComponent<UILabel>().text;
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example program does, on a fresh scene with its own
/// PlayerPrefs file and a fixed random seed, and plays it with the program's commands.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly string prefs = Path.GetTempFileName();

    protected Play()
    {
        File.Delete(prefs);
        Engine.UsePlayerPrefsFile(prefs);
        Console.SetOut(output);
    }

    /// <summary>Starts the program on a device with this language; earlier saves are kept.</summary>
    protected void Start(SystemLanguage language = SystemLanguage.English)
    {
        Engine.Clear();
        Engine.UsePlayerPrefsFile(prefs);
        UnityEngine.Random.InitState(7);
        Application.systemLanguage = language;
        Application.platform = RuntimePlatform.Android;
        Scene.Build();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        return Printed(() =>
        {
            foreach (string command in commands)
            {
                Program.Run(command);
            }
        });
    }

    /// <summary>What the call printed.</summary>
    protected string Printed(Action call)
    {
        int from = output.GetStringBuilder().Length;
        call();
        return output.ToString().Substring(from);
    }

    /// <summary>Saved values as the next start will read them.</summary>
    protected void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }
}

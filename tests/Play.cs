using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Launches the game as the example does, with PlayerPrefs cleared, and reads what it printed.</summary>
public abstract class Play
{
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
    }

    protected string Output => output.ToString();

    /// <summary>A new launch: the player forgets its objects and the game's singletons; PlayerPrefs stay.</summary>
    protected static void Launch(params string[] serverUrls)
    {
        Engine.Reset();
        GameData.Instance = null;
        AdManager.Instance = null;
        soundmanager.instance = null;
        Scenes.Register(serverUrls);
        Engine.LoadScene("MainMenu");
        Wait(0.1f);
    }

    /// <summary>Launches, opens the level and lets its first frames run.</summary>
    protected static InGameUI Level(int level)
    {
        Launch();
        SceneManager.LoadScene("Level" + level);
        Wait(0.1f);
        return InGameUI.instance;
    }

    protected static void Wait(float seconds)
    {
        for (int frames = (int)Math.Round(seconds * 60); frames > 0; frames--)
            Engine.Frame(1 / 60f);
    }

    protected static void Click(string name, string method, object value = null) => GameObject.Find(name).SendMessage(method, value);

    protected int Count(string text) => Output.Split(text).Length - 1;
}

using System;
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine, fresh game statics and its own save folder.</summary>
public abstract class Play : IDisposable
{
    protected Play()
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "block-tests", Guid.NewGuid().ToString("N"));
        GameInitScript.levelInfo.Clear();
        GameInitScript.HighestLevel = 1;
        GameUI.move = 0;
        roll.isrolling = false;
        win.isWin = false;
        ShowGuide.show = true;
    }

    public void Dispose()
    {
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
    }

    /// <summary>Loads a level scene built by the given code and waits until the block can move.</summary>
    protected static GameObject Level(Action build, string name = "Level1")
    {
        Engine.Scenes.Add((name, build));
        Engine.Load(name);
        var hero = GameObject.Find("Hero");
        Assert.True(Engine.Until(() => hero.GetComponent<roll>().enabled));
        return hero;
    }

    /// <summary>Holds the key for the given frames, then lets it go.</summary>
    protected static void Press(KeyCode key, int frames = 1)
    {
        Engine.Hold(key);
        Engine.Frame(frames);
        Engine.Release(key);
    }

    /// <summary>Holds the key until its roll has started, then lets the roll end.</summary>
    protected static void Roll(KeyCode key)
    {
        Engine.Hold(key);
        Assert.True(Engine.Until(() => roll.isrolling));
        Engine.Release(key);
        Engine.Until(() => !roll.isrolling);
    }

    /// <summary>The build list BeginMenu (0), SelectLevel (1), Level1 ... Level5; the given code builds the first scene loaded.</summary>
    protected static void Start(string scene, Action build)
    {
        foreach (var name in new[] { "BeginMenu", "SelectLevel", "Level1", "Level2", "Level3", "Level4", "Level5" })
            Engine.Scenes.Add((name, name == scene ? build : () => { }));
        Engine.Load(scene);
    }

    protected static string Active => SceneManager.GetActiveScene().name;

    protected static Image Fade()
    {
        var fade = Build.UI("Image_Fade", Build.UI("Canvas", null), typeof(Image));
        fade.SetActive(false);
        return fade.GetComponent<Image>();
    }

    protected static T Button<T>(string name, GameObject parent = null) where T : Component =>
        Build.UI(name, parent, typeof(T)).GetComponent<T>();

    protected static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;
}

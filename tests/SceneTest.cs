using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using VoxelBusters.NativePlugins;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the player's main scene as a new start of the app would, steps its frames and taps its
/// buttons as the player does; the console is read as the screen.
/// </summary>
public abstract class SceneTest
{
    static readonly string home = Directory.CreateTempSubdirectory().FullName;
    readonly StringWriter screen = new StringWriter();
    protected MainScene scene;

    protected string Screen => screen.ToString();

    /// <summary>A new start with PlayerPrefs holding only the given "key=value" pairs.</summary>
    protected void Start(params string[] prefs) => Start(null, prefs);

    protected void Start(Action<MainScene> beforeLoad, params string[] prefs)
    {
        Environment.SetEnvironmentVariable("HOME", home);
        File.Delete(Path.Combine(home, ".partygames-prefs"));
        Restart(beforeLoad, prefs);
    }

    /// <summary>A new start that keeps what PlayerPrefs saved.</summary>
    protected void Restart(Action<MainScene> beforeLoad = null, params string[] prefs)
    {
        SetStatic(typeof(PlayerPrefs), "values", null);
        SetStatic(typeof(Purchaser), "m_StoreController", null);
        SetStatic(typeof(Purchaser), "m_StoreExtensionProvider", null);
        FirebaseConnector.roundsPlayed = FirebaseConnector.madePurchases = 0;
        NPBinding.Utility.RateMyApp.Delegate = null;
        NPSettings.Utility.RateMyApp.Message = null;
        foreach (string[] pref in prefs.Select(pref => pref.Split('=')))
            PlayerPrefs.SetInt(pref[0], int.Parse(pref[1]));
        PlayerPrefs.Save();
        screen.GetStringBuilder().Clear();
        Console.SetOut(screen);
        scene = MainScene.Build();
        beforeLoad?.Invoke(scene);
        SceneManager.LoadScene(scene.roots);
    }

    protected static void Wait(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds * 10); frame++)
            SceneManager.Step(0.1f);
    }

    protected void Tap(params string[] names)
    {
        foreach (string name in names)
            Assert.True(scene.Tap(name), name + " was not tapped");
    }

    protected int Count(string line) => Screen.Split('\n').Count(shown => shown == line);

    static void SetStatic(Type type, string field, object value) =>
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
}

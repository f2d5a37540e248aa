// Test harness: starts the game as example/ does and drives it with the console's own commands.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    // `saved` sets what earlier sessions left in PlayerPrefs before the menu opens.
    public static void Start(Action saved = null)
    {
        Engine.Reset();
        StaticClass.distanceCovered = StaticClass.zombieDeathCount = StaticClass.countDownDistanceCovered = 0;
        saved?.Invoke();
        StaticClass.shootMode = PrefsManager.shootMode;
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Engine.Frame();
        Engine.Frame();
    }

    // A run begun from the menu by a player who has already seen the tutorial.
    public static void Play(Action saved = null)
    {
        Start(() => { PrefsManager.hasPlayedTutorial = true; saved?.Invoke(); });
        Run("click BeginButton", "wait 1.5");
    }

    // Runs console commands; returns what the game printed. Any exception inside the game fails the test.
    public static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { foreach (string c in commands) Engine.Command(c); }
        finally { Console.SetOut(console); }
        Assert.True(Engine.Errors == 0, output.ToString());
        return output.ToString();
    }

    public static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    public static float Fill(string name) => Get<Image>(name).fillAmount;
    public static bool Shown(string name) => Engine.Find(name).activeInHierarchy;
}

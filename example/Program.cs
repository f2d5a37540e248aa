// The start: reads the saved PlayerPrefs, registers the three scenes, loads Menu, runs the loop on commands read from
// standard input and saves the PlayerPrefs when it ends.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void Main()
    {
        // Saved settings, loadout, scores and unlocks are kept between launches in the user's application-data folder.
        PlayerPrefs.Load(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "zombie-runner", "prefs"));
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        // The first frame loads Menu and the second runs its Start, so the first command sees the menu as a player would.
        Engine.Frame();
        Engine.Frame();
        Engine.Run(Console.In, Console.IsInputRedirected);
        PlayerPrefs.Save();
    }
}

// The start: registers the three scenes, loads Menu and runs the loop on commands read from standard input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        // The first frame loads Menu and the second runs its Start, so the first command sees the menu as a player would.
        Engine.Frame();
        Engine.Frame();
        Engine.Run(Console.In, Console.IsInputRedirected);
    }
}

// Stand-in for Unity's built-in components and static services (Camera, AudioSource, Animator, ParticleSystem,
// SpriteRenderer, CanvasGroup, Time, Input, Screen, Cursor, Application, Debug, PlayerPrefs): plain, no rendering,
// no audio device; state that a player would see is kept so the console's `show` and the tests can read it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.objects)
                    if (g.CompareTag("MainCamera") && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c) { } // a one-shot leaves no state to show; there is no audio device
    }

    public class ParticleSystem : Component
    {
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class CanvasGroup : Component { public float alpha = 1; }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public float length { get; }
        internal AnimatorStateInfo(string state, float length) { this.state = state; this.length = length; }
        public bool IsName(string name) => state == name;
    }

    // Named states with lengths; a state that ends may send an event (a method name) to its object, like an
    // animation event, and the animator then goes back to "idle". entryState plays when the animator is enabled.
    public class Animator : Behaviour
    {
        public string entryState = "idle";
        readonly Dictionary<string, (float length, string onEnd)> states = new Dictionary<string, (float, string)>();
        string state = "idle";
        float time;

        public void AddState(string name, float length, string onEnd = null) => states[name] = (length, onEnd);
        public void Play(string stateName) { state = stateName; time = 0; }
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) => Play(stateName);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo(state, states.TryGetValue(state, out var s) ? s.length : 0);

        void OnEnable() => Play(entryState);

        void Update() => Update(Time.deltaTime);

        // Advances the animator by deltaTime at once, as Unity's Animator.Update does.
        public void Update(float deltaTime)
        {
            if (state == "idle") return;
            time += deltaTime;
            states.TryGetValue(state, out var s);
            if (time < s.length) return;
            Play("idle");
            if (s.onEnd != null) gameObject.SendMessage(s.onEnd);
        }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { None, Escape, R }

    public static class Input
    {
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        internal static Vector2 mouseAxes, nextMouseAxes;
        public static Vector3 acceleration { get; internal set; }
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseAxes.x : axisName == "Mouse Y" ? mouseAxes.y : 0;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static int sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Kept in memory; the start reads them from one file and writes them back when it ends (Load and Save), as Unity
    // keeps them on disk between launches. Tests stay in memory.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;
        static T Get<T>(string key, T fallback) => values.TryGetValue(key, out object v) && v is T t ? t : fallback;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();

        // One line a key: key, type and value, tab-separated.
        public static void Load(string path)
        {
            file = path;
            if (!File.Exists(path)) return;
            foreach (string[] p in File.ReadAllLines(path).Select(line => line.Split('\t', 3)))
                values[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                    : p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
        }

        public static void Save()
        {
            if (file == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : v.Value is float ? "float" : "string")
                + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }
    }
}

// Stand-in for the Unity player loop and editor (not a Unity type): scene builders registered by name, the frame
// loop at a fixed 1/50 s, object lifetimes, and the console that a person (or a test) drives the game with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine { public IEnumerator body; public float wait; public AsyncOperation op; public int frame; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool quit, building;
        internal static int frameCount;
        public static int Errors { get; private set; }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
        static string nextScene;
        static AsyncOperation nextSceneOp;
        static Vector2 pressPosition;

        public static void Register(string scene, Action build) => scenes[scene] = build;

        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) Doom(g);
            objects.Clear();
            doomed.Clear();
            nextScene = null;
            nextSceneOp = null;
            quit = false;
            Errors = 0;
            Time.timeScale = 1;
            Time.time = 0;
            Input.keysDown.Clear();
            Input.nextKeys.Clear();
            Input.acceleration = Vector3.zero;
            Input.mouseAxes = Input.nextMouseAxes = Vector2.zero;
            Screen.width = 1920;
            Screen.height = 1080;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            PlayerPrefs.DeleteAll();
            Physics.Reset();
            Random.InitState(0);
        }

        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            go.registered = false;
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        internal static bool Live(GameObject g) => g.registered && !g.destroyed && !building;

        // ---- lifecycle ----

        internal static void Wake(Behaviour b)
        {
            if (b.dying) return;
            if (!b.awoke) { b.awoke = true; Send(b, "Awake"); }
            if (b.enabled && !b.dying) Send(b, "OnEnable");
        }

        internal static void Activate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is Behaviour b && g.activeInHierarchy) Wake(b);
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is Behaviour b && b.awoke)
                {
                    if (b.enabled) Send(b, "OnDisable");
                    b.routines.Clear();
                }
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void Woken(GameObject copy)
        {
            if (Live(copy) && copy.activeInHierarchy) Activate(copy);
        }

        internal static void Send(Component c, string name, params object[] args)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[(type, name)] = m;
            }
            try { m?.Invoke(c, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            Errors++;
            Console.WriteLine(e);
        }

        // Runs a coroutine up to its next yield; false once it has finished.
        internal static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e) { Report(e); return false; }
            // Only WaitForSeconds and AsyncOperation yields are waited on; any other yielded
            // value, including a nested IEnumerator, just lets the routine go on when it is next
            // reached, whereas Unity waits for a yielded WaitForEndOfFrame, WaitForFixedUpdate or
            // nested coroutine in its own way.
            r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
            r.op = r.body.Current as AsyncOperation;
            return true;
        }

        // ---- objects ----

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t <= 0) MarkDying(obj);
            doomed.Add((obj, t));
        }

        static void MarkDying(Object obj)
        {
            obj.dying = true;
            if (obj is GameObject g)
            {
                foreach (Component c in g.components) c.dying = true;
                foreach (Transform child in g.transform.children) MarkDying(child.gameObject);
            }
        }

        /// <summary>
        /// No OnDestroy message is sent here for a destroyed object or component, unlike Unity,
        /// which calls OnDestroy on the behaviours it destroys.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                if (Live(g) && g.activeInHierarchy) Deactivate(g);
                g.transform.SetParent(null);
                Doom(g);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.awoke && b.enabled && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void Doom(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children.ToArray()) Doom(child.gameObject);
        }

        // Copies the whole hierarchy with its components; references inside it point at the copies.
        internal static GameObject Clone(GameObject original, Transform parent, bool wake = true)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> copies = new List<Component>();
            GameObject copy = CopyTree(original, map, copies);
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent);
            // Only fields that hold a single Object are redirected to the copies; Unity also
            // remaps references kept in serialized arrays and lists, which here still point at the
            // originals.
            foreach (Component c in copies)
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
            if (wake) Woken(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject s, Dictionary<Object, Object> map, List<Component> copies)
        {
            GameObject g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
            g.SetActiveRaw(s.activeSelf);
            g.transform.localPosition = s.transform.localPosition;
            g.transform.localRotation = s.transform.localRotation;
            g.transform.localScale = s.transform.localScale;
            map[s] = g;
            map[s.transform] = g.transform;
            foreach (Component c in s.components)
            {
                if (c is Transform) continue;
                Component cc = c.CloneRaw();
                cc.gameObject = g;
                if (cc is Behaviour b) { b.awoke = b.started = false; b.routines = new List<Routine>(); }
                g.components.Add(cc);
                map[c] = cc;
                copies.Add(cc);
            }
            foreach (Transform child in s.transform.children)
                CopyTree(child.gameObject, map, copies).transform.SetParent(g.transform);
            return g;
        }

        // ---- scenes and frames ----

        internal static void Load(string scene, AsyncOperation op)
        {
            nextScene = scene;
            nextSceneOp = op;
        }

        static void LoadNow(string scene)
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null && !g.kept) DestroyNow(g);
            if (!scenes.TryGetValue(scene, out Action build))
            {
                Console.WriteLine("no scene named " + scene);
                return;
            }
            int first = objects.Count;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject g in objects.Skip(first).ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c is Behaviour b && !b.awoke) Wake(b);
            Console.WriteLine("scene " + scene + " loaded");
        }

        static List<Behaviour> Running(Func<Behaviour, bool> filter)
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject g in objects)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is Behaviour b && b.enabled && b.awoke && !b.dying && !b.destroyed && filter(b)) list.Add(b);
            return list;
        }

        // Input from the console (a click, a press, a drag, a slider) is delivered inside the frame, after its Start
        // calls and before its Updates, as Unity's EventSystem does.
        public static void Frame(Action input = null)
        {
            // Each frame stands for exactly 0.02 s of scaled game time, unlike Unity, where
            // deltaTime follows the real time a frame took; with timeScale 0.5 it is 0.01, and
            // with timeScale 0 it is 0.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            (Input.keysDown, Input.nextKeys) = (Input.nextKeys, Input.keysDown);
            Input.nextKeys.Clear();
            Input.mouseAxes = Input.nextMouseAxes;
            Input.nextMouseAxes = Vector2.zero;

            for (List<Behaviour> fresh; (fresh = Running(b => !b.started)).Count > 0;)
                foreach (Behaviour b in fresh)
                    if (!b.started && !b.dying) { b.started = true; Send(b, "Start"); }

            if (Time.timeScale > 0)
            {
                // FixedUpdate and the physics step run exactly once per frame while timeScale is
                // above zero, unlike Unity, which runs them as many times as fixed steps fit into
                // the time that passed, possibly none or several in one frame.
                foreach (Behaviour b in Running(b => b.started)) if (!b.dying) Send(b, "FixedUpdate");
                Physics.Step();
            }
            if (input != null)
                try { input(); }
                catch (Exception e) { Report(e); }
            foreach (Behaviour b in Running(b => b.started)) if (!b.dying && b.isActiveAndEnabled) Send(b, "Update");

            foreach (MonoBehaviour mb in Running(b => b is MonoBehaviour m && m.routines.Count > 0).Cast<MonoBehaviour>())
                foreach (Routine r in mb.routines.ToArray())
                {
                    if (mb.dying || !mb.gameObject.activeInHierarchy || !mb.routines.Contains(r)) break;
                    if (r.frame == frameCount || (r.op != null && !r.op.isDone)) continue;
                    if (r.wait > 0 && (r.wait -= Time.deltaTime) > 0) continue;
                    if (!Step(r)) mb.routines.Remove(r);
                }

            for (int i = 0; i < doomed.Count; i++)
            {
                var (obj, t) = doomed[i];
                if ((t -= Time.deltaTime) > 0) { doomed[i] = (obj, t); continue; }
                doomed.RemoveAt(i--);
                DestroyNow(obj);
            }

            // Async loading here only adds 0.3 to progress each frame, capped at 0.9, and then
            // loads the scene on the next frame and marks the operation done; starting from 0 that
            // is 0.3, 0.6, 0.9 and then the load, whereas Unity's progress follows the real
            // loading.
            if (nextSceneOp != null && nextSceneOp.progress < 0.9f)
                nextSceneOp.progress = Math.Min(0.9f, nextSceneOp.progress + 0.3f);
            else if (nextScene != null)
            {
                string scene = nextScene;
                AsyncOperation op = nextSceneOp;
                nextScene = null;
                nextSceneOp = null;
                LoadNow(scene);
                if (op != null) { op.progress = 1; op.isDone = true; }
            }
            Input.keysDown.Clear();
            frameCount++;
        }

        public static void Wait(float seconds)
        {
            // Game time passes in whole frames of 0.02 s: 0.5 s gives 25 frames, and any wait
            // shorter than 0.01 s still runs one frame.
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 50)) && !quit; i++) Frame();
        }

        // ---- the console ----

        public static GameObject Find(string name) =>
            objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? objects.FirstOrDefault(g => g.name == name);

        public static void Run(TextReader input, bool echo = false)
        {
            for (string line; !quit && (line = input.ReadLine()) != null;)
            {
                if (echo) Console.WriteLine("> " + line);
                if (!Command(line)) break;
            }
        }

        public static bool Command(string line)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return true;
            string verb = w[0].ToLowerInvariant();
            if (verb == "quit") return false;
            try { Execute(verb, w); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("cannot read: " + line);
            }
            catch (Exception e) { Report(e); }
            return !quit;
        }

        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        static void Execute(string verb, string[] w)
        {
            switch (verb)
            {
                case "wait": Wait(Number(w[1])); return;
                case "key": Input.nextKeys.Add(Enum.Parse<KeyCode>(w[1], true)); Frame(); return;
                case "mouse": Input.nextMouseAxes = new Vector2(Number(w[1]), Number(w[2])); Frame(); return;
                case "tilt": Input.acceleration = new Vector3(Number(w[1]), 0, 0); return;
                case "click": case "down": case "up": case "drag": case "slide": case "show": break;
                default: Console.WriteLine("unknown command: " + verb); return;
            }
            GameObject g = w.Length > 1 ? Find(w[1]) : null;
            if (g == null) { Console.WriteLine("no object named " + (w.Length > 1 ? w[1] : "")); return; }
            if (verb == "show") { Console.WriteLine(Describe(g)); return; }
            PointerEventData e = new PointerEventData(EventSystem.current) { pressPosition = pressPosition, position = pressPosition };
            Action input = null;
            switch (verb)
            {
                case "click":
                    input = () =>
                    {
                        if (w.Length > 2 && g.GetComponent<TextPic>() is TextPic pic) pic.onHrefClick.Invoke(w[2]);
                        else if (g.GetComponent<Button>()?.Click() != true) Console.WriteLine(w[1] + " does not respond to a click");
                    };
                    break;
                case "down":
                    pressPosition = new Vector2(Screen.width / 2f, Screen.height / 2f);
                    e.pressPosition = e.position = pressPosition;
                    input = () => Handlers<IPointerDownHandler>(g, h => h.OnPointerDown(e));
                    break;
                case "up": input = () => Handlers<IPointerUpHandler>(g, h => h.OnPointerUp(e)); break;
                case "drag":
                    e.position = pressPosition + new Vector2(Number(w[2]), Number(w[3]));
                    input = () => Handlers<IDragHandler>(g, h => h.OnDrag(e));
                    break;
                case "slide":
                    float value = Number(w[2]);
                    input = () => g.GetComponent<Slider>().value = value;
                    break;
            }
            Frame(input);
        }

        static void Handlers<T>(GameObject g, Action<T> call)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
                if (c is T h && c is Behaviour b && b.enabled) call(h);
        }

        static string Describe(GameObject g)
        {
            List<string> s = new List<string> { !g.activeSelf ? "inactive" : g.activeInHierarchy ? "active" : "active, hidden by an inactive parent" };
            string F(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
            if (g.GetComponent<Text>() is Text t) s.Add("text \"" + t.text + "\"");
            if (g.GetComponent<Image>() is Image i) s.Add("fill " + F(i.fillAmount) + ", sprite " + (i.sprite == null ? "none" : i.sprite.name) + (i.color == Color.white ? "" : ", color " + i.color));
            if (g.GetComponent<Slider>() is Slider sl) s.Add("value " + F(sl.value));
            if (g.GetComponent<Button>() is Button b) s.Add("button " + (b.enabled ? "enabled" : "disabled") + (b.interactable ? ", interactable" : ", not interactable"));
            if (g.GetComponent<AudioSource>() is AudioSource a) s.Add("sound " + (a.clip == null ? "none" : a.clip.name) + ", volume " + F(a.volume) + (a.isPlaying ? ", playing" : ""));
            if (g.GetComponent<CanvasGroup>() is CanvasGroup cg) s.Add("alpha " + F(cg.alpha));
            if (g.transform.localScale.x != 1) s.Add("scale " + F(g.transform.localScale.x));
            string V(Vector3 v) => "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";
            float Signed(float a) => a > 180 ? a - 360 : a;
            Transform tr = g.transform;
            Vector3 r = tr.localRotation.eulerAngles;
            s.Add("position " + V(tr.localPosition));
            if (tr.localRotation != Quaternion.identity) s.Add("rotation " + V(new Vector3(Signed(r.x), Signed(r.y), Signed(r.z))));
            if (tr.childCount > 0) s.Add("children " + string.Join(" ", tr.children.Select(c => c.name)));
            return g.name + ": " + string.Join(", ", s);
        }
    }
}

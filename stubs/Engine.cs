// Stand-in for the game engine's player loop (UnityEngine): frames, time, input, coroutines and
// scene loads. Engine is the stand-in's own entry: the example and the tests run frames through it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static string sceneToLoad;
        internal static int frameCount;

        static IEnumerable<MonoBehaviour> Running() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        // One frame: Start for new scripts, Update, coroutines, then destroys and the scene load.
        public static void Frame(float seconds = 1f / 60f)
        {
            // Only Start and Update are called in this stub. Unlike Unity, there is no
            // FixedUpdate, LateUpdate or physics step, so collision and trigger handlers run only
            // when called directly, as the example does with SendMessage.
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.unscaledTime += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Input.NextFrame();
            foreach (var op in loads) op.progress = 0.9f;
            foreach (var b in Running().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in Running().Where(b => b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy))
                b.Call("Update");
            foreach (var c in coroutines.ToList()) c.Resume();
            coroutines.RemoveAll(c => c.done);
            EndOfFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)System.MathF.Round(seconds * 60); i > 0; i--) Frame();
        }

        static void EndOfFrame()
        {
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            foreach (var op in loads.Where(op => op.allowSceneActivation && op.progress >= 0.9f).ToList())
            {
                loads.Remove(op);
                op.progress = 1;
                sceneToLoad = op.scene;
            }
            if (sceneToLoad == null) return;
            var name = sceneToLoad;
            sceneToLoad = null;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(g);
            SceneManager.active = new Scene { name = name };
            Time.timeSinceLevelLoad = 0;
            SceneManager.Loaded(SceneManager.active);
        }

        // A destroyed object is first deactivated, unless the whole engine is being reset.
        static void DestroyNow(Object obj, bool disable = true)
        {
            if (!obj) return;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            var go = (GameObject)obj;
            if (disable) go.SetActive(false);
            go.transform.parent?.children.Remove(go.transform);
            foreach (var g in go.Tree())
            {
                g.destroyed = true;
                g.components.ForEach(x => x.destroyed = true);
                objects.Remove(g);
            }
        }

        // Drops every object, saved value, achievement, the scene, time and input.
        public static void Reset()
        {
            foreach (var g in objects.ToList()) DestroyNow(g, false);
            coroutines.Clear();
            destroys.Clear();
            loads.Clear();
            sceneToLoad = null;
            SceneManager.active = new Scene { name = "" };
            SceneManager.Unsubscribe();
            PlayerPrefs.values.Clear();
            Steamworks.SteamUserStats.achievements.Clear();
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.unscaledTime = Time.timeSinceLevelLoad = 0;
            Time.timeScale = 1;
            Input.Clear();
            Cursor.visible = true;
            Application.openedURL = null;
            Application.quitAsked = false;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done, realtime;
        internal float wait;
        int frame;

        internal void Step()
        {
            frame = Engine.frameCount;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            // Any other yielded value, including a nested coroutine or IEnumerator, waits just one
            // frame in this stub, unlike Unity, which waits until that coroutine finishes.
            wait = routine.Current is WaitForSeconds s ? s.seconds : routine.Current is WaitForSecondsRealtime r ? r.seconds : 0;
            realtime = routine.Current is WaitForSecondsRealtime;
        }

        // A coroutine stops with its object; a wait counts game time, or real time for WaitForSecondsRealtime.
        internal void Resume()
        {
            if (!owner || !owner.gameObject.activeInHierarchy) done = true;
            if (done || frame == Engine.frameCount) return;
            wait -= realtime ? Time.unscaledDeltaTime : Time.deltaTime;
            if (wait <= 1e-4f) Step();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode { None, I }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly bool[] held = new bool[3], pressed = new bool[3], down = new bool[3];
        public static Vector3 mousePosition { get; set; }
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButton(int button) => held[button];
        // True only in the first frame after the press.
        public static bool GetMouseButtonDown(int button) => down[button];

        public static void SetKey(KeyCode key, bool isHeld)
        {
            if (isHeld) keys.Add(key); else keys.Remove(key);
        }

        public static void SetMouseButton(int button, bool isHeld)
        {
            pressed[button] |= isHeld && !held[button];
            held[button] = isHeld;
        }

        internal static void NextFrame()
        {
            for (int i = 0; i < 3; i++)
            {
                down[i] = pressed[i];
                pressed[i] = false;
            }
        }

        internal static void Clear()
        {
            keys.Clear();
            System.Array.Clear(held);
            System.Array.Clear(pressed);
            System.Array.Clear(down);
            mousePosition = Vector3.zero;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static Scene active = new Scene { name = "" };
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        internal static void Loaded(Scene s) => sceneLoaded?.Invoke(s, LoadSceneMode.Single);
        internal static void Unsubscribe() => sceneLoaded = null;
        public static Scene GetActiveScene() => active;

        // Takes effect at the end of the frame: the scene's objects go, but those kept by DontDestroyOnLoad.
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;

        // Progress reaches 0.9 in the next frame and the scene loads once activation is allowed.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Engine.loads.Add(op);
            return op;
        }
    }
}

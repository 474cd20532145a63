// Stand-in for the Unity player, the host program that runs the game: the host side of the engine
// stand-in. A host registers scene builders, loads a scene, runs frames and feeds the touch and the
// pointer-over-UI answer. Devices and ad stand-ins record what they were asked for in Asked.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> _all = new List<GameObject>();
        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> _destroys = new List<(Object, float)>();
        internal static bool _loading;
        internal static string _activeScene;
        internal static string _pendingScene;
        internal static int _frame;

        /// <summary>
        /// What the devices and ad services were asked for, oldest first.
        /// </summary>
        public static readonly List<string> Asked = new List<string>();

        public static bool PointerOverUI;

        public static void Ask(string what)
        {
            Asked.Add(what);
        }

        public static void RegisterScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        /// <summary>
        /// Marks an object built by the host as a prefab: it stays out of the scene and serves Instantiate.
        /// </summary>
        public static GameObject Prefab(GameObject prefab)
        {
            prefab._asset = true;
            return prefab;
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, builds the scene, then wakes it in the
        /// order its objects were made.
        /// </summary>
        public static void LoadScene(string name)
        {
            _pendingScene = null;
            foreach (var go in _all.Where(g => !g._keep && g.transform.parent == null).ToArray())
            {
                go.DestroyNow();
            }
            _activeScene = name;
            _loading = true;
            try
            {
                _scenes[name]();
            }
            finally
            {
                _loading = false;
            }
            foreach (var go in _all.Where(g => g.transform.parent == null).ToArray())
            {
                go.Refresh();
            }
        }

        /// <summary>
        /// Runs one frame: Start, Update, coroutines, LateUpdate, end-of-frame coroutines, destroys.
        /// </summary>
        public static void Frame()
        {
            if (_pendingScene != null)
            {
                LoadScene(_pendingScene);
            }
            _frame++;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> unstarted;
            while ((unstarted = Live().Where(b => !b._started).ToList()).Count > 0)
            {
                foreach (var behaviour in unstarted.Where(b => b._live))
                {
                    behaviour._started = true;
                    if (behaviour.Call("Start") is System.Collections.IEnumerator routine)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }
            Send("Update");
            RunCoroutines(false);
            Send("LateUpdate");
            RunCoroutines(true);
            foreach (var destroy in _destroys.Where(d => d.at <= Time.time + 1e-4f).ToArray())
            {
                _destroys.Remove(destroy);
                destroy.obj.DestroyNow();
            }
            Input.EndFrame();
        }

        private static List<MonoBehaviour> Live()
        {
            return _all.ToArray().SelectMany(g => g._components.OfType<MonoBehaviour>()).Where(b => b._live).ToList();
        }

        private static void Send(string message)
        {
            foreach (var behaviour in Live().Where(b => b._started))
            {
                if (behaviour._live)
                {
                    behaviour.Call(message);
                }
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (var coroutine in _coroutines.ToArray())
            {
                if (!coroutine.Done && coroutine.Ready(endOfFrame))
                {
                    coroutine.Step();
                }
            }
            _coroutines.RemoveAll(c => c.Done);
        }

        /// <summary>
        /// Sets the one finger for the coming frame, at screen x, halfway up the screen.
        /// </summary>
        public static void Touch(TouchPhase phase, float x, bool overUI = false)
        {
            Input.SetTouch(phase, x);
            PointerOverUI = overUI;
        }

        /// <summary>
        /// Clears every object, coroutine, saved value and record, for a fresh start in the same process.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in _all.Where(g => g.transform.parent == null).ToArray())
            {
                go.DestroyNow();
            }
            _coroutines.Clear();
            _destroys.Clear();
            _pendingScene = null;
            PlayerPrefs.DeleteAll();
            Asked.Clear();
            PointerOverUI = false;
            Input.touches = new Touch[0];
            GoogleMobileAds.Api.MobileAds.NoFill = false;
            AudienceNetwork.AdSettings.NoFill = false;
            GoogleMobileAds.Api.RewardBasedVideoAd._instance = null;
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour Owner;
        internal bool Done;
        private readonly System.Collections.IEnumerator _routine;
        private float _resumeAt;
        private bool _endOfFrame;
        private int _frame;

        internal Coroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
        {
            Owner = owner;
            _routine = routine;
        }

        internal bool Ready(bool endOfFrame)
        {
            return endOfFrame ? _endOfFrame : !_endOfFrame && Host._frame > _frame && Time.time + 1e-4f >= _resumeAt;
        }

        internal void Step()
        {
            _frame = Host._frame;
            _endOfFrame = false;
            // In this stub only destruction ends a routine, while Unity also stops it when the
            // owner's object is deactivated.
            if (Owner._destroyed || !_routine.MoveNext())
            {
                Done = true;
                return;
            }
            if (_routine.Current is WaitForSeconds wait)
            {
                _resumeAt = Time.time + wait.Seconds;
            }
            _endOfFrame = _routine.Current is WaitForEndOfFrame;
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Both deltas are fixed at 0.02 s in this stub, whereas Unity measures each frame's real
        /// duration, so timers and fades here advance per frame, not by wall-clock time.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float unscaledDeltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>
    /// Fed by the host. The mouse calls follow the touch, as Unity simulates the mouse from touches.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        private static float _deltaX;

        internal static void SetTouch(TouchPhase phase, float x)
        {
            _deltaX = touches.Length > 0 ? x - touches[0].position.x : 0;
            touches = new[] { new Touch { phase = phase, position = new Vector2(x, Screen.height / 2f) } };
        }

        internal static void EndFrame()
        {
            _deltaX = 0;
            if (touches.Length > 0)
            {
                var phase = touches[0].phase;
                if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
                {
                    touches = new Touch[0];
                }
                else
                {
                    touches[0].phase = TouchPhase.Stationary;
                }
            }
        }

        /// <summary>
        /// The button argument is ignored here, so any button reads the touch, whereas Unity's
        /// simulated mouse from touches is button 0 only.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => touches.Length > 0 && touches[0].phase == TouchPhase.Began;

        public static bool GetMouseButton(int button) =>
            touches.Length > 0 && touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled;

        public static float GetAxis(string axisName) => axisName == "Mouse X" ? _deltaX : 0;
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed at 1080 by 1920 in this stub, whereas Unity reports the real screen or
        /// window size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process in this stub, whereas
        /// Unity writes PlayerPrefs to disk so they survive a restart.
        /// </summary>
        private static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => _ints.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => _ints[key] = value;

        public static bool HasKey(string key) => _ints.ContainsKey(key);

        public static void DeleteKey(string key) => _ints.Remove(key);

        public static void DeleteAll() => _ints.Clear();
    }

    public static class Debug
    {
        /// <summary>
        /// This prints to standard output in this stub rather than to Unity's console and log file.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Handheld
    {
        public static void Vibrate() => Host.Ask("vibrate");
    }
}

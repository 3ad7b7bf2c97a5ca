// Stand-in for the Unity engine and its Android bridge: only the members MyButton uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        /// <summary>
        /// Unity also makes a destroyed object test false; this stub only checks for null.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;
    }
    public class Texture : Object { }
    public class Texture2D : Texture { public byte[] bytes; }

    public class MonoBehaviour : Object {
        float clock;
        bool started;
        readonly List<(string name, float next, float rate)> invokes = new();
        readonly List<IEnumerator> routines = new();

        /// <summary>
        /// The yielded value is ignored: every routine advances once per frame, unlike Unity, where
        /// a yielded WaitForSeconds waits.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { if (routine.MoveNext()) routines.Add(routine); }
        public void InvokeRepeating(string name, float delay, float rate) => invokes.Add((name, clock + delay, rate));
        public void CancelInvoke(string name) => invokes.RemoveAll(i => i.name == name);

        // The engine's part: plays one frame that lasts the given seconds.
        public void Frame(float seconds) {
            if (!started) { started = true; Call("Start"); }
            clock += seconds;
            for (int i = 0; i < invokes.Count; i++)
                while (invokes[i].next <= clock) {
                    var (name, next, rate) = invokes[i];
                    invokes[i] = (name, next + rate, rate);
                    Call(name);
                }
            routines.RemoveAll(r => !r.MoveNext());
            Call("Update");
            GUI.drawn = null;
            Call("OnGUI");
        }

        void Call(string name) =>
            GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public struct Rect {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }
    /// <summary>
    /// Fixed at 1280x720, where Unity reports the device's screen.
    /// </summary>
    public static class Screen { public static int width = 1280, height = 720; }
    public struct Color { public static Color white; }
    public enum TextAnchor { MiddleCenter }
    public class GUIStyleState { public Color textColor; public Texture2D background; }
    public class GUIStyle { public TextAnchor alignment; public int fontSize; public GUIStyleState normal = new(); }

    // The renderer's stand-in: keeps what it is asked to draw this frame; takes a tap inside once.
    public static class GUI {
        public static Rect? drawn;
        public static GUIStyle style;
        public static (float x, float y)? tap;

        public static bool Button(Rect r, string text, GUIStyle s) {
            drawn = r;
            style = s;
            bool hit = tap is (var x, var y) && x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height;
            if (hit) tap = null;
            return hit;
        }
    }

    public static class Random {
        static readonly System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }
    public static class Application {
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }
    public class WWW {
        /// <summary>
        /// Always done at once, unlike Unity's WWW, which loads asynchronously.
        /// </summary>
        public bool isDone = true;
        public Texture2D texture;
        public WWW(string path) { if (File.Exists(path)) texture = new Texture2D { bytes = File.ReadAllBytes(path) }; }
    }

    // The Android bridge's stand-in: calls the static methods of the loaded class of that name.
    public class AndroidJavaObject : IDisposable {
        readonly Type type;
        public AndroidJavaObject(string className) =>
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
        public void CallStatic(string method) => CallStatic<object>(method);
        public T CallStatic<T>(string method) => (T)type.GetMethod(method).Invoke(null, null);
        public void Dispose() { } // no native reference to release here
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}

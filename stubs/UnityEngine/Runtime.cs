// Stand-in for Unity's runtime services and plain components (Time, Input, PlayerPrefs, Application, Debug, Rigidbody2D,
// colliders, renderers, sprites, audio, WWW): only the members the game's scripts and the host program use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float timeScale = 1;
        /// <summary>
        /// Every frame counts as 0.02 seconds and timeScale is not applied, unlike Unity, whose
        /// deltaTime is the measured frame time scaled by timeScale.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float smoothDeltaTime { get { return 0.02f; } }
    }

    public enum KeyCode { None, B, R, Tab, Escape, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6 }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static List<Touch> touches = new List<Touch>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        // fed by the host: a key goes down or up for the next frame
        public static void KeyDown(KeyCode key) { down.Add(key); }
        public static void KeyUp(KeyCode key) { up.Add(key); }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Clear() { EndFrame(); touches.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    // Kept in a file, so they last between starts as on a phone; the path comes from CELLS_PLAYERPREFS.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("CELLS_PLAYERPREFS")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cells-playerprefs");
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? File.ReadAllLines(loadedFrom).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static int GetInt(string key) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : 0; }
        public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : ""; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static void SetString(string key, string value)
        {
            // Line breaks become spaces so that each pair stays on one line of the file, unlike
            // Unity, which stores the text as given.
            Values[key] = value.Replace("\n", " ");
            File.WriteAllLines(loadedFrom, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static bool runInBackground;
        public static void Quit() { Engine.quit = true; }
        public static void LoadLevel(string name) { Engine.levelToLoad = name; }
    }

    public static class LayerMask
    {
        static List<string> layers = new List<string> { "Default" };
        public static int NameToLayer(string name)
        {
            // An unknown name is given the next free index, unlike Unity, which returns -1.
            if (!layers.Contains(name)) layers.Add(name);
            return layers.IndexOf(name);
        }
    }

    // Unity's Resources folder: the host registers the prefabs that are loaded by name.
    public static class Resources
    {
        public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        /// <summary>
        /// A name that was not registered throws KeyNotFoundException, unlike Unity, which returns
        /// null.
        /// </summary>
        public static GameObject Load(string name) { return prefabs[name]; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Camera : Behaviour { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;

        public void AddForce(Vector2 force) { velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime); }

        /// <summary>
        /// No gravity or collision is applied, unlike a default Unity body, which falls with
        /// gravity scale 1.
        /// </summary>
        internal void Step()
        {
            float slow = 1 / (1 + drag * Time.deltaTime);
            velocity = new Vector2(velocity.x * slow, velocity.y * slow);
            transform.position = transform.position + (Vector3)velocity * Time.deltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }

    // A named blank placeholder: the game's art is not part of these scripts.
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioClip played;
        /// <summary>
        /// Only records the clip in played, and no sound is made.
        /// </summary>
        public void Play() { played = clip; }
    }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
    }

    // A real HTTP POST; the usual http_proxy setting points it at another server.
    public class WWW
    {
        Task<HttpResponseMessage> request;
        public string text, error;

        public WWW(string url, WWWForm form)
        {
            var handler = new HttpClientHandler();
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            if (!string.IsNullOrEmpty(proxy)) handler.Proxy = new WebProxy(proxy);
            var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
            request = client.PostAsync(url, new FormUrlEncodedContent(form.fields));
        }

        // A frame waits at most its 20 ms for the answer.
        public bool isDone
        {
            get
            {
                if (!request.IsCompleted && !((IAsyncResult)request).AsyncWaitHandle.WaitOne(20)) return false;
                if (text != null || error != null) return true;
                if (request.IsFaulted || request.IsCanceled)
                    error = request.Exception == null ? "timed out" : request.Exception.GetBaseException().Message;
                else if (!request.Result.IsSuccessStatusCode)
                    error = (int)request.Result.StatusCode + " " + request.Result.ReasonPhrase;
                else
                    text = request.Result.Content.ReadAsStringAsync().Result;
                return true;
            }
        }
    }
}

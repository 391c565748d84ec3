// Stand-in for the Unity engine (UnityEngine): only what the game's scripts call, and Engine, the frame
// loop that the example drives in the player's place. It draws and plays nothing; the example prints the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The rotation is ignored, and the copy starts active, whereas Unity applies the rotation
        /// and keeps the original's active state.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.components.Clear();
            foreach (var component in original.components) copy.Add(component.Copy());
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Removal happens at once, whereas Unity destroys after the current frame's update; a
        /// component passed in is not removed.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject && Engine.objects.Remove(gameObject))
                foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>()) behaviour.routines.Clear();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();
        public void SetActive(bool value) => activeSelf = value;
        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component AddComponent(Type type) => Add((Component)Activator.CreateInstance(type));
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>
        /// Inactive objects are found too, whereas Unity's FindWithTag returns only active ones.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position, localScale = new Vector3(1f, 1f, 1f);
        public void SetParent(Transform parent) => this.parent = parent;
    }

    // Every object here is on the game's canvas, so each one's transform is a RectTransform.
    public class RectTransform : Transform { }

    public class MonoBehaviour : Component
    {
        internal List<Routine> routines = new List<Routine>();
        internal bool started;

        public static void print(object message) => Console.Error.WriteLine(message);

        public void StartCoroutine(IEnumerator routine) => Run(routine, null);
        public void StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public void StartCoroutine(string methodName, object value)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            Run((IEnumerator)method.Invoke(this, value == null ? null : new[] { value }), methodName);
        }

        public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.name == methodName);

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.routines = new List<Routine>();
            copy.started = false;
            return copy;
        }

        internal void Resume()
        {
            foreach (var routine in routines.ToArray())
                if (routines.Contains(routine) && Engine.frameCount >= routine.frame && Engine.time >= routine.time - 1e-6) Step(routine);
        }

        void Run(IEnumerator body, string name)
        {
            var routine = new Routine { body = body, name = name };
            routines.Add(routine);
            Step(routine);
        }

        void Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                {
                    routines.Remove(routine);
                    return;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                routines.Remove(routine);
                return;
            }
            routine.frame = Engine.frameCount + 1;
            routine.time = routine.body.Current is WaitForSeconds wait ? Engine.time + wait.seconds : 0;
        }
    }

    class Routine
    {
        public IEnumerator body;
        public string name;
        public int frame;
        public double time;
    }

    // The player loop: a frame starts the new scripts of active objects, then resumes the routines whose wait is over.
    public static class Engine
    {
        public static double time;
        public static int frameCount;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static Action loadScene;
        internal static bool loadLevel;

        /// <summary>
        /// Start is the only lifecycle method called, whereas Unity also calls Awake, OnEnable and
        /// Update.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            if (loadLevel)
            {
                loadLevel = false;
                foreach (var gameObject in objects.ToArray()) Object.Destroy(gameObject);
                loadScene();
            }
            time += deltaTime;
            frameCount++;
            foreach (var behaviour in Behaviours().Where(b => !b.started && b.gameObject.activeSelf).ToList())
            {
                behaviour.started = true;
                try
                {
                    behaviour.GetType().GetMethod("Start", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(behaviour, null);
                }
                catch (TargetInvocationException e)
                {
                    Console.Error.WriteLine(e.InnerException);
                }
            }
            foreach (var behaviour in Behaviours().ToList()) behaviour.Resume();
        }

        static IEnumerable<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>());
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity;
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    // A blank picture that has only its name.
    public class Sprite : Object { }

    public class AudioSource : Component
    {
        public bool mute;
        public void Play() { }
        public void Pause() { }
    }

    public class Animator : Component
    {
        public void SetTrigger(string name) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // OFFLINE=1 is the phone's network switch turned off.
        public static NetworkReachability internetReachability => Environment.GetEnvironmentVariable("OFFLINE") == "1"
            ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        // The phone's browser.
        public static void OpenURL(string url) => Console.WriteLine("Browser opens " + url);

        // The one scene is loaded again at the next frame.
        public static void LoadLevel(int index) => Engine.loadLevel = true;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// The max is never reached here, whereas Unity's float Range includes it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    // Kept in a text file in the working directory, so that progress survives a restart as on a phone.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
        public static float GetFloat(string key) => float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0;
        public static string GetString(string key) => Prefs.TryGetValue(key, out string value) ? value : "";
        public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.Delete(file);
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
    }

    // A real HTTP request, done when constructed (http_proxy applies); a routine yielding it resumes at the next frame.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        public string text = "", error;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            try
            {
                var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
                var response = client.Send(request);
                text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}

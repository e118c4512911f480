// Stand-in for the Unity engine: only the members that the game's scripts, the start and the tests
// call, behaving as Unity does. Nothing is drawn and no sound is played: clips are printed by name.
// Time moves only with PlayerLoop.Run, the stand-in's one addition for the host, so runs repeat.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            // Unlike Unity, which runs Awake and OnEnable on an active copy during the call, this
            // stub gives the copy's scripts OnEnable and Start only at the next PlayerLoop.Run
            // frame.
            return original.Clone(null);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.Prepend(g.transform)).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            SyncAll();
        }

        void SyncAll()
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>()) behaviour.Sync();
            foreach (var child in transform.children) child.gameObject.SyncAll();
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            // Unlike Unity, which calls Awake and OnEnable at once on an active object, this stub
            // sends no message here; OnEnable comes from the next frame's Sync or a SetActive.
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.parent = parent;
            foreach (var component in components)
            {
                var clone = component.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var child in transform.children.ToList()) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class MonoBehaviour : Component
    {
        const BindingFlags methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool enabledNow;
        internal bool started;
        List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();
        List<IEnumerator> routines = new List<IEnumerator>();

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
        }

        public void CancelInvoke()
        {
            invokes.Clear();
        }

        public void StartCoroutine(IEnumerator routine)
        {
            // Whatever the routine yields is ignored and it resumes once every frame, unlike
            // Unity, which honours yield instructions such as waiting for seconds.
            if (routine.MoveNext()) routines.Add(routine);
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.enabledNow = copy.started = false;
            copy.invokes = new List<KeyValuePair<string, float>>();
            copy.routines = new List<IEnumerator>();
            return copy;
        }

        internal void Call(string method, params object[] args)
        {
            GetType().GetMethod(method, methods)?.Invoke(this, args);
        }

        /// <summary>
        /// Calls OnEnable or OnDisable when the object's activation has changed; disabling stops the
        /// coroutines.
        /// </summary>
        internal void Sync()
        {
            if (enabledNow == gameObject.activeInHierarchy) return;
            enabledNow = !enabledNow;
            if (!enabledNow) routines.Clear();
            Call(enabledNow ? "OnEnable" : "OnDisable");
        }

        internal void Tick()
        {
            foreach (var due in invokes.Where(i => i.Value <= Time.time).ToList())
            {
                invokes.Remove(due);
                Call(due.Key);
            }
            foreach (var routine in routines.ToList())
            {
                if (routines.Contains(routine) && !routine.MoveNext()) routines.Remove(routine);
            }
        }
    }

    /// <summary>
    /// The host's side of the player loop: runs frames and tells the scripts that the app went to
    /// the background.
    /// </summary>
    public static class PlayerLoop
    {
        public const float frameTime = 0.02f;

        static List<MonoBehaviour> Behaviours()
        {
            return GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        /// <summary>
        /// Runs the frames that fill the given time, at least one.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int n = Math.Max(1, (int)Math.Round(seconds / frameTime)); n > 0; n--)
            {
                Time.deltaTime = frameTime * Time.timeScale;
                Time.time += Time.deltaTime;
                Time.realtimeSinceStartup += frameTime;
                var behaviours = Behaviours();
                foreach (var behaviour in behaviours) behaviour.Sync();
                foreach (var behaviour in behaviours.Where(b => b.enabledNow && !b.started))
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                foreach (var behaviour in behaviours.Where(b => b.enabledNow)) behaviour.Call("Update");
                foreach (var behaviour in behaviours) behaviour.Tick();
            }
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (var behaviour in Behaviours().Where(b => b.enabledNow)) behaviour.Call("OnApplicationPause", paused);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float realtimeSinceStartup;
        internal static float time;
    }

    public static class Application
    {
        /// <summary>
        /// The scenes in build order, and the host that builds one when it is loaded.
        /// </summary>
        public static string[] levels;
        public static Action<int> loader;
        public static int loadedLevel;

        public static void LoadLevel(string name)
        {
            LoadLevel(Array.IndexOf(levels, name));
        }

        public static void LoadLevel(int level)
        {
            // Unlike Unity, which finishes the load later and sends OnDisable and OnDestroy to the
            // old objects, this stub drops them at once with no messages and builds the new scene
            // before returning.
            GameObject.all.Clear();
            loadedLevel = level;
            Console.WriteLine("scene: " + levels[level]);
            loader(level);
        }
    }

    /// <summary>
    /// Keeps key=value lines in PlayerPrefs.txt in the working directory.
    /// </summary>
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs
        {
            get
            {
                return prefs ??= File.Exists(path)
                    ? File.ReadAllLines(path).Where(line => line.Contains('=')).Select(line => line.Split('='))
                        .ToDictionary(pair => pair[0].Trim(), pair => int.Parse(pair[1]))
                    : new Dictionary<string, int>();
            }
        }

        public static int GetInt(string key)
        {
            return Prefs.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            // Unlike Unity, which writes prefs to disk on PlayerPrefs.Save or on quit, this stub
            // rewrites the whole file on every set.
            Prefs[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(path, Prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min);
        }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Empty in this stub, so the level is neither stored nor applied, unlike Unity.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain shared field, unlike Unity, whose material getter gives each renderer its own
        /// copy.
        /// </summary>
        public Material material;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite overrideSprite;
    }
}

namespace UnityEngine.SocialPlatforms
{
}

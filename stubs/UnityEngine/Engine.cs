// Stand-in for Unity's engine (UnityEngine), not Unity itself: only the members that the scripts
// and the example call, doing enough real work (frames, coroutines, mouse events, scene loading)
// for the scripts to run. Engine is the host's side: the start runs frames and empties scenes here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Engine keeps the scene as one flat list that every new GameObject joins. Each stage of
    /// RunFrame filters that list again for active objects, but the scripts to start and update are
    /// fixed when the frame begins. A scene load takes effect only at the end of a frame, after
    /// ClearScene.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// The scenes the build knows, by name; each builds its objects into the emptied scene.
        /// </summary>
        public static readonly Dictionary<string, Action> scenesInBuild = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static int frameCount;
        private static GameObject mouseOver;

        /// <summary>
        /// One frame: mouse events, Start and Update of the scripts on active objects, their
        /// coroutines, the clips, and last a scene load asked for during the frame.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            frameCount++;
            Time.time += deltaTime;
            Input.NextFrame();
            SendMouseEvents();
            List<MonoBehaviour> scripts = Live<MonoBehaviour>().Where(s => s.enabled).ToList();
            // Start is sent in the first frame a script is enabled on an active object, followed
            // by Update in the same frame; unlike Unity, no Awake or OnEnable is ever sent here.
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (MonoBehaviour script in scripts)
            {
                script.Call("Update");
            }
            foreach (MonoBehaviour script in Live<MonoBehaviour>())
            {
                script.ResumeCoroutines();
            }
            foreach (Animation animation in Live<Animation>())
            {
                animation.Advance(deltaTime);
            }
            if (pendingScene != null)
            {
                LoadPendingScene();
            }
        }

        public static void ClearScene()
        {
            objects.Clear();
            mouseOver = null;
        }

        internal static List<T> Live<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();
        }

        private static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            Action build;
            if (!scenesInBuild.TryGetValue(name, out build))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            ClearScene();
            activeScene = name;
            build();
        }

        /// <summary>
        /// Only OnMouseEnter, OnMouseExit and OnMouseDown are sent here; Unity also sends
        /// OnMouseOver, OnMouseDrag and OnMouseUp.
        /// </summary>
        private static void SendMouseEvents()
        {
            Camera camera = Camera.main;
            RaycastHit hit;
            GameObject over = camera != null && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit) ? hit.collider.gameObject : null;
            if (over != mouseOver)
            {
                Send(mouseOver, "OnMouseExit");
                Send(over, "OnMouseEnter");
                mouseOver = over;
            }
            if (Input.GetMouseButtonDown(0))
            {
                Send(over, "OnMouseDown");
            }
        }

        private static void Send(GameObject target, string message)
        {
            if (target == null)
            {
                return;
            }
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
            {
                script.Call(message);
            }
        }
    }

    public class GameObject
    {
        public string name;
        public readonly Transform transform;
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This only sets the flag; Unity's SetActive also runs OnEnable or OnDisable on the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// The first component assignable to T; the Transform counts.
        /// </summary>
        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Only active objects of the loaded scene are found.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// This is a plain field: moving or reparenting an object leaves its children's positions
        /// unchanged, unlike Unity, where a child follows its parent.
        /// </summary>
        public Vector3 position;
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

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

        public int childCount => children.Count;
        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private readonly List<Routine> routines = new List<Routine>();
        internal bool started;

        private class Routine
        {
            public string methodName;
            public IEnumerator body;
            public int resumeFrame;
            public float resumeTime;
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Begin(routine, null);
        }

        /// <summary>
        /// Starts the IEnumerator method of that name; StopCoroutine stops it by the same name.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            Begin((IEnumerator)GetType().GetMethod(methodName, AnyInstance).Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            routines.RemoveAll(r => r.methodName == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// Calls the script's own (often private) method of that name, as the engine does for
        /// Start, Update and the mouse messages; an IEnumerator result runs as a coroutine.
        /// </summary>
        internal void Call(string methodName)
        {
            MethodInfo method;
            if (!messages.TryGetValue((GetType(), methodName), out method))
            {
                method = GetType().GetMethod(methodName, AnyInstance, null, Type.EmptyTypes, null);
                messages[(GetType(), methodName)] = method;
            }
            try
            {
                IEnumerator routine = method?.Invoke(this, null) as IEnumerator;
                if (routine != null)
                {
                    StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        internal void ResumeCoroutines()
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && Engine.frameCount >= routine.resumeFrame && Time.time >= routine.resumeTime && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
        }

        private void Begin(IEnumerator body, string methodName)
        {
            Routine routine = new Routine { body = body, methodName = methodName };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        /// <summary>
        /// Runs the routine to its next yield; null and WaitForFixedUpdate wait for the next frame.
        /// </summary>
        private static bool Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return false;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resumeFrame = Engine.frameCount + 1;
            routine.resumeTime = Time.time + (wait == null ? 0 : wait.seconds);
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Step treats this like null, so it waits one frame; Unity resumes it after the next physics
    /// step.
    /// </summary>
    public class WaitForFixedUpdate
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

// Stand-in for the Unity engine's core (UnityEngine), which can't be had here: objects, components,
// transforms, the MonoBehaviour life cycle and coroutines. Written from the game's calls, not Unity's
// code; the host runs one frame per Engine.Frame() call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own loop, which Unity keeps inside the player: the world of live objects,
    /// frames, pressed keys, the log and the quit request.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> World = new List<GameObject>();
        static List<Routine> Routines = new List<Routine>();
        internal static readonly HashSet<KeyCode> PressedKeys = new HashSet<KeyCode>();
        internal static double Now;

        /// <summary>Lines written by Debug.Log, print and the service stand-ins; the host empties it.</summary>
        public static readonly List<string> Log = new List<string>();
        public static bool QuitRequested;

        /// <summary>Forgets every object, routine, key and line, for a fresh scene.</summary>
        public static void Clear()
        {
            World.Clear();
            Routines.Clear();
            PressedKeys.Clear();
            Log.Clear();
            Now = 0;
            QuitRequested = false;
        }

        /// <summary>Holds the key down for the next frame only.</summary>
        public static void Press(KeyCode key)
        {
            PressedKeys.Add(key);
        }

        /// <summary>
        /// One frame of Time.deltaTime: Start for behaviours not started yet, Update for the active
        /// ones, audio time, then the routines whose wait is over.
        /// </summary>
        public static void Frame()
        {
            Now += Time.deltaTime;
            List<MonoBehaviour> Behaviours = World.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.Components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour B in Behaviours.Where(b => !b.Started))
            {
                B.Started = true;
                B.Send("Start");
            }
            foreach (MonoBehaviour B in Behaviours.Where(b => b.gameObject.activeInHierarchy))
            {
                B.Send("Update");
            }
            foreach (AudioSource Source in World.SelectMany(go => go.Components.OfType<AudioSource>()).ToList())
            {
                Source.Advance(Time.deltaTime);
            }
            List<Routine> Due = Routines;
            Routines = new List<Routine>();
            foreach (Routine R in Due)
            {
                if (!R.Owner.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (Now + 1e-6 < R.WakeTime)
                {
                    Routines.Add(R);
                }
                else
                {
                    Step(R);
                }
            }
            PressedKeys.Clear();
        }

        internal static void Step(Routine R)
        {
            try
            {
                if (!R.Body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return;
            }
            WaitForSeconds Wait = R.Body.Current as WaitForSeconds;
            // null and WaitForEndOfFrame resume in the next frame.
            R.WakeTime = Now + (Wait != null ? Wait.Seconds : 0.001);
            Routines.Add(R);
        }
    }

    class Routine
    {
        public MonoBehaviour Owner;
        public IEnumerator Body;
        public double WakeTime;
    }

    public class WaitForSeconds
    {
        internal float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Clones a GameObject with its children and components at the position, with no parent,
        /// and wakes its behaviours when it is active.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject Copy = ((GameObject)original).Clone(null);
            Copy.name = original.name + "(Clone)";
            Copy.transform.position = position;
            if (Copy.activeSelf)
            {
                Copy.Wake();
            }
            return Copy;
        }

        public static void Destroy(Object obj)
        {
            GameObject Go = (GameObject)obj;
            Go.Remove();
            Go.transform.SetParent(null);
        }

        /// <summary>The stand-in loads no other scene, so there is nothing to keep.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        bool Active = true;
        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>Listing RectTransform gives the object a RectTransform, as UI objects have.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.World.Add(this);
            foreach (Type T in components.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(T);
            }
        }

        public bool activeSelf { get { return Active; } }

        public bool activeInHierarchy
        {
            get { return Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool Was = activeInHierarchy;
            Active = value;
            if (!Was && activeInHierarchy)
            {
                Wake();
            }
        }

        /// <summary>Awake once and OnEnable on each activation, here and in active children.</summary>
        internal void Wake()
        {
            foreach (MonoBehaviour B in Components.OfType<MonoBehaviour>().ToList())
            {
                B.Enable();
            }
            foreach (Transform Child in transform.Children.ToList())
            {
                if (Child.gameObject.Active)
                {
                    Child.gameObject.Wake();
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component C = Attach((Component)Activator.CreateInstance(type));
            if (C is MonoBehaviour && activeInHierarchy)
            {
                ((MonoBehaviour)C).Enable();
            }
            return C;
        }

        Component Attach(Component c)
        {
            c.gameObject = this;
            Components.Add(c);
            if (c is Transform)
            {
                transform = (Transform)c;
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject Copy = new GameObject(name) { tag = tag, layer = layer, Active = Active };
            Copy.Components.Clear();
            foreach (Component C in Components)
            {
                Copy.Attach(C.Clone());
            }
            Copy.transform.Parent = parent;
            if (parent != null)
            {
                parent.Children.Add(Copy.transform);
            }
            foreach (Transform Child in transform.Children)
            {
                Child.gameObject.Clone(Copy.transform);
            }
            return Copy;
        }

        internal void Remove()
        {
            Active = false;
            Engine.World.Remove(this);
            foreach (Transform Child in transform.Children)
            {
                Child.gameObject.Remove();
            }
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.World.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>A copy for a cloned object; components that hold collections give their own.</summary>
        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    /// <summary>Enumerates its direct children, as Unity's does.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform Parent;
        internal List<Transform> Children = new List<Transform>();
        internal Vector3 LocalPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return Parent; } }

        public Vector3 lossyScale
        {
            get { return Parent == null ? localScale : Vector3.Scale(Parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return Parent == null ? LocalPosition : Parent.position + Vector3.Scale(Parent.lossyScale, LocalPosition); }
            set
            {
                Vector3 Scale = Parent == null ? Vector3.one : Parent.lossyScale;
                Vector3 Offset = Parent == null ? value : value - Parent.position;
                LocalPosition = new Vector3(Offset.x / Scale.x, Offset.y / Scale.y, Offset.z / Scale.z);
            }
        }

        /// <summary>Keeps the world position; an object that joins an active parent wakes.</summary>
        public void SetParent(Transform p)
        {
            Vector3 World = position;
            bool WasActive = gameObject.activeInHierarchy;
            if (Parent != null)
            {
                Parent.Children.Remove(this);
            }
            Parent = p;
            if (p != null)
            {
                p.Children.Add(this);
            }
            position = World;
            if (!WasActive && gameObject.activeInHierarchy)
            {
                gameObject.Wake();
            }
        }

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }

        /// <summary>The direct child of that name, active or not.</summary>
        public Transform Find(string n)
        {
            return Children.Find(c => c.gameObject.name == n);
        }

        public Transform FindChild(string n)
        {
            return Find(n);
        }

        public IEnumerator GetEnumerator()
        {
            return Children.ToList().GetEnumerator();
        }

        internal override Component Clone()
        {
            Transform Copy = (Transform)base.Clone();
            Copy.Parent = null;
            Copy.Children = new List<Transform>();
            return Copy;
        }
    }

    public class RectTransform : Transform
    {
    }

    /// <summary>
    /// Script base: Awake, OnEnable, Start and Update are found by name, as Unity does; an exception
    /// in one is logged and the frame goes on.
    /// </summary>
    public class MonoBehaviour : Component
    {
        bool Awoken;
        internal bool Started;

        internal void Enable()
        {
            if (!Awoken)
            {
                Awoken = true;
                Send("Awake");
            }
            Send("OnEnable");
        }

        internal void Send(string message)
        {
            MethodInfo Method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (Method == null)
            {
                return;
            }
            try
            {
                Method.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>Runs the routine up to its first yield; the engine resumes it in later frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Routine { Owner = this, Body = routine });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override Component Clone()
        {
            MonoBehaviour Copy = (MonoBehaviour)base.Clone();
            Copy.Awoken = false;
            Copy.Started = false;
            return Copy;
        }
    }
}

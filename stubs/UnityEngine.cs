// Stand-in for the Unity engine (UnityEngine), which can't be had here. It is not the engine: it holds
// only the members these scripts call, and Engine does the host's part (lifecycle calls, frame steps,
// queued GUI clicks) as Unity would. Resources, WWW and the plain types are in UnityEngine.Assets.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> ourLiving = new List<Object>();
        private string myName;
        internal bool myDestroyed;

        public Object()
        {
            ourLiving.Add(this);
        }

        public virtual string name { get { return myName; } set { myName = value; } }

        public static void Destroy(Object anObject)
        {
            if (IsNull(anObject))
                return;
            if (anObject is Component lComponent)
                lComponent.gameObject.RemoveComponent(lComponent);
            else if (anObject is GameObject lGameObject)
                foreach (Component lPart in lGameObject.myComponents.ToList())
                    Destroy(lPart);
            anObject.myDestroyed = true;
            ourLiving.Remove(anObject);
        }

        public static void DestroyImmediate(Object anObject)
        {
            Destroy(anObject);
        }

        /// <summary>The first living object of the type, on an active object, as Unity finds it.</summary>
        public static Object FindObjectOfType(Type aType)
        {
            return ourLiving.FirstOrDefault(o => aType.IsInstanceOfType(o) && (!(o is Component c) || c.gameObject.activeSelf && (!(o is Behaviour b) || b.enabled)));
        }

        private static bool IsNull(Object anObject)
        {
            return ReferenceEquals(anObject, null) || anObject.myDestroyed;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) && IsNull(b) || ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object anObject)
        {
            return !IsNull(anObject);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool myAwoken;
        internal bool myStarted;

        /// <summary>Runs the coroutine to its end at once, nested IEnumerators included.</summary>
        public void StartCoroutine(IEnumerator aRoutine)
        {
            Stack<IEnumerator> lStack = new Stack<IEnumerator>();
            lStack.Push(aRoutine);
            while (lStack.Count > 0)
            {
                if (!lStack.Peek().MoveNext())
                    lStack.Pop();
                else if (lStack.Peek().Current is IEnumerator lNested)
                    lStack.Push(lNested);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;

        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class GameObject : Object
    {
        internal readonly List<Component> myComponents = new List<Component>();
        private bool myActive = true;
        public readonly Transform transform;

        public GameObject(string aName)
        {
            name = aName;
            transform = new Transform { gameObject = this };
            myComponents.Add(transform);
        }

        public bool activeSelf { get { return myActive; } }

        /// <summary>Calls Awake, then OnEnable when the object is active, as Unity does.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T lComponent = new T { gameObject = this };
            myComponents.Add(lComponent);
            if (myActive && lComponent is MonoBehaviour lBehaviour)
                Wake(lBehaviour);
            return lComponent;
        }

        public T GetComponent<T>() where T : class
        {
            return myComponents.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool aValue)
        {
            if (aValue == myActive)
                return;
            myActive = aValue;
            foreach (MonoBehaviour lBehaviour in myComponents.OfType<MonoBehaviour>().ToList())
            {
                if (lBehaviour.myDestroyed)
                    continue;
                if (aValue)
                    Wake(lBehaviour);
                else if (lBehaviour.enabled)
                    Engine.Call(lBehaviour, "OnDisable");
            }
        }

        /// <summary>Calls the named method, whatever its access, on every script of this object.</summary>
        public void SendMessage(string aMethod, params object[] someArguments)
        {
            foreach (MonoBehaviour lBehaviour in myComponents.OfType<MonoBehaviour>().ToList())
                Engine.Call(lBehaviour, aMethod, someArguments);
        }

        public static GameObject Find(string aName)
        {
            return ourLiving.OfType<GameObject>().FirstOrDefault(g => g.myActive && g.name == aName);
        }

        internal void RemoveComponent(Component aComponent)
        {
            if (aComponent is MonoBehaviour lBehaviour && lBehaviour.myAwoken)
            {
                if (myActive && lBehaviour.enabled)
                    Engine.Call(lBehaviour, "OnDisable");
                Engine.Call(lBehaviour, "OnDestroy");
            }
            myComponents.Remove(aComponent);
        }

        private static void Wake(MonoBehaviour aBehaviour)
        {
            if (!aBehaviour.myAwoken)
            {
                aBehaviour.myAwoken = true;
                Engine.Call(aBehaviour, "Awake");
            }
            if (!aBehaviour.myDestroyed && aBehaviour.enabled)
                Engine.Call(aBehaviour, "OnEnable");
        }
    }

    /// <summary>
    /// The host's part: what Unity's player loop does for a scene. Not a Unity type.
    /// </summary>
    public static class Engine
    {
        private static readonly Dictionary<string, MethodInfo> ourMethods = new Dictionary<string, MethodInfo>();
        internal static readonly List<string> ourClicks = new List<string>();
        /// <summary>What GUILayout drew in the last frame, as "Button: text" and "Label: text".</summary>
        public static readonly List<string> ourDrawn = new List<string>();

        /// <summary>One frame: Start once, then Update, then OnGUI, on the enabled scripts of active objects.</summary>
        public static void Step(float aDeltaTime = 0.02f)
        {
            Time.deltaTime = aDeltaTime;
            foreach (MonoBehaviour lBehaviour in Running())
            {
                if (!lBehaviour.myStarted)
                {
                    lBehaviour.myStarted = true;
                    Call(lBehaviour, "Start");
                }
            }
            foreach (MonoBehaviour lBehaviour in Running())
                Call(lBehaviour, "Update");
            ourDrawn.Clear();
            foreach (MonoBehaviour lBehaviour in Running())
                Call(lBehaviour, "OnGUI");
            ourClicks.Clear();
        }

        /// <summary>An object of the scene: its inspector fields are set before it wakes, as a loaded scene's are.</summary>
        public static T Spawn<T>(string aName, Action<T> someFields = null) where T : Component, new()
        {
            GameObject lObject = new GameObject(aName);
            lObject.SetActive(false);
            T lComponent = lObject.AddComponent<T>();
            someFields?.Invoke(lComponent);
            lObject.SetActive(true);
            return lComponent;
        }

        /// <summary>Queues a click on the GUILayout button of that text, for the next frame.</summary>
        public static void Click(string aButtonText)
        {
            ourClicks.Add(aButtonText);
        }

        /// <summary>Unloads the scene: every object is destroyed.</summary>
        public static void Clear()
        {
            foreach (GameObject lObject in Object.ourLiving.OfType<GameObject>().ToList())
                Object.Destroy(lObject);
            Object.ourLiving.Clear();
            Resources.ourCache.Clear();
        }

        private static List<MonoBehaviour> Running()
        {
            return Object.ourLiving.OfType<MonoBehaviour>().Where(b => b.myAwoken && b.enabled && b.gameObject.activeSelf).ToList();
        }

        /// <summary>Calls a method by name whatever its access, as Unity calls its messages.</summary>
        internal static void Call(object aTarget, string aMethod, params object[] someArguments)
        {
            if (aTarget is Object lObject && lObject.myDestroyed)
                return;
            string lKey = aTarget.GetType().FullName + "." + aMethod + "/" + someArguments.Length;
            if (!ourMethods.TryGetValue(lKey, out MethodInfo lMethod))
            {
                for (Type lType = aTarget.GetType(); lType != null && lMethod == null; lType = lType.BaseType)
                    lMethod = lType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == aMethod && m.GetParameters().Length == someArguments.Length);
                ourMethods[lKey] = lMethod;
            }
            try
            {
                lMethod?.Invoke(aTarget, someArguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}

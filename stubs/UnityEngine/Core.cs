// Stand-in for the Unity engine (not Unity's code), written from what the game's scripts call:
// objects, components and the behaviour lifecycle, coroutines, and Engine, the player loop that
// the console host drives. It renders nothing and simulates no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool bDestroyed;

        /// <summary>
        /// Destroy takes effect at once here, so the object compares equal to null right after the
        /// call, whereas Unity destroys it only after the current frame's update loop. Child
        /// objects of a destroyed GameObject are not marked here, while Unity destroys them too;
        /// here they merely stop being active in hierarchy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.bDestroyed = true;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Component comp in go.lstComponent)
                    comp.bDestroyed = true;
                Engine.StopInactiveCoroutines();
            }
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool bNullA = ReferenceEquals(a, null) || a.bDestroyed;
            bool bNullB = ReferenceEquals(b, null) || b.bDestroyed;
            if (bNullA || bNullB)
                return bNullA && bNullB;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Equals is plain reference equality here, so a destroyed object's Equals(null) is false.
        /// Unity's Equals, like its == operator, treats a destroyed object as equal to null.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        public readonly Transform transform;
        internal readonly List<Component> lstComponent = new List<Component>();
        bool bActiveSelf = true;

        public GameObject(string strName)
        {
            name = strName;
            transform = (Transform)AddComponent(typeof(Transform));
        }

        public bool activeSelf { get { return bActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return bActiveSelf && !bDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool bValue)
        {
            if (bActiveSelf == bValue)
                return;

            // Deactivating calls no OnDisable here, unlike Unity, and only stops the coroutines of
            // objects now inactive.
            bActiveSelf = bValue;
            if (bValue)
                Engine.Activate(this);
            else
                Engine.StopInactiveCoroutines();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent Require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(Require.RequiredType) == null)
                    AddComponent(Require.RequiredType);
            }

            Component comp = (Component)Activator.CreateInstance(type);
            comp.gameObject = this;
            lstComponent.Add(comp);

            MonoBehaviour mb = comp as MonoBehaviour;
            if (mb != null)
            {
                Engine.lstBehaviour.Add(mb);
                if (activeInHierarchy)
                    Engine.Enable(mb);
            }
            return comp;
        }

        Component GetComponent(Type type)
        {
            return lstComponent.Find(comp => type.IsInstanceOfType(comp));
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            List<T> lstFound = new List<T>();
            foreach (Component comp in lstComponent)
            {
                if (comp is T)
                    lstFound.Add((T)(object)comp);
            }
            return lstFound.ToArray();
        }

        // Itself first, then its children depth first in child order; inactive objects are skipped.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> lstFound = new List<T>();
            CollectInChildren(lstFound);
            return lstFound.ToArray();
        }

        void CollectInChildren<T>(List<T> lstFound)
        {
            if (!bActiveSelf || bDestroyed)
                return;
            lstFound.AddRange(GetComponents<T>());
            foreach (Transform trChild in transform.lstChild)
                trChild.gameObject.CollectInChildren(lstFound);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// enabled is a plain field here. Setting it calls neither OnEnable nor OnDisable, as
        /// Unity's property does; it only decides whether Start and Update run.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool bAwoken;
        internal bool bStarted;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo Method = Engine.FindMethod(GetType(), methodName);
            if (Method == null)
                throw new MissingMethodException(GetType().Name, methodName);
            return Engine.StartCoroutine(this, (IEnumerator)Method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Engine.lstCoroutine)
            {
                if (co.Owner == this && co.strName == methodName)
                    co.bDone = true;
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour Owner;
        internal string strName;
        internal IEnumerator Routine;
        internal int nWakeFrame;
        internal double dWakeTime;
        internal bool bDone;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float fSeconds;

        public WaitForSeconds(float seconds)
        {
            fSeconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type RequiredType;

        public RequireComponent(Type requiredComponent)
        {
            RequiredType = requiredComponent;
        }
    }

    /// <summary>
    /// The player loop: not part of Unity's API, it is what the console host calls to play the
    /// part of the engine. Frames are 1/60 s of game time, run as fast as they compute.
    /// </summary>
    public static class Engine
    {
        public const int nFramesPerSecond = 60;

        internal static readonly List<MonoBehaviour> lstBehaviour = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> lstCoroutine = new List<Coroutine>();
        internal static readonly List<Camera> lstCamera = new List<Camera>();
        internal static int nFrame;

        static readonly Dictionary<(Type, string), MethodInfo> dicMethod = new Dictionary<(Type, string), MethodInfo>();

        // The first frame runs at time 0; what runs while the scene loads counts as time 0 too.
        internal static double dTime { get { return (double)Math.Max(nFrame, 0) / nFramesPerSecond; } }

        /// <summary>
        /// Starts a new run: no objects, time 0, the default quality level, and PlayerPrefs read
        /// again from their file.
        /// </summary>
        public static void Reset()
        {
            lstBehaviour.Clear();
            lstCoroutine.Clear();
            lstCamera.Clear();
            nFrame = -1;
            QualitySettings.nQualityLevel = QualitySettings.nDefaultLevel;
            PlayerPrefs.Load();
        }

        /// <summary>
        /// One frame: Start for behaviours that have not started, Update, then the coroutines
        /// whose wait is over.
        /// </summary>
        public static void RunFrame()
        {
            nFrame++;

            // Indexed, so that a Start that activates another behaviour starts it in this frame too.
            for (int nIdx = 0; nIdx < lstBehaviour.Count; nIdx++)
            {
                MonoBehaviour mb = lstBehaviour[nIdx];
                if (!mb.bStarted && mb.bAwoken && IsRunning(mb))
                {
                    mb.bStarted = true;
                    Call(mb, "Start");
                }
            }

            foreach (MonoBehaviour mb in lstBehaviour.ToArray())
            {
                if (mb.bStarted && IsRunning(mb))
                    Call(mb, "Update");
            }

            foreach (Coroutine co in lstCoroutine.ToArray())
            {
                if (!co.bDone && nFrame >= co.nWakeFrame && dTime >= co.dWakeTime - 1e-5)
                    Step(co);
            }
            lstCoroutine.RemoveAll(co => co.bDone);
        }

        public static void Advance(float fSeconds)
        {
            int nFrameNum = (int)Math.Round(fSeconds * nFramesPerSecond);
            for (int nIdx = 0; nIdx < nFrameNum; nIdx++)
                RunFrame();
        }

        static bool IsRunning(MonoBehaviour mb)
        {
            return mb.enabled && mb.gameObject.activeInHierarchy;
        }

        // Awake at the first activation, OnEnable at each, for the object and the active objects below it.
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;

            foreach (Component comp in go.lstComponent.ToArray())
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && go.activeInHierarchy)
                    Enable(mb);
            }
            foreach (Transform trChild in go.transform.lstChild.ToArray())
                Activate(trChild.gameObject);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (!mb.bAwoken)
            {
                mb.bAwoken = true;
                Call(mb, "Awake");
            }
            if (IsRunning(mb))
                Call(mb, "OnEnable");
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine co in lstCoroutine)
            {
                if (!co.Owner.gameObject.activeInHierarchy)
                    co.bDone = true;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string strName)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + mb.gameObject.name + "' is inactive!");
                return null;
            }

            Coroutine co = new Coroutine { Owner = mb, strName = strName, Routine = routine };
            lstCoroutine.Add(co);
            Step(co);
            return co;
        }

        // Runs the body to its next yield; yield null waits one frame, WaitForSeconds that much game time.
        static void Step(Coroutine co)
        {
            bool bMore = co.Routine.MoveNext();
            if (co.bDone)
                return;
            if (!bMore)
            {
                co.bDone = true;
                return;
            }

            co.nWakeFrame = nFrame + 1;
            // Any yielded value other than WaitForSeconds, including another Coroutine or a nested
            // IEnumerator, waits just one frame here. Unity waits for a yielded coroutine to
            // finish.
            WaitForSeconds Wait = co.Routine.Current as WaitForSeconds;
            co.dWakeTime = Wait == null ? 0.0 : dTime + Wait.fSeconds;
        }

        internal static MethodInfo FindMethod(Type type, string strName)
        {
            MethodInfo Method;
            if (dicMethod.TryGetValue((type, strName), out Method))
                return Method;

            for (Type typeCur = type; typeCur != null && Method == null; typeCur = typeCur.BaseType)
            {
                Method = typeCur.GetMethod(strName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
            }
            dicMethod[(type, strName)] = Method;
            return Method;
        }

        static void Call(MonoBehaviour mb, string strName)
        {
            MethodInfo Method = FindMethod(mb.GetType(), strName);
            if (Method != null)
                Method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}

// A stand-in for the Unity engine, not Unity: the object tree, components, their lifecycle
// (Awake, Start, Update, coroutines, Destroy) and the host's frame loop, as Solrotro uses them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// No == overload is defined, so a destroyed object stays non-null in comparisons here, unlike
    /// Unity, where a destroyed Object compares equal to null.
    /// </summary>
    public class Object
    {
        internal bool isDestroyed;

        public virtual string name { get; set; }

        // Copies the object, its children and components with their serialized fields
        public static GameObject Instantiate(GameObject theOriginal, Transform theParent)
        {
            Dictionary<Object, Object> theCopies = new Dictionary<Object, Object>();
            GameObject theCopy = CopyTree(theOriginal, theParent, theCopies);
            theCopy.name = theOriginal.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> thePair in theCopies)
            {
                if (thePair.Key is Component theSource && !(theSource is Transform))
                {
                    CopyFields(theSource, (Component)thePair.Value, theCopies);
                }
            }
            if (theCopy.activeInHierarchy)
            {
                EngineHost.AwakeTree(theCopy);
            }
            return theCopy;
        }

        // Takes effect at the end of the frame
        public static void Destroy(Object theObject)
        {
            EngineHost.itsDestroyed.Add(theObject);
        }

        private static GameObject CopyTree(GameObject theSource, Transform theParent, Dictionary<Object, Object> theCopies)
        {
            GameObject theCopy = new GameObject(theSource.name);
            theCopy.isActiveSelf = theSource.isActiveSelf;
            theCopy.transform.SetParent(theParent, false);
            theCopy.transform.localPosition = theSource.transform.localPosition;
            theCopy.transform.localEulerAngles = theSource.transform.localEulerAngles;
            theCopies[theSource] = theCopy;
            theCopies[theSource.transform] = theCopy.transform;
            foreach (Component theComponent in theSource.itsComponents.Where(c => !(c is Transform)))
            {
                theCopies[theComponent] = theCopy.Attach((Component)Activator.CreateInstance(theComponent.GetType()));
            }
            for (int i = 0; i < theSource.transform.childCount; i++)
            {
                CopyTree(theSource.transform.GetChild(i).gameObject, theCopy.transform, theCopies);
            }
            return theCopy;
        }

        // Public and [SerializeField] fields of scripts, all fields of the engine's own components
        private static void CopyFields(Component theSource, Component theCopy, Dictionary<Object, Object> theCopies)
        {
            for (Type theType = theSource.GetType(); theType != typeof(MonoBehaviour) && theType != typeof(Behaviour) && theType != typeof(Component); theType = theType.BaseType)
            {
                foreach (FieldInfo theField in theType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (theType.Assembly == typeof(Object).Assembly || theField.IsPublic || theField.IsDefined(typeof(SerializeField)))
                    {
                        object theValue = theField.GetValue(theSource);
                        if (theValue is Object theObject && theCopies.TryGetValue(theObject, out Object theMapped))
                        {
                            theValue = theMapped;
                        }
                        theField.SetValue(theCopy, theValue);
                    }
                }
            }
            if (theSource is Behaviour theBehaviour)
            {
                ((Behaviour)theCopy).enabled = theBehaviour.enabled;
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> itsComponents = new List<Component>();
        internal bool isActiveSelf = true;

        public GameObject(string theName)
        {
            name = theName;
            transform = (Transform)Attach(new Transform());
        }

        public Transform transform { get; }

        public bool activeSelf => isActiveSelf;

        public bool activeInHierarchy => isActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool theValue)
        {
            bool wasActive = activeInHierarchy;
            isActiveSelf = theValue;
            if (!wasActive && activeInHierarchy)
            {
                EngineHost.AwakeTree(this);
            }
        }

        public T GetComponent<T>()
        {
            return itsComponents.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T theComponent = (T)Attach(new T());
            if (activeInHierarchy)
            {
                EngineHost.AwakeTree(this);
            }
            return theComponent;
        }

        internal Component Attach(Component theComponent)
        {
            theComponent.gameObject = this;
            itsComponents.Add(theComponent);
            EngineHost.itsComponents.Add(theComponent);
            return theComponent;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool isAwoken;
        internal bool isStarted;

        // Runs the routine to its first yield at once
        public void StartCoroutine(IEnumerator theRoutine)
        {
            EngineHost.StartRoutine(this, theRoutine);
        }

        public static void print(object theMessage)
        {
            Console.WriteLine(theMessage);
        }
    }

    public class Transform : Component
    {
        private Transform itsParent;
        private readonly List<Transform> itsChildren = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 localEulerAngles { get; set; }

        public Transform parent => itsParent;

        public int childCount => itsChildren.Count;

        // Rotation and scale are not modelled
        public Vector3 position
        {
            get => (itsParent == null) ? localPosition : itsParent.position + localPosition;
            set => localPosition = (itsParent == null) ? value : value - itsParent.position;
        }

        public Transform GetChild(int theIndex)
        {
            return itsChildren[theIndex];
        }

        // A child by name (or a path of names), inactive ones too
        public Transform Find(string theName)
        {
            Transform theFound = this;
            foreach (string thePart in theName.Split('/'))
            {
                theFound = theFound?.itsChildren.FirstOrDefault(c => c.name == thePart);
            }
            return theFound;
        }

        public void SetParent(Transform theParent, bool theWorldPositionStays)
        {
            Vector3 thePosition = position;
            itsParent?.itsChildren.Remove(this);
            itsParent = theParent;
            itsParent?.itsChildren.Add(this);
            if (theWorldPositionStays)
            {
                position = thePosition;
            }
        }
    }

    // The host's side of the loop: what Unity's player does between the scripts' calls
    public static class EngineHost
    {
        private class Routine
        {
            public MonoBehaviour itsOwner;
            public IEnumerator itsBody;
            public int itsWakeFrame;
            public float itsWakeTime;
        }

        internal static List<Component> itsComponents = new List<Component>();
        internal static List<Object> itsDestroyed = new List<Object>();
        private static List<Routine> itsRoutines = new List<Routine>();

        public static bool HasPendingCoroutines => itsRoutines.Count > 0;

        // A new scene: every object, routine and frame count of the last one dropped
        public static void Reset()
        {
            itsComponents = new List<Component>();
            itsDestroyed = new List<Object>();
            itsRoutines = new List<Routine>();
            Time.frameCount = 0;
            Application.ResetQuitting();
        }

        // One frame: Start, Update, coroutines, destroys, then 1/60 s of game time
        public static void RunFrame()
        {
            // Only Awake, Start and Update are called by name in this stub. Unity also sends
            // OnEnable, OnDisable, LateUpdate, FixedUpdate and OnDestroy, which scripts here never
            // receive.
            foreach (MonoBehaviour theBehaviour in Live().Where(b => !b.isStarted))
            {
                theBehaviour.isStarted = true;
                Call(theBehaviour, "Start");
            }
            foreach (MonoBehaviour theBehaviour in Live().Where(b => b.isStarted))
            {
                if (theBehaviour.enabled && theBehaviour.gameObject.activeInHierarchy)
                {
                    Call(theBehaviour, "Update");
                }
            }
            foreach (Routine theRoutine in itsRoutines.ToList())
            {
                if (theRoutine.itsOwner.isDestroyed || !theRoutine.itsOwner.gameObject.activeInHierarchy)
                {
                    itsRoutines.Remove(theRoutine);
                }
                else if (itsRoutines.Contains(theRoutine) && theRoutine.itsWakeFrame <= Time.frameCount && theRoutine.itsWakeTime <= Time.time + 0.0001f)
                {
                    Resume(theRoutine);
                }
            }
            foreach (Object theObject in itsDestroyed.ToList())
            {
                DestroyNow(theObject);
            }
            itsDestroyed.Clear();
            Input.EndFrame();
            Time.frameCount++;
        }

        internal static void StartRoutine(MonoBehaviour theOwner, IEnumerator theBody)
        {
            Routine theRoutine = new Routine { itsOwner = theOwner, itsBody = theBody };
            itsRoutines.Add(theRoutine);
            Resume(theRoutine);
        }

        // Awake, in the order the components were added, for those now active in the hierarchy
        internal static void AwakeTree(GameObject theRoot)
        {
            List<MonoBehaviour> theWaiting = itsComponents.OfType<MonoBehaviour>()
                .Where(b => !b.isAwoken && b.gameObject.activeInHierarchy && IsUnder(b.transform, theRoot.transform)).ToList();
            foreach (MonoBehaviour theBehaviour in theWaiting)
            {
                if (!theBehaviour.isAwoken && !theBehaviour.isDestroyed)
                {
                    theBehaviour.isAwoken = true;
                    Call(theBehaviour, "Awake");
                }
            }
        }

        internal static IEnumerable<T> Live<T>() where T : Behaviour
        {
            return itsComponents.OfType<T>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
        }

        private static IEnumerable<MonoBehaviour> Live()
        {
            return Live<MonoBehaviour>().Where(b => b.isAwoken);
        }

        private static bool IsUnder(Transform theTransform, Transform theRoot)
        {
            return theTransform == theRoot || (theTransform.parent != null && IsUnder(theTransform.parent, theRoot));
        }

        private static void Resume(Routine theRoutine)
        {
            if (theRoutine.itsBody.MoveNext())
            {
                theRoutine.itsWakeFrame = Time.frameCount + 1;
                // In this stub, every yielded value other than WaitForSeconds resumes on the next
                // frame, including null, a nested IEnumerator or another yield instruction. Unity
                // instead waits for a nested coroutine to finish and honours its other yield
                // instructions.
                theRoutine.itsWakeTime = (theRoutine.itsBody.Current is WaitForSeconds theWait) ? Time.time + theWait.itsSeconds : 0f;
            }
            else
            {
                itsRoutines.Remove(theRoutine);
            }
        }

        private static void Call(MonoBehaviour theBehaviour, string theMethod)
        {
            MethodInfo theInfo = theBehaviour.GetType().GetMethod(theMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            // In this stub, an exception in a script method leaves RunFrame unwrapped and stops
            // the rest of the frame. Unity logs the exception and goes on calling the other
            // scripts.
            theInfo?.Invoke(theBehaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        private static void DestroyNow(Object theObject)
        {
            theObject.isDestroyed = true;
            if (theObject is Component theComponent)
            {
                theComponent.gameObject.itsComponents.Remove(theComponent);
                itsComponents.Remove(theComponent);
            }
            else if (theObject is GameObject theGameObject)
            {
                for (int i = theGameObject.transform.childCount - 1; 0 <= i; i--)
                {
                    DestroyNow(theGameObject.transform.GetChild(i).gameObject);
                }
                theGameObject.itsComponents.ToList().ForEach(DestroyNow);
                theGameObject.transform.SetParent(null, false);
            }
        }
    }
}

// Stand-in for the Unity player loop (Unity engine): runs frames, lifecycle and mouse messages, coroutines, Invokes and deferred Destroys.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        private sealed class InvokeEntry
        {
            public MonoBehaviour Target;
            public string Method;
            public float Time;
            public float Repeat;
        }

        private static readonly List<GameObject> sObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> sInvokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Queue<Action> sMainThreadQueue = new Queue<Action>();
        private static int sPending;
        private static int sBuildingAssets;
        private static float sFixedAccumulator;
        private static string sDataPath;
        private static GameObject sMouseDown;

        public static Action<string> SceneBuilder;
        public static Action<string, GameObject> PrefabBuilder;
        public static bool QuitRequested;

        public static int Pending { get { return Volatile.Read(ref sPending); } }

        public static void BeginWork()
        {
            Interlocked.Increment(ref sPending);
        }

        public static void EndWork()
        {
            Interlocked.Decrement(ref sPending);
        }

        // Runs an action on the loop's thread at the start of the next frame (for work finished on other threads).
        public static void RunOnMainThread(Action aAction)
        {
            lock (sMainThreadQueue)
            {
                sMainThreadQueue.Enqueue(aAction);
            }
        }

        public static string DataPath
        {
            get
            {
                if (sDataPath == null)
                {
                    string lEnv = Environment.GetEnvironmentVariable("STANDIN_DATA_PATH");
                    sDataPath = string.IsNullOrEmpty(lEnv) ? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "standin-data") : lEnv;
                }
                System.IO.Directory.CreateDirectory(sDataPath);
                return sDataPath;
            }
            set
            {
                sDataPath = value;
                PlayerPrefs.ClearCache();
            }
        }

        internal static bool BuildingAssets { get { return sBuildingAssets > 0; } }

        // Calls the PrefabBuilder for a placeholder prefab; objects made meanwhile are assets, not scene objects.
        internal static void BuildPrefab(string aPath, GameObject aPrefab)
        {
            if (PrefabBuilder == null)
            {
                return;
            }
            sBuildingAssets++;
            try
            {
                PrefabBuilder(aPath, aPrefab);
            }
            catch (Exception lException)
            {
                Debug.LogException(lException);
            }
            finally
            {
                sBuildingAssets--;
            }
        }

        // Frames

        public static void Step(float aDeltaTime = 1f / 60f)
        {
            Time.BeginFrame(aDeltaTime);
            RunMainThreadQueue();
            RunStarts();
            sFixedAccumulator += Time.deltaTime;
            while (sFixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                sFixedAccumulator -= Time.fixedDeltaTime;
                Time.sInFixedStep = true;
                Time.fixedTime += Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                Time.sInFixedStep = false;
            }
            SendMouseEvents();
            CallAll("Update");
            RunInvokes();
            RunCoroutines(false);
            CallAll("LateUpdate");
            RunCoroutines(true);
            // Destroys run after the end-of-frame coroutines, so those coroutines still see
            // objects destroyed this frame; Unity destroys them after the Update loop, before
            // rendering and so before WaitForEndOfFrame resumes.
            RunDestroys();
            Input.EndFrame();
        }

        public static void Run(float aSeconds)
        {
            float lEnd = Time.unscaledTime + aSeconds;
            while (Time.unscaledTime < lEnd - 1e-6f && !QuitRequested)
            {
                Step();
            }
        }

        public static bool RunUntilIdle(float aMaxSeconds = 10f)
        {
            float lEnd = Time.unscaledTime + aMaxSeconds;
            while (Time.unscaledTime < lEnd - 1e-6f && !QuitRequested)
            {
                if (IsIdle)
                {
                    return true;
                }
                if (Pending > 0)
                {
                    Thread.Sleep(15);
                }
                Step();
            }
            return IsIdle;
        }

        private static bool IsIdle
        {
            get
            {
                if (Pending > 0 || sInvokes.Count > 0 || sDestroys.Count > 0)
                {
                    return false;
                }
                lock (sMainThreadQueue)
                {
                    if (sMainThreadQueue.Count > 0)
                    {
                        return false;
                    }
                }
                foreach (Coroutine lCoroutine in sCoroutines)
                {
                    if (!lCoroutine.Done)
                    {
                        return false;
                    }
                }
                foreach (MonoBehaviour lBehaviour in sBehaviours)
                {
                    if (!lBehaviour.mEngineStarted && lBehaviour.isActiveAndEnabled)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public static void Reset()
        {
            Debug.ClearCollapsed();
            for (int lRound = 0; lRound < 4 && sObjects.Count > 0; lRound++)
            {
                foreach (GameObject lGo in sObjects.ToArray())
                {
                    if (!lGo.mEngineDestroyed && lGo.transform.parent == null)
                    {
                        DestroyNow(lGo);
                    }
                }
            }
            foreach (GameObject lGo in sObjects)
            {
                lGo.mEngineDestroyed = true;
            }
            sObjects.Clear();
            sBehaviours.Clear();
            sCoroutines.Clear();
            sInvokes.Clear();
            sDestroys.Clear();
            lock (sMainThreadQueue)
            {
                sMainThreadQueue.Clear();
            }
            sFixedAccumulator = 0f;
            sMouseDown = null;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.ClearCache();
            Resources.ClearCache();
            SceneManagement.SceneManager.Reset();
        }

        // The left button on what is under the pointer (the main camera's ray to the nearest collider): pressed, dragged
        // while held, let go.
        private static void SendMouseEvents()
        {
            // Only the left button's press, drag and release are sent; Unity also sends
            // OnMouseEnter, OnMouseOver and OnMouseExit, which this stub never calls.
            GameObject lDown = sMouseDown;
            if (Input.GetMouseButtonDown(0))
            {
                // In Unity the event-system pointer handlers reach 3D objects only through a
                // PhysicsRaycaster on the camera; here the collider under the main camera's ray
                // gets them directly, with no raycaster needed.
                sMouseDown = UnderMouse();
                PointerDown(sMouseDown);
            }
            else if (Input.GetMouseButton(0))
            {
                SendMouseMessage(lDown, "OnMouseDrag");
            }
            else if (lDown != null)
            {
                sMouseDown = null;
                PointerUp(lDown, UnderMouse() == lDown);
            }
        }

        private static GameObject UnderMouse()
        {
            Camera lCamera = Camera.main;
            return lCamera != null && Physics.Raycast(lCamera.ScreenPointToRay(Input.mousePosition), out RaycastHit lHit) ? lHit.collider.gameObject : null;
        }

        // A press on the object: the pointer-down handlers of it or its nearest parent that has one (the UI's event
        // system), and OnMouseDown when it has a collider.
        public static void PointerDown(GameObject aTarget)
        {
            PointerEventData lData = new PointerEventData(EventSystem.current);
            ExecuteHierarchy<IPointerDownHandler>(aTarget, aHandler => aHandler.OnPointerDown(lData));
            SendMouseMessage(aTarget, "OnMouseDown");
        }

        // The release of a press on the object: a click when it is let go over the same object.
        public static void PointerUp(GameObject aTarget, bool aOver)
        {
            PointerEventData lData = new PointerEventData(EventSystem.current);
            ExecuteHierarchy<IPointerUpHandler>(aTarget, aHandler => aHandler.OnPointerUp(lData));
            SendMouseMessage(aTarget, "OnMouseUp");
            if (aOver)
            {
                ExecuteHierarchy<IPointerClickHandler>(aTarget, aHandler => aHandler.OnPointerClick(lData));
                SendMouseMessage(aTarget, "OnMouseUpAsButton");
            }
        }

        // The pointer moving from one object onto another (either may be null), as the event system delivers it: the old
        // object and its parents that do not hold the new one get the pointer-exit handlers, the new one and its parents
        // up to there the enter ones.
        public static void PointerMove(GameObject aFrom, GameObject aTo)
        {
            PointerEventData lData = new PointerEventData(EventSystem.current);
            Transform lCommon = aFrom == null ? null : aFrom.transform;
            for (; lCommon != null && (aTo == null || !aTo.transform.IsChildOf(lCommon)); lCommon = lCommon.parent)
            {
                Execute<IPointerExitHandler>(lCommon, aHandler => aHandler.OnPointerExit(lData));
            }
            for (Transform lCurrent = aTo == null ? null : aTo.transform; lCurrent != null && lCurrent != lCommon; lCurrent = lCurrent.parent)
            {
                Execute<IPointerEnterHandler>(lCurrent, aHandler => aHandler.OnPointerEnter(lData));
            }
        }

        private static void ExecuteHierarchy<T>(GameObject aTarget, Action<T> aCall)
        {
            for (Transform lCurrent = aTarget == null ? null : aTarget.transform; lCurrent != null; lCurrent = lCurrent.parent)
            {
                if (Execute(lCurrent, aCall))
                {
                    return;
                }
            }
        }

        // Calls the object's active handlers; true when it has any.
        private static bool Execute<T>(Transform aTransform, Action<T> aCall)
        {
            T[] lHandlers = aTransform.GetComponents<T>();
            foreach (T lHandler in lHandlers)
            {
                Behaviour lBehaviour = lHandler as Behaviour;
                if (lBehaviour == null || lBehaviour.isActiveAndEnabled)
                {
                    aCall(lHandler);
                }
            }
            // A disabled handler still counts here, so ExecuteHierarchy stops at an object whose
            // handlers are all disabled; Unity counts only active and enabled handlers and keeps
            // walking up the parents.
            return lHandlers.Length > 0;
        }

        private static void SendMouseMessage(GameObject aTarget, string aMessage)
        {
            Collider lCollider = aTarget == null ? null : aTarget.GetComponent<Collider>();
            if (lCollider != null && lCollider.enabled)
            {
                aTarget.SendMessage(aMessage, SendMessageOptions.DontRequireReceiver);
            }
        }

        private static void RunMainThreadQueue()
        {
            while (true)
            {
                Action lAction;
                lock (sMainThreadQueue)
                {
                    if (sMainThreadQueue.Count == 0)
                    {
                        return;
                    }
                    lAction = sMainThreadQueue.Dequeue();
                }
                try
                {
                    lAction();
                }
                catch (Exception lException)
                {
                    Debug.LogException(lException);
                }
            }
        }

        // Registry

        internal static void Register(GameObject aGo)
        {
            sObjects.Add(aGo);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject lGo in sObjects.ToArray())
            {
                if (lGo.IsLive)
                {
                    yield return lGo;
                }
            }
        }

        internal static List<GameObject> Roots()
        {
            List<GameObject> lRoots = new List<GameObject>();
            foreach (GameObject lGo in SceneObjects())
            {
                if (lGo.transform.parent == null)
                {
                    lRoots.Add(lGo);
                }
            }
            return lRoots;
        }

        internal static int RootIndex(GameObject aGo)
        {
            return Math.Max(0, Roots().IndexOf(aGo));
        }

        // Calls

        internal static object Call(object aTarget, MethodInfo aMethod, object[] aArgs)
        {
            try
            {
                return aMethod.Invoke(aTarget, aArgs);
            }
            catch (TargetInvocationException lException)
            {
                Debug.LogException(lException.InnerException ?? lException);
            }
            catch (Exception lException)
            {
                Debug.LogException(lException);
            }
            return null;
        }

        internal static void CallMessage(MonoBehaviour aBehaviour, string aName)
        {
            MethodInfo lMethod = Messages.FindNoArgs(aBehaviour.GetType(), aName);
            if (lMethod != null)
            {
                Call(aBehaviour, lMethod, null);
            }
        }

        private static void CallAll(string aName)
        {
            foreach (MonoBehaviour lBehaviour in sBehaviours.ToArray())
            {
                if (lBehaviour.mEngineDestroyed || !lBehaviour.isActiveAndEnabled || !lBehaviour.gameObject.IsLive)
                {
                    continue;
                }
                if (!lBehaviour.mEngineStarted)
                {
                    RunStart(lBehaviour);
                    if (!lBehaviour.isActiveAndEnabled)
                    {
                        continue;
                    }
                }
                CallMessage(lBehaviour, aName);
            }
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour lBehaviour in sBehaviours.ToArray())
            {
                if (!lBehaviour.mEngineStarted && !lBehaviour.mEngineDestroyed && lBehaviour.isActiveAndEnabled && lBehaviour.gameObject.IsLive)
                {
                    RunStart(lBehaviour);
                }
            }
        }

        private static void RunStart(MonoBehaviour aBehaviour)
        {
            aBehaviour.mEngineStarted = true;
            MethodInfo lMethod = Messages.FindNoArgs(aBehaviour.GetType(), "Start");
            if (lMethod == null)
            {
                return;
            }
            object lResult = Call(aBehaviour, lMethod, null);
            if (lResult is System.Collections.IEnumerator lRoutine && !aBehaviour.mEngineDestroyed)
            {
                aBehaviour.StartCoroutine(lRoutine);
            }
        }

        // Lifecycle

        internal static void Awaken(MonoBehaviour aBehaviour)
        {
            if (!aBehaviour.mEngineAwoken)
            {
                aBehaviour.mEngineAwoken = true;
                sBehaviours.Add(aBehaviour);
                CallMessage(aBehaviour, "Awake");
            }
            if (aBehaviour.mEngineEnabled && !aBehaviour.mEngineDestroyed && aBehaviour.gameObject.IsRunning)
            {
                CallMessage(aBehaviour, "OnEnable");
            }
        }

        internal static void ActivateTree(GameObject aGo)
        {
            if (!aGo.IsRunning)
            {
                return;
            }
            foreach (Component lComponent in aGo.ComponentList.ToArray())
            {
                if (lComponent is MonoBehaviour lBehaviour && !lBehaviour.mEngineDestroyed && aGo.IsRunning)
                {
                    Awaken(lBehaviour);
                }
            }
            foreach (Transform lChild in aGo.transform.Children.ToArray())
            {
                ActivateTree(lChild.gameObject);
            }
        }

        // Sends OnDisable through a tree that stops running; aGo itself may already be marked inactive.
        internal static void DeactivateTree(GameObject aGo)
        {
            foreach (Component lComponent in aGo.ComponentList.ToArray())
            {
                if (lComponent is MonoBehaviour lBehaviour && lBehaviour.mEngineAwoken && !lBehaviour.mEngineDestroyed)
                {
                    StopCoroutines(lBehaviour, aC => true);
                    if (lBehaviour.mEngineEnabled)
                    {
                        CallMessage(lBehaviour, "OnDisable");
                    }
                }
            }
            foreach (Transform lChild in aGo.transform.Children.ToArray())
            {
                if (lChild.gameObject.activeSelf)
                {
                    DeactivateTree(lChild.gameObject);
                }
            }
        }

        // Destroy

        internal static void QueueDestroy(Object aObject, float aDelay)
        {
            sDestroys.Add(new KeyValuePair<Object, float>(aObject, Time.time + aDelay));
        }

        private static void RunDestroys()
        {
            List<KeyValuePair<Object, float>> lDue = sDestroys.FindAll(aE => aE.Value <= Time.time);
            sDestroys.RemoveAll(aE => aE.Value <= Time.time);
            foreach (KeyValuePair<Object, float> lEntry in lDue)
            {
                if (!lEntry.Key.mEngineDestroyed)
                {
                    DestroyNow(lEntry.Key);
                }
            }
        }

        internal static void DestroyNow(Object aObject)
        {
            if (aObject is GameObject lGo)
            {
                bool lWasRunning = lGo.IsRunning;
                if (lWasRunning)
                {
                    DeactivateTree(lGo);
                }
                DestroyTree(lGo);
                if (lGo.transform.parent != null)
                {
                    lGo.transform.parent.Children.Remove(lGo.transform);
                }
            }
            else if (aObject is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (aObject is Component lComponent)
            {
                DestroyComponent(lComponent);
                if (lComponent.gameObject != null)
                {
                    lComponent.gameObject.Detach(lComponent);
                }
            }
            else
            {
                aObject.mEngineDestroyed = true;
            }
        }

        private static void DestroyTree(GameObject aGo)
        {
            foreach (Transform lChild in aGo.transform.Children.ToArray())
            {
                DestroyTree(lChild.gameObject);
            }
            foreach (Component lComponent in aGo.ComponentList.ToArray())
            {
                if (lComponent is MonoBehaviour lBehaviour && lBehaviour.mEngineAwoken && !lBehaviour.mEngineDestroyed)
                {
                    StopCoroutines(lBehaviour, aC => true);
                    CancelInvokes(lBehaviour, null);
                    CallMessage(lBehaviour, "OnDestroy");
                }
                lComponent.mEngineDestroyed = true;
                if (lComponent is MonoBehaviour lDead)
                {
                    sBehaviours.Remove(lDead);
                }
            }
            aGo.mEngineDestroyed = true;
            sObjects.Remove(aGo);
        }

        private static void DestroyComponent(Component aComponent)
        {
            if (aComponent.mEngineDestroyed)
            {
                return;
            }
            if (aComponent is MonoBehaviour lBehaviour && lBehaviour.mEngineAwoken)
            {
                StopCoroutines(lBehaviour, aC => true);
                CancelInvokes(lBehaviour, null);
                if (lBehaviour.mEngineEnabled && lBehaviour.gameObject.IsRunning)
                {
                    CallMessage(lBehaviour, "OnDisable");
                }
                CallMessage(lBehaviour, "OnDestroy");
                sBehaviours.Remove(lBehaviour);
            }
            aComponent.mEngineDestroyed = true;
        }

        // Sends OnApplicationQuit to every running script (used by Application.Quit).
        internal static void SendQuit()
        {
            foreach (MonoBehaviour lBehaviour in sBehaviours.ToArray())
            {
                if (!lBehaviour.mEngineDestroyed)
                {
                    CallMessage(lBehaviour, "OnApplicationQuit");
                }
            }
        }

        // Invokes

        internal static void AddInvoke(MonoBehaviour aTarget, string aMethod, float aTime, float aRepeat)
        {
            sInvokes.Add(new InvokeEntry { Target = aTarget, Method = aMethod, Time = Time.time + aTime, Repeat = aRepeat });
        }

        internal static void CancelInvokes(MonoBehaviour aTarget, string aMethod)
        {
            sInvokes.RemoveAll(aE => aE.Target == (object)aTarget && (aMethod == null || aE.Method == aMethod));
        }

        internal static bool IsInvoking(MonoBehaviour aTarget, string aMethod)
        {
            return sInvokes.Exists(aE => aE.Target == (object)aTarget && (aMethod == null || aE.Method == aMethod));
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry lEntry in sInvokes.ToArray())
            {
                if (lEntry.Time > Time.time || !sInvokes.Contains(lEntry))
                {
                    continue;
                }
                if (lEntry.Target.mEngineDestroyed)
                {
                    sInvokes.Remove(lEntry);
                    continue;
                }
                if (lEntry.Repeat > 0f)
                {
                    lEntry.Time += lEntry.Repeat;
                }
                else
                {
                    sInvokes.Remove(lEntry);
                }
                MethodInfo lMethod = Messages.FindNoArgs(lEntry.Target.GetType(), lEntry.Method);
                if (lMethod == null)
                {
                    Debug.LogError("Trying to Invoke method: " + lEntry.Target.GetType().Name + "." + lEntry.Method + " couldn't be called.");
                    continue;
                }
                object lResult = Call(lEntry.Target, lMethod, null);
                if (lResult is System.Collections.IEnumerator lRoutine && lEntry.Target.gameObject.IsRunning)
                {
                    lEntry.Target.StartCoroutine(lRoutine);
                }
            }
        }

        // Coroutines

        internal static void AddCoroutine(Coroutine aCoroutine)
        {
            sCoroutines.Add(aCoroutine);
        }

        internal static void StopCoroutines(MonoBehaviour aOwner, Predicate<Coroutine> aMatch)
        {
            foreach (Coroutine lCoroutine in sCoroutines.ToArray())
            {
                if (lCoroutine.Owner == (object)aOwner && aMatch(lCoroutine))
                {
                    lCoroutine.Stop();
                }
            }
        }

        private static void RunCoroutines(bool aEndOfFrame)
        {
            foreach (Coroutine lCoroutine in sCoroutines.ToArray())
            {
                if (lCoroutine.Owner.mEngineDestroyed || !lCoroutine.Owner.gameObject.IsRunning)
                {
                    lCoroutine.Stop();
                }
                bool lReady;
                try
                {
                    lReady = lCoroutine.IsReady(aEndOfFrame);
                }
                catch (Exception lException)
                {
                    Debug.LogException(lException);
                    lCoroutine.Stop();
                    continue;
                }
                if (lReady)
                {
                    lCoroutine.Advance();
                }
            }
            sCoroutines.RemoveAll(aC => aC.Done);
        }
    }
}

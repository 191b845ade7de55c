// Stand-in for UnityEngine.GameObject (Unity engine): components, activation with lifecycle messages, tags, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public enum PrimitiveType
    {
        Sphere = 0,
        Capsule = 1,
        Cylinder = 2,
        Cube = 3,
        Plane = 4,
        Quad = 5
    }

    public sealed class GameObject : Object
    {
        private readonly List<Component> mComponents = new List<Component>();
        private Transform mTransform;
        private bool mActiveSelf = true;
        private string mTag = "Untagged";
        internal bool mIsAsset;
        internal int mSceneHandle;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string aName) : this(aName, Engine.BuildingAssets, typeof(Transform))
        {
        }

        public GameObject(string aName, params Type[] aComponents) : this(aName, Engine.BuildingAssets, Array.IndexOf(aComponents, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform))
        {
            foreach (Type lType in aComponents)
            {
                if (!typeof(Transform).IsAssignableFrom(lType))
                {
                    AddComponent(lType);
                }
            }
        }

        internal GameObject(string aName, bool aIsAsset, Type aTransformType)
        {
            name = aName;
            mIsAsset = aIsAsset;
            mSceneHandle = SceneManagement.SceneManager.ActiveHandle;
            mTransform = (Transform)Activator.CreateInstance(aTransformType, true);
            Attach(mTransform);
            Engine.Register(this);
        }

        internal List<Component> ComponentList { get { return mComponents; } }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return mTransform; } }
        public bool activeSelf { get { return mActiveSelf; } }
        public bool isStatic { get; set; }
        /// <summary>
        /// Any value is kept; Unity accepts only layers 0 to 31 and logs an error otherwise.
        /// </summary>
        public int layer { get; set; }

        public bool activeInHierarchy
        {
            get
            {
                if (!mActiveSelf || mEngineDestroyed)
                {
                    return false;
                }
                Transform lParent = mTransform.parent;
                return lParent == null || lParent.gameObject.activeInHierarchy;
            }
        }

        public string tag
        {
            get { return mTag; }
            // Any string is stored and an empty one becomes Untagged; Unity raises an error for a
            // tag not defined in the Tag Manager.
            set { mTag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public SceneManagement.Scene scene
        {
            get { return new SceneManagement.Scene(mTransform.root.gameObject.mSceneHandle); }
        }

        // True when the object lives in the running scene (not a prefab asset and not destroyed).
        internal bool IsLive
        {
            get { return !mEngineDestroyed && !mTransform.root.gameObject.mIsAsset; }
        }

        internal bool IsRunning
        {
            get { return IsLive && activeInHierarchy; }
        }

        public bool CompareTag(string aTag)
        {
            // A plain string compare; Unity logs an error when aTag is not a defined tag.
            return mTag == aTag;
        }

        // Components

        internal void Attach(Component aComponent)
        {
            aComponent.mEngineGameObject = this;
            mComponents.Add(aComponent);
        }

        internal void Detach(Component aComponent)
        {
            mComponents.Remove(aComponent);
        }

        internal void ReplaceTransform(Transform aNew)
        {
            Transform lOld = mTransform;
            aNew.CopyHierarchyFrom(lOld);
            int lIndex = mComponents.IndexOf(lOld);
            aNew.mEngineGameObject = this;
            mComponents[lIndex] = aNew;
            mTransform = aNew;
            lOld.mEngineDestroyed = true;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type aType)
        {
            if (typeof(Transform).IsAssignableFrom(aType))
            {
                if (aType == typeof(RectTransform) && !(mTransform is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                    return mTransform;
                }
                return mTransform;
            }
            // There is no DisallowMultipleComponent check, so a second copy is added; Unity
            // refuses it with an error and returns null.
            Component lComponent = (Component)Activator.CreateInstance(aType, true);
            Attach(lComponent);
            foreach (RequireComponent lRequire in aType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type lNeeded in new[] { lRequire.m_Type0, lRequire.m_Type1, lRequire.m_Type2 })
                {
                    if (lNeeded != null && GetComponent(lNeeded) == null)
                    {
                        AddComponent(lNeeded);
                    }
                }
            }
            if (lComponent is MonoBehaviour lBehaviour && IsRunning)
            {
                Engine.Awaken(lBehaviour);
            }
            return lComponent;
        }

        public T GetComponent<T>()
        {
            foreach (Component lComponent in mComponents)
            {
                if (lComponent is T lResult && !lComponent.mEngineDestroyed)
                {
                    return lResult;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type aType)
        {
            foreach (Component lComponent in mComponents)
            {
                if (aType.IsInstanceOfType(lComponent) && !lComponent.mEngineDestroyed)
                {
                    return lComponent;
                }
            }
            return null;
        }

        public Component GetComponent(string aTypeName)
        {
            foreach (Component lComponent in mComponents)
            {
                if (lComponent.GetType().Name == aTypeName && !lComponent.mEngineDestroyed)
                {
                    return lComponent;
                }
            }
            return null;
        }

        public bool TryGetComponent<T>(out T aComponent)
        {
            aComponent = GetComponent<T>();
            return aComponent != null;
        }

        public T[] GetComponents<T>()
        {
            List<T> lResult = new List<T>();
            GetComponents(lResult);
            return lResult.ToArray();
        }

        public void GetComponents<T>(List<T> aResults)
        {
            aResults.Clear();
            foreach (Component lComponent in mComponents)
            {
                if (lComponent is T lResult && !lComponent.mEngineDestroyed)
                {
                    aResults.Add(lResult);
                }
            }
        }

        public Component[] GetComponents(Type aType)
        {
            List<Component> lResult = new List<Component>();
            foreach (Component lComponent in mComponents)
            {
                if (aType.IsInstanceOfType(lComponent) && !lComponent.mEngineDestroyed)
                {
                    lResult.Add(lComponent);
                }
            }
            return lResult.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool aIncludeInactive)
        {
            T[] lAll = GetComponentsInChildren<T>(aIncludeInactive);
            return lAll.Length > 0 ? lAll[0] : default(T);
        }

        public Component GetComponentInChildren(Type aType)
        {
            return GetComponentInChildren(aType, false);
        }

        public Component GetComponentInChildren(Type aType, bool aIncludeInactive)
        {
            Component[] lAll = GetComponentsInChildren(aType, aIncludeInactive);
            return lAll.Length > 0 ? lAll[0] : null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool aIncludeInactive)
        {
            List<T> lResult = new List<T>();
            CollectInChildren(this, aIncludeInactive, lResult);
            return lResult.ToArray();
        }

        public void GetComponentsInChildren<T>(bool aIncludeInactive, List<T> aResults)
        {
            aResults.Clear();
            CollectInChildren(this, aIncludeInactive, aResults);
        }

        public void GetComponentsInChildren<T>(List<T> aResults)
        {
            GetComponentsInChildren(false, aResults);
        }

        public Component[] GetComponentsInChildren(Type aType)
        {
            return GetComponentsInChildren(aType, false);
        }

        public Component[] GetComponentsInChildren(Type aType, bool aIncludeInactive)
        {
            List<Component> lAll = new List<Component>();
            CollectInChildren(this, aIncludeInactive, lAll);
            return lAll.FindAll(aC => aType.IsInstanceOfType(aC)).ToArray();
        }

        private static void CollectInChildren<T>(GameObject aGo, bool aIncludeInactive, List<T> aResults)
        {
            if (!aIncludeInactive && !aGo.activeInHierarchy)
            {
                return;
            }
            foreach (Component lComponent in aGo.mComponents)
            {
                if (lComponent is T lResult && !lComponent.mEngineDestroyed)
                {
                    aResults.Add(lResult);
                }
            }
            foreach (Transform lChild in aGo.mTransform.Children)
            {
                CollectInChildren(lChild.gameObject, aIncludeInactive, aResults);
            }
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects on the way up are searched too; Unity's GetComponentInParent
            // without includeInactive skips components on inactive GameObjects.
            for (Transform lT = mTransform; lT != null; lT = lT.parent)
            {
                T lResult = lT.gameObject.GetComponent<T>();
                if (lResult != null)
                {
                    return lResult;
                }
            }
            return default(T);
        }

        public Component GetComponentInParent(Type aType)
        {
            // As in the generic form, inactive objects are not skipped here, unlike Unity.
            for (Transform lT = mTransform; lT != null; lT = lT.parent)
            {
                Component lResult = lT.gameObject.GetComponent(aType);
                if (lResult != null)
                {
                    return lResult;
                }
            }
            return null;
        }

        public T[] GetComponentsInParent<T>()
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool aIncludeInactive)
        {
            List<T> lResult = new List<T>();
            for (Transform lT = mTransform; lT != null; lT = lT.parent)
            {
                if (aIncludeInactive || lT.gameObject.activeInHierarchy)
                {
                    lResult.AddRange(lT.gameObject.GetComponents<T>());
                }
            }
            return lResult.ToArray();
        }

        // Activation

        public void SetActive(bool aValue)
        {
            if (mActiveSelf == aValue)
            {
                return;
            }
            bool lWasRunning = IsRunning;
            mActiveSelf = aValue;
            bool lIsRunning = IsRunning;
            if (!lWasRunning && lIsRunning)
            {
                Engine.ActivateTree(this);
            }
            else if (lWasRunning && !lIsRunning)
            {
                Engine.DeactivateTree(this);
            }
        }

        // Messages

        public void SendMessage(string aMethodName)
        {
            SendMessage(aMethodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string aMethodName, object aValue)
        {
            SendMessage(aMethodName, aValue, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string aMethodName, SendMessageOptions aOptions)
        {
            SendMessage(aMethodName, null, aOptions);
        }

        public void SendMessage(string aMethodName, object aValue, SendMessageOptions aOptions)
        {
            // The message is delivered even when the object is inactive; Unity does not send
            // messages to inactive objects.
            bool lReceived = Messages.Send(this, aMethodName, aValue);
            if (!lReceived && aOptions == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + aMethodName + " has no receiver!");
            }
        }

        // Static finders

        public static GameObject Find(string aName)
        {
            if (aName.Contains("/"))
            {
                bool lRootOnly = aName.StartsWith("/");
                string lPath = aName.TrimStart('/');
                int lSlash = lPath.IndexOf('/');
                string lFirst = lSlash < 0 ? lPath : lPath.Substring(0, lSlash);
                foreach (GameObject lGo in Engine.SceneObjects())
                {
                    if (lGo.name != lFirst || (lRootOnly && lGo.transform.parent != null) || !lGo.activeInHierarchy)
                    {
                        continue;
                    }
                    if (lSlash < 0)
                    {
                        return lGo;
                    }
                    Transform lFound = lGo.transform.Find(lPath.Substring(lSlash + 1));
                    if (lFound != null && lFound.gameObject.activeInHierarchy)
                    {
                        return lFound.gameObject;
                    }
                }
                return null;
            }
            foreach (GameObject lGo in Engine.SceneObjects())
            {
                if (lGo.name == aName && lGo.activeInHierarchy)
                {
                    return lGo;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string aTag)
        {
            return FindGameObjectWithTag(aTag);
        }

        public static GameObject FindGameObjectWithTag(string aTag)
        {
            GameObject[] lAll = FindGameObjectsWithTag(aTag);
            return lAll.Length > 0 ? lAll[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string aTag)
        {
            // A tag that is not defined just yields an empty array here; Unity throws a
            // UnityException.
            List<GameObject> lResult = new List<GameObject>();
            foreach (GameObject lGo in Engine.SceneObjects())
            {
                if (lGo.mTag == aTag && lGo.activeInHierarchy)
                {
                    lResult.Add(lGo);
                }
            }
            return lResult.ToArray();
        }

        public static GameObject CreatePrimitive(PrimitiveType aType)
        {
            GameObject lGo = new GameObject(aType.ToString());
            lGo.AddComponent<MeshFilter>().sharedMesh = Mesh.Primitive(aType);
            lGo.AddComponent<MeshRenderer>();
            lGo.AddComponent(PrimitiveCollider(aType));
            return lGo;
        }

        private static Type PrimitiveCollider(PrimitiveType aType)
        {
            switch (aType)
            {
                case PrimitiveType.Sphere: return typeof(SphereCollider);
                case PrimitiveType.Capsule: return typeof(CapsuleCollider);
                case PrimitiveType.Cube: return typeof(BoxCollider);
                // Cylinder falls to a MeshCollider here; Unity's cylinder primitive gets a
                // CapsuleCollider.
                default: return typeof(MeshCollider);
            }
        }
    }

    // Reflection lookup of script messages (lifecycle and SendMessage), cached per type and name.
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo[]> sCache = new Dictionary<(Type, string), MethodInfo[]>();

        internal static MethodInfo[] Find(Type aType, string aName)
        {
            lock (sCache)
            {
                if (sCache.TryGetValue((aType, aName), out MethodInfo[] lCached))
                {
                    return lCached;
                }
                List<MethodInfo> lFound = new List<MethodInfo>();
                for (Type lT = aType; lT != null && lT != typeof(object); lT = lT.BaseType)
                {
                    foreach (MethodInfo lMethod in lT.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (lMethod.Name == aName && !lMethod.IsGenericMethodDefinition && lMethod.GetParameters().Length <= 1)
                        {
                            lFound.Add(lMethod);
                        }
                    }
                }
                MethodInfo[] lResult = lFound.ToArray();
                sCache[(aType, aName)] = lResult;
                return lResult;
            }
        }

        internal static MethodInfo FindNoArgs(Type aType, string aName)
        {
            foreach (MethodInfo lMethod in Find(aType, aName))
            {
                if (lMethod.GetParameters().Length == 0)
                {
                    return lMethod;
                }
            }
            return null;
        }

        internal static MethodInfo Pick(Type aType, string aName, object aValue)
        {
            MethodInfo lNoArgs = null;
            foreach (MethodInfo lMethod in Find(aType, aName))
            {
                ParameterInfo[] lParams = lMethod.GetParameters();
                if (lParams.Length == 1 && (aValue == null ? !lParams[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(lParams[0].ParameterType) != null : lParams[0].ParameterType.IsInstanceOfType(aValue)))
                {
                    return lMethod;
                }
                if (lParams.Length == 0 && lNoArgs == null)
                {
                    lNoArgs = lMethod;
                }
            }
            return lNoArgs;
        }

        internal static bool Send(GameObject aGo, string aName, object aValue)
        {
            bool lReceived = false;
            foreach (Component lComponent in aGo.ComponentList.ToArray())
            {
                if (lComponent.mEngineDestroyed)
                {
                    continue;
                }
                MethodInfo lMethod = Pick(lComponent.GetType(), aName, aValue);
                if (lMethod == null)
                {
                    continue;
                }
                lReceived = true;
                object[] lArgs = lMethod.GetParameters().Length == 1 ? new[] { aValue } : null;
                object lResult = Engine.Call(lComponent, lMethod, lArgs);
                if (lResult is System.Collections.IEnumerator lRoutine && lComponent is MonoBehaviour lBehaviour)
                {
                    lBehaviour.StartCoroutine(lRoutine);
                }
            }
            return lReceived;
        }
    }
}

// Stand-in for UnityEngine.Object (Unity engine): names, ids, Instantiate (hierarchy clone), Destroy and the engine's null semantics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }

    public class Object
    {
        private static int sNextId;

        internal int mInstanceId = NewInstanceId();
        private string mName = "";
        internal bool mEngineDestroyed;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            return mInstanceId;
        }

        internal static bool IsNull(Object aObject)
        {
            return (object)aObject == null || aObject.mEngineDestroyed;
        }

        public static implicit operator bool(Object aObject)
        {
            return !IsNull(aObject);
        }

        public static bool operator ==(Object aA, Object aB)
        {
            bool lANull = IsNull(aA);
            bool lBNull = IsNull(aB);
            if (lANull || lBNull)
            {
                return lANull && lBNull;
            }
            return ReferenceEquals(aA, aB);
        }

        public static bool operator !=(Object aA, Object aB)
        {
            return !(aA == aB);
        }

        public override bool Equals(object aOther)
        {
            if (aOther == null)
            {
                return mEngineDestroyed;
            }
            return aOther is Object lOther && this == lOther;
        }

        public override int GetHashCode()
        {
            return mInstanceId;
        }

        public override string ToString()
        {
            return mEngineDestroyed ? "null" : name + " (" + GetType().FullName + ")";
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        internal static int NewInstanceId()
        {
            return -(++sNextId);
        }

        // Instantiate

        public static Object Instantiate(Object aOriginal)
        {
            return Cloner.Clone(aOriginal, null, false, null, null);
        }

        public static Object Instantiate(Object aOriginal, Transform aParent)
        {
            return Cloner.Clone(aOriginal, aParent, false, null, null);
        }

        public static Object Instantiate(Object aOriginal, Transform aParent, bool aInstantiateInWorldSpace)
        {
            return Cloner.Clone(aOriginal, aParent, aInstantiateInWorldSpace, null, null);
        }

        public static Object Instantiate(Object aOriginal, Vector3 aPosition, Quaternion aRotation)
        {
            return Cloner.Clone(aOriginal, null, true, aPosition, aRotation);
        }

        public static Object Instantiate(Object aOriginal, Vector3 aPosition, Quaternion aRotation, Transform aParent)
        {
            return Cloner.Clone(aOriginal, aParent, true, aPosition, aRotation);
        }

        public static T Instantiate<T>(T aOriginal) where T : Object
        {
            return (T)Cloner.Clone(aOriginal, null, false, null, null);
        }

        public static T Instantiate<T>(T aOriginal, Transform aParent) where T : Object
        {
            return (T)Cloner.Clone(aOriginal, aParent, false, null, null);
        }

        public static T Instantiate<T>(T aOriginal, Transform aParent, bool aInstantiateInWorldSpace) where T : Object
        {
            return (T)Cloner.Clone(aOriginal, aParent, aInstantiateInWorldSpace, null, null);
        }

        public static T Instantiate<T>(T aOriginal, Vector3 aPosition, Quaternion aRotation) where T : Object
        {
            return (T)Cloner.Clone(aOriginal, null, true, aPosition, aRotation);
        }

        public static T Instantiate<T>(T aOriginal, Vector3 aPosition, Quaternion aRotation, Transform aParent) where T : Object
        {
            return (T)Cloner.Clone(aOriginal, aParent, true, aPosition, aRotation);
        }

        // Destroy

        public static void Destroy(Object aObject)
        {
            Destroy(aObject, 0f);
        }

        public static void Destroy(Object aObject, float aDelay)
        {
            if (IsNull(aObject))
            {
                return;
            }
            Engine.QueueDestroy(aObject, aDelay);
        }

        public static void DestroyImmediate(Object aObject)
        {
            if (IsNull(aObject))
            {
                return;
            }
            Engine.DestroyNow(aObject);
        }

        public static void DestroyImmediate(Object aObject, bool aAllowDestroyingAssets)
        {
            // aAllowDestroyingAssets is ignored in this stub. Unity refuses to destroy an asset
            // unless that flag is true.
            DestroyImmediate(aObject);
        }

        public static void DontDestroyOnLoad(Object aTarget)
        {
            GameObject lGo = aTarget as GameObject;
            if (lGo == null && aTarget is Component lComponent)
            {
                lGo = lComponent.gameObject;
            }
            if (lGo != null)
            {
                lGo.transform.root.gameObject.mSceneHandle = SceneManagement.SceneManager.DontDestroyOnLoadHandle;
            }
        }

        // Find

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> lResult = new List<T>();
            foreach (Object lObject in FindAll(typeof(T), false))
            {
                lResult.Add((T)lObject);
            }
            return lResult.ToArray();
        }

        public static T[] FindObjectsOfType<T>(bool aIncludeInactive) where T : Object
        {
            List<T> lResult = new List<T>();
            foreach (Object lObject in FindAll(typeof(T), aIncludeInactive))
            {
                lResult.Add((T)lObject);
            }
            return lResult.ToArray();
        }

        public static Object FindObjectOfType(Type aType)
        {
            List<Object> lAll = FindAll(aType, false);
            return lAll.Count > 0 ? lAll[0] : null;
        }

        // As in the engine, the array's element type is the type asked for, so callers may cast it.
        public static Object[] FindObjectsOfType(Type aType)
        {
            List<Object> lAll = FindAll(aType, false);
            Object[] lResult = (Object[])Array.CreateInstance(aType, lAll.Count);
            lAll.CopyTo(lResult);
            return lResult;
        }

        internal static List<Object> FindAll(Type aType, bool aIncludeInactive)
        {
            List<Object> lResult = new List<Object>();
            foreach (GameObject lGo in Engine.SceneObjects())
            {
                if (!aIncludeInactive && !lGo.activeInHierarchy)
                {
                    continue;
                }
                if (aType.IsInstanceOfType(lGo))
                {
                    lResult.Add(lGo);
                    continue;
                }
                foreach (Component lComponent in lGo.ComponentList)
                {
                    if (aType.IsInstanceOfType(lComponent))
                    {
                        lResult.Add(lComponent);
                    }
                }
            }
            return lResult;
        }
    }
}

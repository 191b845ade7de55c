// Stand-in for the engine's object cloning behind UnityEngine.Object.Instantiate (Unity engine): copies a hierarchy and remaps its references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly MethodInfo sMemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly Assembly sEngineAssembly = typeof(Object).Assembly;
        private static readonly Dictionary<Type, FieldInfo[]> sFieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object aOriginal, Transform aParent, bool aWorldSpace, Vector3? aPosition, Quaternion? aRotation)
        {
            if (Object.IsNull(aOriginal))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject lSourceGo = aOriginal as GameObject ?? (aOriginal as Component)?.gameObject;
            if (lSourceGo == null)
            {
                Object lCopy = aOriginal.ShallowCopy();
                lCopy.mInstanceId = Object.NewInstanceId();
                lCopy.name = aOriginal.name + "(Clone)";
                return lCopy;
            }
            Dictionary<object, object> lMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool lIsAsset = Engine.BuildingAssets || (aParent != null && !aParent.gameObject.IsLive);
            GameObject lClone = CreateTree(lSourceGo, lIsAsset, lMap);
            lClone.name = lSourceGo.name + "(Clone)";
            foreach (KeyValuePair<object, object> lPair in new List<KeyValuePair<object, object>>(lMap))
            {
                if (lPair.Key is Component lSource && !(lSource is Transform))
                {
                    CopyFields(lSource, (Component)lPair.Value, lMap);
                }
            }
            Transform lSourceT = lSourceGo.transform;
            Transform lCloneT = lClone.transform;
            if (aPosition.HasValue)
            {
                lCloneT.SetParent(aParent, false);
                lCloneT.position = aPosition.Value;
                lCloneT.rotation = aRotation.Value;
            }
            else if (aParent != null)
            {
                lCloneT.SetParent(aParent, false);
                if (aWorldSpace)
                {
                    lCloneT.position = lSourceT.position;
                    lCloneT.rotation = lSourceT.rotation;
                }
            }
            else
            {
                lCloneT.position = lSourceT.position;
                lCloneT.rotation = lSourceT.rotation;
            }
            if (lClone.IsRunning)
            {
                Engine.ActivateTree(lClone);
            }
            return aOriginal is Component ? (Object)lMap[aOriginal] : lClone;
        }

        private static GameObject CreateTree(GameObject aSource, bool aIsAsset, Dictionary<object, object> aMap)
        {
            GameObject lClone = new GameObject(aSource.name, aIsAsset, aSource.transform.GetType());
            lClone.tag = aSource.tag;
            lClone.layer = aSource.layer;
            lClone.isStatic = aSource.isStatic;
            lClone.hideFlags = aSource.hideFlags;
            if (!aSource.activeSelf)
            {
                lClone.SetActive(false);
            }
            aMap[aSource] = lClone;
            aMap[aSource.transform] = lClone.transform;
            lClone.transform.CopyLocalFrom(aSource.transform);
            if (aSource.transform is RectTransform lSourceRect)
            {
                ((RectTransform)lClone.transform).CopyRectFrom(lSourceRect);
            }
            foreach (Component lComponent in aSource.ComponentList)
            {
                if (lComponent is Transform || lComponent.mEngineDestroyed)
                {
                    continue;
                }
                Component lCopy = (Component)Activator.CreateInstance(lComponent.GetType(), true);
                lClone.Attach(lCopy);
                aMap[lComponent] = lCopy;
            }
            foreach (Transform lChild in aSource.transform.Children)
            {
                GameObject lChildClone = CreateTree(lChild.gameObject, aIsAsset, aMap);
                lChildClone.transform.SetParent(lClone.transform, false);
            }
            return lClone;
        }

        private static FieldInfo[] FieldsOf(Type aType)
        {
            lock (sFieldCache)
            {
                if (sFieldCache.TryGetValue(aType, out FieldInfo[] lCached))
                {
                    return lCached;
                }
                List<FieldInfo> lFields = new List<FieldInfo>();
                for (Type lT = aType; lT != null && lT != typeof(MonoBehaviour) && lT != typeof(Behaviour) && lT != typeof(Component); lT = lT.BaseType)
                {
                    bool lEngineType = lT.Assembly == sEngineAssembly;
                    foreach (FieldInfo lField in lT.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (lField.IsLiteral || (lField.IsInitOnly && !lEngineType))
                        {
                            continue;
                        }
                        if (lEngineType || JsonUtility.IsSerialized(lField))
                        {
                            lFields.Add(lField);
                        }
                    }
                }
                FieldInfo[] lResult = lFields.ToArray();
                sFieldCache[aType] = lResult;
                return lResult;
            }
        }

        // Script types copy their serialized fields (public or [SerializeField]); the stand-ins' own types copy all their fields.
        // Lists, arrays, [Serializable] classes and the stand-ins' own helper classes are copied, not shared.
        private static void CopyFields(Component aSource, Component aTarget, Dictionary<object, object> aMap)
        {
            if (aSource is Behaviour lSourceBehaviour)
            {
                ((Behaviour)aTarget).mEngineEnabled = lSourceBehaviour.mEngineEnabled;
            }
            foreach (FieldInfo lField in FieldsOf(aSource.GetType()))
            {
                lField.SetValue(aTarget, CopyValue(lField.GetValue(aSource), aMap));
            }
        }

        private static bool IsDeepCopied(Type aType)
        {
            if (aType.IsValueType || typeof(Delegate).IsAssignableFrom(aType) || aType == typeof(string))
            {
                return false;
            }
            if (aType.Assembly == sEngineAssembly)
            {
                return true;
            }
            if (!aType.IsDefined(typeof(SerializableAttribute), false))
            {
                return false;
            }
            string lAssembly = aType.Assembly.GetName().Name;
            return aType.Assembly != typeof(object).Assembly && !lAssembly.StartsWith("System") && lAssembly != "LitJson";
        }

        private static object CopyValue(object aValue, Dictionary<object, object> aMap)
        {
            if (aValue == null || aValue is string || aValue.GetType().IsValueType || aValue is Delegate)
            {
                return aValue;
            }
            // Objects already copied during this clone come back from the map, so a list or
            // [Serializable] instance reached from two fields stays shared in the copy, and cycles
            // end; Unity's serializer, without [SerializeReference], gives each field its own copy
            // and stops nesting at a depth limit.
            if (aMap.TryGetValue(aValue, out object lMapped))
            {
                return lMapped;
            }
            if (aValue is Object)
            {
                return aValue;
            }
            Type lType = aValue.GetType();
            if (aValue is Array lArray)
            {
                Array lCopy = Array.CreateInstance(lType.GetElementType(), lArray.Length);
                aMap[aValue] = lCopy;
                for (int lI = 0; lI < lArray.Length; lI++)
                {
                    lCopy.SetValue(CopyValue(lArray.GetValue(lI), aMap), lI);
                }
                return lCopy;
            }
            if (lType.IsGenericType && lType.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList lCopy = (IList)Activator.CreateInstance(lType);
                aMap[aValue] = lCopy;
                foreach (object lItem in (IList)aValue)
                {
                    lCopy.Add(CopyValue(lItem, aMap));
                }
                return lCopy;
            }
            if (IsDeepCopied(lType))
            {
                object lCopy = sMemberwiseClone.Invoke(aValue, null);
                aMap[aValue] = lCopy;
                for (Type lT = lType; lT != null && lT != typeof(object); lT = lT.BaseType)
                {
                    foreach (FieldInfo lField in lT.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!lField.IsLiteral)
                        {
                            lField.SetValue(lCopy, CopyValue(lField.GetValue(aValue), aMap));
                        }
                    }
                }
                return lCopy;
            }
            return aValue;
        }
    }
}

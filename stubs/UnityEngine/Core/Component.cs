// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine): component access, enabled, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mEngineGameObject;

        public GameObject gameObject { get { return mEngineGameObject; } }
        public Transform transform { get { return mEngineGameObject == null ? null : mEngineGameObject.transform; } }

        /// <summary>
        /// While no game object is attached, this stub keeps the name on the Object itself. In
        /// Unity a component always has a game object, and its name always reads and writes that
        /// game object's name.
        /// </summary>
        public override string name
        {
            get { return mEngineGameObject == null ? base.name : mEngineGameObject.name; }
            set { if (mEngineGameObject == null) base.name = value; else mEngineGameObject.name = value; }
        }

        public string tag
        {
            get { return mEngineGameObject.tag; }
            set { mEngineGameObject.tag = value; }
        }

        public bool CompareTag(string aTag) { return mEngineGameObject.CompareTag(aTag); }

        public T GetComponent<T>() { return mEngineGameObject.GetComponent<T>(); }
        public Component GetComponent(Type aType) { return mEngineGameObject.GetComponent(aType); }
        public Component GetComponent(string aTypeName) { return mEngineGameObject.GetComponent(aTypeName); }
        public bool TryGetComponent<T>(out T aComponent) { return mEngineGameObject.TryGetComponent(out aComponent); }
        public T[] GetComponents<T>() { return mEngineGameObject.GetComponents<T>(); }
        public void GetComponents<T>(List<T> aResults) { mEngineGameObject.GetComponents(aResults); }
        public Component[] GetComponents(Type aType) { return mEngineGameObject.GetComponents(aType); }
        public T GetComponentInChildren<T>() { return mEngineGameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool aIncludeInactive) { return mEngineGameObject.GetComponentInChildren<T>(aIncludeInactive); }
        public Component GetComponentInChildren(Type aType) { return mEngineGameObject.GetComponentInChildren(aType); }
        public Component GetComponentInChildren(Type aType, bool aIncludeInactive) { return mEngineGameObject.GetComponentInChildren(aType, aIncludeInactive); }
        public T[] GetComponentsInChildren<T>() { return mEngineGameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool aIncludeInactive) { return mEngineGameObject.GetComponentsInChildren<T>(aIncludeInactive); }
        public void GetComponentsInChildren<T>(List<T> aResults) { mEngineGameObject.GetComponentsInChildren(aResults); }
        public void GetComponentsInChildren<T>(bool aIncludeInactive, List<T> aResults) { mEngineGameObject.GetComponentsInChildren(aIncludeInactive, aResults); }
        public Component[] GetComponentsInChildren(Type aType) { return mEngineGameObject.GetComponentsInChildren(aType); }
        public Component[] GetComponentsInChildren(Type aType, bool aIncludeInactive) { return mEngineGameObject.GetComponentsInChildren(aType, aIncludeInactive); }
        public T GetComponentInParent<T>() { return mEngineGameObject.GetComponentInParent<T>(); }
        public Component GetComponentInParent(Type aType) { return mEngineGameObject.GetComponentInParent(aType); }
        public T[] GetComponentsInParent<T>() { return mEngineGameObject.GetComponentsInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool aIncludeInactive) { return mEngineGameObject.GetComponentsInParent<T>(aIncludeInactive); }

        public void SendMessage(string aMethodName) { mEngineGameObject.SendMessage(aMethodName); }
        public void SendMessage(string aMethodName, object aValue) { mEngineGameObject.SendMessage(aMethodName, aValue); }
        public void SendMessage(string aMethodName, SendMessageOptions aOptions) { mEngineGameObject.SendMessage(aMethodName, aOptions); }
        public void SendMessage(string aMethodName, object aValue, SendMessageOptions aOptions) { mEngineGameObject.SendMessage(aMethodName, aValue, aOptions); }
    }

    public class Behaviour : Component
    {
        internal bool mEngineEnabled = true;

        public bool enabled
        {
            get { return mEngineEnabled; }
            set
            {
                if (mEngineEnabled == value)
                {
                    return;
                }
                mEngineEnabled = value;
                if (this is MonoBehaviour lBehaviour && lBehaviour.mEngineAwoken && !mEngineDestroyed && mEngineGameObject != null && mEngineGameObject.IsRunning)
                {
                    Engine.CallMessage(lBehaviour, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return mEngineEnabled && !mEngineDestroyed && mEngineGameObject != null && mEngineGameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mEngineAwoken;
        internal bool mEngineStarted;

        public static void print(object aMessage)
        {
            Debug.Log(aMessage);
        }

        // Invoke

        public void Invoke(string aMethodName, float aTime)
        {
            Engine.AddInvoke(this, aMethodName, aTime, -1f);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvokes(this, null);
        }

        public void CancelInvoke(string aMethodName)
        {
            Engine.CancelInvokes(this, aMethodName);
        }

        public bool IsInvoking()
        {
            return Engine.IsInvoking(this, null);
        }

        public bool IsInvoking(string aMethodName)
        {
            return Engine.IsInvoking(this, aMethodName);
        }

        // Coroutines

        public Coroutine StartCoroutine(IEnumerator aRoutine)
        {
            return StartRoutine(aRoutine, null);
        }

        public Coroutine StartCoroutine(string aMethodName)
        {
            return StartCoroutine(aMethodName, null);
        }

        public Coroutine StartCoroutine(string aMethodName, object aValue)
        {
            System.Reflection.MethodInfo lMethod = Messages.Pick(GetType(), aMethodName, aValue);
            if (lMethod == null || !typeof(IEnumerator).IsAssignableFrom(lMethod.ReturnType))
            {
                Debug.LogError("Coroutine '" + aMethodName + "' couldn't be started!");
                return null;
            }
            object[] lArgs = lMethod.GetParameters().Length == 1 ? new[] { aValue } : null;
            return StartRoutine((IEnumerator)lMethod.Invoke(this, lArgs), aMethodName);
        }

        private Coroutine StartRoutine(IEnumerator aRoutine, string aMethodName)
        {
            if (aRoutine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (mEngineGameObject == null || !mEngineGameObject.IsRunning)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine lCoroutine = new Coroutine(this, aRoutine, aMethodName);
            Engine.AddCoroutine(lCoroutine);
            lCoroutine.Advance();
            return lCoroutine;
        }

        public void StopCoroutine(Coroutine aRoutine)
        {
            if (aRoutine != null)
            {
                aRoutine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator aRoutine)
        {
            Engine.StopCoroutines(this, aC => aC.Routine == aRoutine);
        }

        public void StopCoroutine(string aMethodName)
        {
            Engine.StopCoroutines(this, aC => aC.MethodName == aMethodName);
        }
    }
}

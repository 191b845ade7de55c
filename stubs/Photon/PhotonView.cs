// Stand-in for Photon.Pun.PhotonView, PunRPC and RpcTarget (Photon PUN 2): the local player owns every view but another actor's (ViewID / 1000); RPCs run the [PunRPC] methods locally.
using System;
using System.Reflection;
using UnityEngine;

namespace Photon.Pun
{
    public enum RpcTarget
    {
        All,
        Others
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute
    {
    }

    public class PhotonView : MonoBehaviour
    {
        [SerializeField]
        private int mViewID;

        public int ViewID
        {
            get { return mViewID; }
            set { mViewID = value; }
        }

        public bool IsMine
        {
            get { return mViewID < 1000 || mViewID / 1000 == PhotonNetwork.LocalActorNumber; }
        }

        public void RPC(string aMethodName, RpcTarget aTarget, params object[] aParameters)
        {
            if (aTarget == RpcTarget.Others)
            {
                return;
            }
            object[] parameters = aParameters ?? new object[0];
            bool found = false;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                MethodInfo method = FindRpc(behaviour.GetType(), aMethodName, parameters.Length);
                if (method != null)
                {
                    method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, parameters, null);
                    found = true;
                }
            }
            if (!found)
            {
                Debug.LogError("PhotonView with ID " + mViewID + " has no [PunRPC] method \"" + aMethodName + "\" taking " + parameters.Length + " argument(s).");
            }
        }

        /// <summary>
        /// Methods are matched by name and argument count only; PUN also checks that the argument
        /// types fit.
        /// </summary>
        private static MethodInfo FindRpc(Type aType, string aMethodName, int aParameterCount)
        {
            for (Type type = aType; type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == aMethodName && method.IsDefined(typeof(PunRPC), false) && method.GetParameters().Length == aParameterCount)
                    {
                        return method;
                    }
                }
            }
            return null;
        }
    }

    public class MonoBehaviourPun : MonoBehaviour
    {
        public PhotonView photonView
        {
            get { return GetComponent<PhotonView>(); }
        }
    }
}

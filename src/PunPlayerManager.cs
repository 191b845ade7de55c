using Photon.Pun;
using UnityEngine;

public class PunPlayerManager : MonoBehaviourPunCallbacks
{
	public GameObject player;

    bool isInit;

    #region Public Methods

    public void Init()
    {
        if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer() == null)
        {
            PhotonNetwork.Instantiate("IXTELIXPlayer", Vector3.zero, Quaternion.identity, 0);
            isInit = true;
        }
    }

    #endregion
}

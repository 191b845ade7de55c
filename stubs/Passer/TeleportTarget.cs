// Stand-in for Passer.TeleportTarget (Humanoid Control, with the project's IXTELIX addition): teleports a humanoid onto this target.
using Passer.Humanoid;

namespace Passer
{
    public class TeleportTarget : UnityEngine.MonoBehaviour
    {
        public void IXTELIXTeleportToPosition(HumanoidControl aHumanoid)
        {
            aHumanoid.transform.position = transform.position;
            aHumanoid.transform.rotation = transform.rotation;
        }
    }
}

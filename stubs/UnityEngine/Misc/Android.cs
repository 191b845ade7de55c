// Stand-in for UnityEngine.Android.Permission (Unity engine): every permission counts as granted.
namespace UnityEngine.Android
{
    public struct Permission
    {
        public const string Camera = "android.permission.CAMERA";
        public const string Microphone = "android.permission.RECORD_AUDIO";

        public static bool HasUserAuthorizedPermission(string aPermission)
        {
            return true;
        }

        public static void RequestUserPermission(string aPermission)
        {
        }
    }
}

// Stand-in for Unity.Collections.LowLevel.Unsafe (Unity engine): the namespace, with UnsafeUtility.SizeOf over the runtime's own sizes.
namespace Unity.Collections.LowLevel.Unsafe
{
    public static class UnsafeUtility
    {
        public static int SizeOf<T>() where T : struct
        {
            return System.Runtime.CompilerServices.Unsafe.SizeOf<T>();
        }
    }
}

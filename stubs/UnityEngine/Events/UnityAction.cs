// Stand-in for UnityEngine.Events.UnityAction (Unity engine): the listener delegates.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 aArg0);
}

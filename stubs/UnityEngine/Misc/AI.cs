// Stand-in for UnityEngine.AI (Unity engine): the namespace, with a navigation agent that only keeps its destination; no navigation mesh exists.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination { get; set; }

        public bool SetDestination(Vector3 aTarget)
        {
            destination = aTarget;
            return true;
        }
    }
}

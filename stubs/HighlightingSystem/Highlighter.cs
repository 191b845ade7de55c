// Stand-in for HighlightingSystem.Highlighter (Highlighting System): remembers that the object was made an occluder; nothing is drawn.
using UnityEngine;

namespace HighlightingSystem
{
    public class Highlighter : MonoBehaviour
    {
        private bool mOccluder;

        public bool IsOccluder
        {
            get { return mOccluder; }
        }

        public void OccluderOn()
        {
            mOccluder = true;
        }
    }
}

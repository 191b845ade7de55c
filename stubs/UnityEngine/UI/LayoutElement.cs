// Stand-in for UnityEngine.UI.LayoutElement (Unity engine): the layout sizes it keeps (-1 = unset); no layout is computed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        public float minHeight = -1f;
    }
}

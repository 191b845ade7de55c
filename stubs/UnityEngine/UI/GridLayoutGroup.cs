// Stand-in for UnityEngine.UI.GridLayoutGroup (Unity engine): the grid settings it keeps; no layout is computed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize = new Vector2(100f, 100f);
        public int constraintCount = 2;
    }
}

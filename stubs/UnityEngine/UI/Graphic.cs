// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic (Unity engine): colour, material and raycast target of a UI element; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private Color mColor = Color.white;
        private Material mMaterial;
        private bool mRaycastTarget = true;

        public virtual Color color
        {
            get { return mColor; }
            set { mColor = value; }
        }

        public virtual Material material
        {
            get { return mMaterial; }
            set { mMaterial = value; }
        }

        public virtual bool raycastTarget
        {
            get { return mRaycastTarget; }
            set { mRaycastTarget = value; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}

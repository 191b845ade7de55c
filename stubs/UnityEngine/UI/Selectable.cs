// Stand-in for UnityEngine.UI.Selectable and ColorBlock (Unity engine): interactable state, target graphic, colours and selection.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor;

        public static ColorBlock defaultColorBlock
        {
            get
            {
                ColorBlock block = new ColorBlock();
                block.normalColor = Color.white;
                return block;
            }
        }
    }

    public class Selectable : UIBehaviour
    {
        private bool mInteractable = true;

        public Graphic targetGraphic;
        public ColorBlock colors = ColorBlock.defaultColorBlock;

        public bool interactable
        {
            get { return mInteractable; }
            set { mInteractable = value; }
        }

        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        /// <summary>
        /// Only the button's own flag counts here; Unity also gives false when a parent CanvasGroup
        /// blocks interaction.
        /// </summary>
        public virtual bool IsInteractable()
        {
            return mInteractable;
        }

        public virtual void Select()
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }
    }
}

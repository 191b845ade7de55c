// Stand-in for UnityEngine.EventSystems.EventSystem (Unity engine): the current event system and the selected object; no pointer is ever over the UI.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private GameObject mCurrentSelected;

        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject
        {
            get { return mCurrentSelected; }
        }

        public void SetSelectedGameObject(GameObject aSelected)
        {
            mCurrentSelected = aSelected;
        }

        public void SetSelectedGameObject(GameObject aSelected, BaseEventData aEventData)
        {
            mCurrentSelected = aSelected;
        }

        /// <summary>
        /// Always false in this stub, unlike Unity, which reports whether the pointer is over a UI
        /// object.
        /// </summary>
        public bool IsPointerOverGameObject()
        {
            return false;
        }

        private void OnEnable()
        {
            if (current == null)
            {
                current = this;
            }
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }
}

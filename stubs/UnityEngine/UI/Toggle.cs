// Stand-in for UnityEngine.UI.Toggle (Unity engine): isOn, whose change (in code or by a click) fires onValueChanged.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool mIsOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return mIsOn; }
            set
            {
                if (mIsOn == value)
                {
                    return;
                }
                mIsOn = value;
                onValueChanged.Invoke(mIsOn);
            }
        }

        /// <summary>
        /// The pointer data is ignored, so any button toggles here; Unity reacts only to the left
        /// button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData aEventData)
        {
            if (IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }
}

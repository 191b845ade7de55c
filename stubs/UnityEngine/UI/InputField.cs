// Stand-in for UnityEngine.UI.InputField (Unity engine): text whose change fires onValueChanged; ending an edit fires onEndEdit.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        private string mText = "";
        private bool mIsFocused;

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text
        {
            get { return mText; }
            set
            {
                string newText = value ?? "";
                if (newText == mText)
                {
                    return;
                }
                mText = newText;
                onValueChanged.Invoke(mText);
            }
        }

        public bool isFocused
        {
            get { return mIsFocused; }
        }

        public void ActivateInputField()
        {
            mIsFocused = true;
        }

        public void DeactivateInputField()
        {
            if (mIsFocused)
            {
                mIsFocused = false;
                onEndEdit.Invoke(mText);
            }
        }
    }
}

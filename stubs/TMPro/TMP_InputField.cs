// Stand-in for TMPro.TMP_InputField (TextMesh Pro): text whose change fires onValueChanged, onEndEdit, and the interactable state.
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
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
    }
}

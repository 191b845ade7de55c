// Stand-in for TMPro.TMP_Dropdown (TextMesh Pro): options and a value kept within them whose change fires onValueChanged.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Dropdown : Selectable
    {
        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [Serializable]
        public class OptionData
        {
            public string text;

            public OptionData(string aText)
            {
                text = aText;
            }
        }

        private int mValue;

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        public int value
        {
            get { return mValue; }
            set
            {
                if (value == mValue || options.Count == 0)
                {
                    return;
                }
                // Only the index is stored and the event fired; TextMesh Pro also refreshes the
                // shown caption.
                mValue = Mathf.Clamp(value, 0, options.Count - 1);
                onValueChanged.Invoke(mValue);
            }
        }
    }
}

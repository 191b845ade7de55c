// Stand-in for UnityEngine.UI.Dropdown (Unity engine): options, a value kept within them whose change fires onValueChanged, and the caption text.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [Serializable]
        public class OptionData
        {
            public string text;

            public OptionData()
            {
            }

            public OptionData(string aText)
            {
                text = aText;
            }
        }

        private int mValue;

        public Text captionText;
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
                mValue = Mathf.Clamp(value, 0, options.Count - 1);
                RefreshShownValue();
                onValueChanged.Invoke(mValue);
            }
        }

        public void AddOptions(List<OptionData> aOptions)
        {
            options.AddRange(aOptions);
            RefreshShownValue();
        }

        public void AddOptions(List<string> aOptions)
        {
            foreach (string option in aOptions)
            {
                options.Add(new OptionData(option));
            }
            RefreshShownValue();
        }

        public void RefreshShownValue()
        {
            if (captionText != null)
            {
                // An index past the end of options (the list shrank after value was set) shows ""
                // here, where Unity clamps it and shows the last option's text.
                captionText.text = mValue < options.Count ? options[mValue].text : "";
            }
        }
    }
}

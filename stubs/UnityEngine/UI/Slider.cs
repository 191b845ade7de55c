// Stand-in for UnityEngine.UI.Slider (Unity engine): value kept within minValue..maxValue (rounded with wholeNumbers); a change fires onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float mMinValue;
        private float mMaxValue = 1f;
        private bool mWholeNumbers;
        private float mValue;

        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue
        {
            get { return mMinValue; }
            set
            {
                mMinValue = value;
                Set(mValue);
            }
        }

        public float maxValue
        {
            get { return mMaxValue; }
            set
            {
                mMaxValue = value;
                Set(mValue);
            }
        }

        public bool wholeNumbers
        {
            get { return mWholeNumbers; }
            set
            {
                mWholeNumbers = value;
                Set(mValue);
            }
        }

        public float value
        {
            get { return mValue; }
            set { Set(value); }
        }

        private void Set(float aValue)
        {
            float newValue = Mathf.Clamp(aValue, mMinValue, mMaxValue);
            if (mWholeNumbers)
            {
                newValue = Mathf.Round(newValue);
            }
            if (newValue == mValue)
            {
                return;
            }
            mValue = newValue;
            onValueChanged.Invoke(mValue);
        }
    }
}

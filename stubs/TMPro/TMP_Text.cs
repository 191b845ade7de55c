// Stand-in for TMPro.TMP_Text, TextMeshPro and TextMeshProUGUI (TextMesh Pro): text, size and colour that are kept; nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        private string mText = "";
        private float mFontSize = 36;

        public virtual string text
        {
            get { return mText; }
            set { mText = value ?? ""; }
        }

        public float fontSize
        {
            get { return mFontSize; }
            set { mFontSize = value; }
        }
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}

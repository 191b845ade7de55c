// Stand-in for UnityEngine.UI.Text (Unity engine): a legacy UI text that keeps its text, font and size.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private string mText = "";

        public Font font;
        public int fontSize = 14;

        public virtual string text
        {
            get { return mText; }
            set { mText = value ?? ""; }
        }
    }
}

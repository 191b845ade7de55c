// Stand-in for UnityEngine.UI.Image (Unity engine): sprite, fill amount (kept within 0..1) and image type.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        private Sprite mSprite;
        private Sprite mOverrideSprite;
        private float mFillAmount = 1f;

        public Type type;

        public Sprite sprite
        {
            get { return mSprite; }
            set { mSprite = value; }
        }

        public Sprite overrideSprite
        {
            get { return mOverrideSprite != null ? mOverrideSprite : mSprite; }
            set { mOverrideSprite = value; }
        }

        public float fillAmount
        {
            get { return mFillAmount; }
            set { mFillAmount = Mathf.Clamp01(value); }
        }
    }
}

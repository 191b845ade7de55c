// Stand-in for UnityEngine.Light, LightType, LightShadows, Skybox, RenderSettings, QualitySettings, GL and Canvas (Unity engine): settings kept as set, nothing lit or drawn.
namespace UnityEngine
{
    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
        Area = 3
    }

    public enum LightShadows
    {
        None = 0,
        Hard = 1,
        Soft = 2
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public LightShadows shadows { get; set; } = LightShadows.None;
    }

    public class Skybox : Behaviour
    {
        public Material material { get; set; }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static Light sun { get; set; }
    }

    public static class QualitySettings
    {
        private static int mLevel = 5;

        /// <summary>
        /// These six names and the starting level 5 are fixed here; Unity takes them from the
        /// project's quality settings.
        /// </summary>
        public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        public static int antiAliasing { get; set; }
        public static int masterTextureLimit { get; set; }

        public static int globalTextureMipmapLimit
        {
            get { return masterTextureLimit; }
            set { masterTextureLimit = value; }
        }

        public static void SetQualityLevel(int aIndex)
        {
            mLevel = Mathf.Clamp(aIndex, 0, names.Length - 1);
        }

        /// <summary>
        /// aApplyExpensiveChanges is ignored; in Unity, false skips expensive changes such as
        /// anti-aliasing.
        /// </summary>
        public static void SetQualityLevel(int aIndex, bool aApplyExpensiveChanges)
        {
            SetQualityLevel(aIndex);
        }
    }

    // Immediate-mode drawing: the calls are accepted and nothing is drawn.
    public static class GL
    {
        public const int LINES = 1;

        public static void Begin(int aMode)
        {
        }

        public static void End()
        {
        }

        public static void Color(Color aColor)
        {
        }

        public static void Vertex3(float aX, float aY, float aZ)
        {
        }
    }

    public class Canvas : Behaviour
    {
    }
}

// Stand-in for UnityEngine.Material and Shader (Unity engine): named shaders and material properties kept by name, no GPU.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> mShaders = new Dictionary<string, Shader>();

        // Every name gives a shader (the same one each time), as if every shader were built in.
        public static Shader Find(string aName)
        {
            if (aName == null)
            {
                return null;
            }
            lock (mShaders)
            {
                if (!mShaders.TryGetValue(aName, out Shader lShader) || lShader == null)
                {
                    lShader = new Shader();
                    lShader.name = aName;
                    mShaders[aName] = lShader;
                }
                return lShader;
            }
        }
    }

    public class Material : Object
    {
        // Property tables are replaced, never changed in place, so a clone made by Instantiate can share them.
        private Dictionary<string, object> mProperties = new Dictionary<string, object>();
        private Shader mShader;
        private int mRenderQueue = -1;

        // The renderer that made this material as its own instance (Renderer.material).
        internal Renderer mInstanceOf;

        public Material() : this(Shader.Find("Standard"))
        {
        }

        public Material(Shader aShader)
        {
            mShader = aShader;
            name = aShader == null ? "" : aShader.name;
        }

        public Material(Material aSource)
        {
            mShader = aSource.mShader;
            mRenderQueue = aSource.mRenderQueue;
            mProperties = new Dictionary<string, object>(aSource.mProperties);
            name = aSource.name;
        }

        public Shader shader
        {
            get { return mShader; }
            set { mShader = value; }
        }

        public int renderQueue
        {
            // A negative queue reads as 2000 for every shader here, whereas Unity then takes the
            // queue from the material's shader, which need not be 2000.
            get { return mRenderQueue < 0 ? 2000 : mRenderQueue; }
            set { mRenderQueue = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get { return GetTextureScale("_MainTex"); }
            set { SetTextureScale("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        private Dictionary<string, object> Writable()
        {
            mProperties = new Dictionary<string, object>(mProperties);
            return mProperties;
        }

        private T Get<T>(string aName, T aDefault)
        {
            return mProperties.TryGetValue(aName, out object lValue) && lValue is T lTyped ? lTyped : aDefault;
        }

        public void SetColor(string aName, Color aValue) { Writable()[aName] = aValue; }
        public Color GetColor(string aName) { return Get(aName, Color.white); }
        public void SetFloat(string aName, float aValue) { Writable()[aName] = aValue; }
        public float GetFloat(string aName) { return Get(aName, 0f); }
        public void SetInt(string aName, int aValue) { Writable()[aName] = (float)aValue; }
        public int GetInt(string aName) { return (int)Get(aName, 0f); }
        public void SetTexture(string aName, Texture aValue) { Writable()[aName] = aValue; }
        public Texture GetTexture(string aName) { return Get<Texture>(aName, null); }
        public void SetTextureScale(string aName, Vector2 aValue) { Writable()[aName + "_ST.scale"] = aValue; }
        public Vector2 GetTextureScale(string aName) { return Get(aName + "_ST.scale", Vector2.one); }
        public void SetTextureOffset(string aName, Vector2 aValue) { Writable()[aName + "_ST.offset"] = aValue; }
        public Vector2 GetTextureOffset(string aName) { return Get(aName + "_ST.offset", Vector2.zero); }

        public bool SetPass(int aPass)
        {
            // Always true and nothing is set up; Unity's SetPass can return false, and then
            // nothing should be drawn.
            return true;
        }
    }
}

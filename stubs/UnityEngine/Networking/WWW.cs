// Stand-in for UnityEngine.WWW, WWWForm, AssetBundle and Caching (Unity engine): real HTTP calls to this machine through WebTransfer; images and asset bundles that arrive give blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    // Fields sent URL-encoded.
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();

        public void AddField(string aFieldName, string aValue)
        {
            mFields.Add(new KeyValuePair<string, string>(aFieldName, aValue ?? ""));
        }

        public void AddField(string aFieldName, int aValue)
        {
            AddField(aFieldName, aValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> lHeaders = new Dictionary<string, string>();
                lHeaders["Content-Type"] = "application/x-www-form-urlencoded";
                return lHeaders;
            }
        }

        public byte[] data
        {
            get
            {
                StringBuilder lOut = new StringBuilder();
                foreach (KeyValuePair<string, string> lField in mFields)
                {
                    lOut.Append(lOut.Length > 0 ? "&" : "").Append(WebUtility.UrlEncode(lField.Key)).Append('=').Append(WebUtility.UrlEncode(lField.Value));
                }
                return Encoding.UTF8.GetBytes(lOut.ToString());
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private WebReply mResponse;
        private Texture2D mTexture;
        private AssetBundle mBundle;

        public WWW(string aUrl) : this(aUrl, "GET", null, null)
        {
        }

        public WWW(string aUrl, WWWForm aForm) : this(aUrl, "POST", aForm.data, aForm.headers)
        {
        }

        private WWW(string aUrl, string aMethod, byte[] aBody, Dictionary<string, string> aHeaders)
        {
            url = aUrl;
            WebTransfer.Send(aMethod, aUrl, aBody, aHeaders, 0, aResponse => mResponse = aResponse);
        }

        public string url { get; private set; }
        public bool isDone { get { return mResponse != null; } }
        /// <summary>
        /// Jumps straight from 0 to 1 in this stub, unlike Unity, which reports the download's
        /// progress in between.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !isDone; } }

        public byte[] bytes { get { return mResponse == null ? new byte[0] : mResponse.Data; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        // "404 Not Found" for an HTTP error, the transport's message for a network error, else null.
        public string error
        {
            get
            {
                if (mResponse == null)
                {
                    return null;
                }
                if (mResponse.NetworkError != null)
                {
                    return mResponse.NetworkError;
                }
                return mResponse.Code >= 400 ? mResponse.Code + " " + mResponse.Reason : null;
            }
        }

        // A blank texture of the image's size (8 by 8 when no image arrived).
        public Texture2D texture
        {
            get
            {
                if (mTexture == null)
                {
                    mTexture = new Texture2D(8, 8);
                    LoadImageIntoTexture(mTexture);
                }
                return mTexture;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (mBundle == null && isDone && error == null && bytes.Length > 0)
                {
                    mBundle = AssetBundle.Placeholder(url);
                }
                return mBundle;
            }
        }

        public void LoadImageIntoTexture(Texture2D aTexture)
        {
            if (isDone)
            {
                aTexture.LoadImage(bytes);
            }
        }

        public void Dispose()
        {
        }
    }

    public class AssetBundle : Object
    {
        private static readonly List<AssetBundle> mLoaded = new List<AssetBundle>();

        // The bundle's one asset: a blank prefab named after the bundle, filled in by Engine.PrefabBuilder (called with the bundle's name).
        public Object mainAsset { get; private set; }

        internal static AssetBundle Placeholder(string aUrl)
        {
            Uri lUri = WebHosts.Parse(aUrl);
            string lName = Path.GetFileName(lUri == null ? aUrl : lUri.AbsolutePath);
            AssetBundle lBundle = new AssetBundle();
            lBundle.name = lName;
            GameObject lPrefab = new GameObject(lName, true, typeof(Transform));
            Engine.BuildPrefab(lName, lPrefab);
            lBundle.mainAsset = lPrefab;
            mLoaded.Add(lBundle);
            return lBundle;
        }

        public Object LoadAsset(string aName)
        {
            return LoadAsset(aName, typeof(Object));
        }

        public T LoadAsset<T>(string aName) where T : Object
        {
            return LoadAsset(aName, typeof(T)) as T;
        }

        /// <summary>
        /// The name is ignored in this stub, so any name gives the main asset when its type fits,
        /// whereas Unity gives null for a name not in the bundle.
        /// </summary>
        public Object LoadAsset(string aName, Type aType)
        {
            return mainAsset != null && aType.IsInstanceOfType(mainAsset) ? mainAsset : null;
        }

        public void Unload(bool aUnloadAllLoadedObjects)
        {
            if (aUnloadAllLoadedObjects && mainAsset != null)
            {
                DestroyImmediate(mainAsset);
            }
            mLoaded.Remove(this);
            DestroyImmediate(this);
        }

        public static void UnloadAllAssetBundles(bool aUnloadAllObjects)
        {
            foreach (AssetBundle lBundle in mLoaded.ToArray())
            {
                lBundle.Unload(aUnloadAllObjects);
            }
        }
    }

    public static class Caching
    {
        /// <summary>
        /// Deletes nothing and always returns true in this stub; Unity clears the cached asset
        /// bundles and returns false when a cached bundle is in use.
        /// </summary>
        public static bool ClearCache()
        {
            return true;
        }
    }
}

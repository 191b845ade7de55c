using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;

public class AssetLoader : MonoBehaviour
{
	public enum Size
	{
		SIZE_256 = 1,
		SIZE_512,
		SIZE_1024,
		SIZE_2048
	}

	private static AssetLoader mInstance;

	private Action mBatchLoadedCallback;
	private int mNbrDownloading;
	private Dictionary<string, AssetBundle> mBundleCache;

	private Dictionary<string, Texture2D> mLoadedImages;
	private Dictionary<string, int> mLoadedImageCount;

	private List<string> mLoadingUrls;
	private List<string> mLoadingImages;

	public Texture2D loadedTexture256;
	public Texture2D loadedTexture512;
	public Texture2D loadedTexture1024;
	public Texture2D loadedTexture2048;
	public Texture2D placeHolderTexture;
	
	public TextMeshProUGUI tmpDebug;

	private List<string> loadedUrls = new List<string>();

	public bool saveImages;

	public static AssetLoader Instance
	{
		get { return mInstance; }
	}


	public event AssetLoaderEvent OnAssetBundleLoaded;


	private void Awake()
	{
		mInstance = this;
		mLoadingUrls = new List<string>();
		mLoadingImages = new List<string>();
		mLoadedImages = new Dictionary<string, Texture2D>();
		mLoadedImageCount = new Dictionary<string, int>();
	}

	public GameObject GetObject(string aBundleURL, int aVersion)
	{
		if (mBundleCache.ContainsKey(aBundleURL))
		{
			if (mBundleCache[aBundleURL] != null && mBundleCache[aBundleURL].mainAsset != null)
			{
				return Instantiate(mBundleCache[aBundleURL].mainAsset) as GameObject;
			}

			return null;
		}
		else
		{
			if (mLoadingUrls.Contains(aBundleURL))
			{
				return null;
			}
			else
			{
				StartCoroutine(LoadAsset(aBundleURL, aVersion));
				return null;
			}
		}
	}

	public void ApplyImageToTexture(string aTextureURL, AbstractObjectLogic aObjectToApplyTo, Action aTextureAppliedCallback)
	{
		if (mLoadedImages.ContainsKey(aTextureURL))
		{
			aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = mLoadedImages[aTextureURL];
			mLoadedImageCount[aTextureURL]++;
			if (aTextureAppliedCallback != null)
			{
				aTextureAppliedCallback();
			}
		}
		else if (mLoadingImages.Contains(aTextureURL))
		{
			StartCoroutine(WaitForLoadingTexture(aTextureURL, aObjectToApplyTo, aTextureAppliedCallback));
		}
		else
		{
			StartCoroutine(LoadImage(aTextureURL, aObjectToApplyTo, aTextureAppliedCallback));
		}
	}


	public void ApplyImageToTexture(string aTextureURL, GameObject aObjectToApplyTo, Action aTextureAppliedCallback)
	{
		if (mLoadedImages.ContainsKey(aTextureURL))
		{
			aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = mLoadedImages[aTextureURL];
			mLoadedImageCount[aTextureURL]++;
			if (aTextureAppliedCallback != null)
			{
				aTextureAppliedCallback();
			}
		}
		else if (mLoadingImages.Contains(aTextureURL))
		{
			StartCoroutine(WaitForLoadingTexture(aTextureURL, aObjectToApplyTo, aTextureAppliedCallback));
		}
		else
		{
			StartCoroutine(LoadImage(aTextureURL, aObjectToApplyTo, aTextureAppliedCallback));
		}
	}


	private IEnumerator WaitForLoadingTexture(string aTextureURL, AbstractObjectLogic aObjectToApplyTo, Action aTextureAppliedCallback)
	{
		while (!mLoadedImages.ContainsKey(aTextureURL))
		{
			yield return 0;
		}

		aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = mLoadedImages[aTextureURL];
		mLoadedImageCount[aTextureURL]++;

		if (aTextureAppliedCallback != null)
		{
			aTextureAppliedCallback();
		}
	}

	private IEnumerator WaitForLoadingTexture(string aTextureURL, GameObject aObjectToApplyTo, Action aTextureAppliedCallback)
	{
		while (!mLoadedImages.ContainsKey(aTextureURL))
		{
			if (!mLoadingImages.Contains(aTextureURL))
			{
				// The load ended without an image (not found): no texture, as its own request gets.
				aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = null;
				if (aTextureAppliedCallback != null)
				{
					aTextureAppliedCallback();
				}
				yield break;
			}
			yield return 0;
		}

		aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = mLoadedImages[aTextureURL];
		mLoadedImageCount[aTextureURL]++;

		if (aTextureAppliedCallback != null)
		{
			aTextureAppliedCallback();
		}
	}

	private IEnumerator LoadImage(string aTextureURL, AbstractObjectLogic aObjectToApplyTo, Action aTextureAppliedCallback)
	{
		mLoadingImages.Add(aTextureURL);

		using (WWW www = new WWW(aTextureURL))
		{
			yield return www;
			Texture2D image = GetTexureSize(aTextureURL);
			www.LoadImageIntoTexture(image);
			var newTexture = Instantiate(image);

			if (!mLoadedImages.ContainsKey(aTextureURL))
			{
				mLoadedImages.Add(aTextureURL, newTexture);
				mLoadedImageCount.Add(aTextureURL, 1);
			}
			else
			{
				mLoadedImageCount[aTextureURL]++;
			}
            mLoadingImages.Remove(aTextureURL);

			aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = newTexture;
		}

		if (aTextureAppliedCallback != null)
		{
			aTextureAppliedCallback();
		}
	}

    private Texture2D GetTexureSize(string url)
    {
        if (url.Contains("Booth_Pamphlet_Rack"))
            { return loadedTexture256;}

        if (url.Contains("Booth_Table"))
            { return loadedTexture256; }

        if (url.Contains("TV_Stand"))
            { return loadedTexture256; }

        if (url.Contains("Booth_Stand"))
            { return loadedTexture256; }

        if (url.Contains("Backdrop_Small"))
            { return loadedTexture256; }

        if (url.Contains("Backdrop_Large"))
            { return loadedTexture512; }

        return loadedTexture1024;
    }

	private IEnumerator LoadImage(string aTextureURL, GameObject aObjectToApplyTo, Action aTextureAppliedCallback)
	{
		mLoadingImages.Add(aTextureURL);

		using (WWW www = new WWW(aTextureURL))
		{
			yield return www;
			if (www.error == "404 Not Found")
			{

				aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = null;
				if (aTextureAppliedCallback != null)
				{
					aTextureAppliedCallback();
				}
				mLoadingImages.Remove(aTextureURL);
				yield break;
			}
			Texture2D image = GetTexureSize(aTextureURL);
			www.LoadImageIntoTexture(image);
			var newTexture = Instantiate(image);

			saveImages = true;
			if (saveImages)
			{
				if (!mLoadedImages.ContainsKey(aTextureURL))
				{
					mLoadedImages.Add(aTextureURL, newTexture);
					mLoadedImageCount.Add(aTextureURL, 1);
				}
				else
				{
					mLoadedImageCount[aTextureURL]++;
				}
			}

			mLoadingImages.Remove(aTextureURL);
			aObjectToApplyTo.GetComponent<Renderer>().material.mainTexture = newTexture;
		}

		if (aTextureAppliedCallback != null)
		{
			aTextureAppliedCallback();
		}
	}

	public void RemoveImage(string aTextureURL)
	{
		if (mLoadedImageCount.ContainsKey(aTextureURL))
		{
			if (mLoadedImageCount[aTextureURL] == 1)
			{
				Destroy(mLoadedImages[aTextureURL]);
				mLoadedImages.Remove(aTextureURL);
				mLoadedImageCount.Remove(aTextureURL);
			}
			else
			{
				mLoadedImageCount[aTextureURL]--;
			}


			return;
		}
	}

	private IEnumerator LoadAsset(string aBundleURL, int aVersion)
	{

		mLoadingUrls.Add(aBundleURL);
		mNbrDownloading++;
		string suffix = "";
#if UNITY_WEBGL
		suffix = "_web.unity3D";
#elif UNITY_STANDALONE_WIN
		suffix = "_standalone.unity3D";
#endif
		Uri bundleAssetsUri;

		bundleAssetsUri = new Uri(aBundleURL.ToLower().Replace(".unity3d", suffix));

		UnityWebRequest uwr = UnityWebRequestAssetBundle.GetAssetBundle(bundleAssetsUri);

		yield return uwr.SendWebRequest();
		mNbrDownloading--;


		AssetBundle mirarexAssets = DownloadHandlerAssetBundle.GetContent(uwr);
		if (!mBundleCache.ContainsKey(aBundleURL))
		{
			mBundleCache.Add(aBundleURL, mirarexAssets);
		}

		mLoadingUrls.Remove(aBundleURL);
		loadedUrls.Add(aBundleURL);
		if (OnAssetBundleLoaded != null && mirarexAssets != null)
		{
			OnAssetBundleLoaded(aBundleURL, mirarexAssets);
		}
	}

	public void LoadAssetBatch(List<CustomAssetInfos> aAssetBatch, Action aCallback)
	{
		mBatchLoadedCallback = aCallback;
		foreach (CustomAssetInfos info in aAssetBatch)
		{
			if (!mBundleCache.ContainsKey(info.URL))
			{
				StartCoroutine(LoadAsset(info.URL, info.Version));
			}
		}

		StartCoroutine(WatchEndAssetBatchLoad());
	}

	private IEnumerator WatchEndAssetBatchLoad()
	{
		while (mNbrDownloading > 0)
		{
			yield return new WaitForSeconds(0.5f);
		}

		if (mBatchLoadedCallback != null)
		{
			mBatchLoadedCallback();
		}
	}

	private void Start()
	{
		mBundleCache = new Dictionary<string, AssetBundle>();
	}

	void OnDestroy()
    {
		for(int i = 0; i < loadedUrls.Count; ++i)
        {
			if(mBundleCache[loadedUrls[i]] != null)
            {
				mBundleCache[loadedUrls[i]].Unload(true);
            }
        }
		mBundleCache.Clear();
		loadedUrls.Clear();
		AssetBundle.UnloadAllAssetBundles(true);
		Caching.ClearCache();
    }

	public bool IsLoading
	{
		get { return mNbrDownloading != 0; }
	}

	public bool AlreadyLoaded(string aURL)
	{
		return mBundleCache.ContainsKey(aURL);
	}

	public int GetLoadingUrlCount()
	{
		return mLoadingUrls.Count;
	}

	public int GetLoadedImgCount()
	{
		return mLoadingImages.Count;
	}

	public void SaveOrClearImages()
	{
		saveImages = !saveImages;
	}

}

// Stand-in for UnityEngine.Networking.UnityWebRequest and its handlers (Unity engine): real HTTP calls to this machine through WebTransfer; images and asset bundles that arrive give blank placeholders.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace UnityEngine.Networking
{
    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }

        public void Dispose()
        {
        }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] aData)
        {
            data = aData;
        }
    }

    public class DownloadHandler : IDisposable
    {
        private byte[] mData;

        public bool isDone { get; private set; }
        public byte[] data { get { return mData; } }
        public string text { get { return mData == null ? "" : Encoding.UTF8.GetString(mData); } }

        internal virtual void Receive(UnityWebRequest aRequest, byte[] aData)
        {
            mData = aData;
            isDone = true;
        }

        public void Dispose()
        {
        }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        private Texture2D mTexture;

        public DownloadHandlerTexture()
        {
        }

        // A blank texture of the image's size; null when no image arrived.
        public Texture2D texture { get { return mTexture; } }

        internal override void Receive(UnityWebRequest aRequest, byte[] aData)
        {
            Texture2D lTexture = new Texture2D(2, 2);
            mTexture = lTexture.LoadImage(aData) ? lTexture : null;
            base.Receive(aRequest, aData);
        }

        /// <summary>
        /// Gives null when the request's handler is not a DownloadHandlerTexture, unlike Unity,
        /// which throws InvalidOperationException.
        /// </summary>
        public static Texture2D GetContent(UnityWebRequest aRequest)
        {
            return aRequest.downloadHandler is DownloadHandlerTexture lHandler ? lHandler.texture : null;
        }
    }

    public class DownloadHandlerAssetBundle : DownloadHandler
    {
        private readonly string mUrl;
        private bool mArrived;
        private AssetBundle mBundle;

        /// <summary>
        /// The CRC is ignored in this stub; Unity checks a nonzero CRC against the downloaded
        /// bundle and fails the load on a mismatch.
        /// </summary>
        public DownloadHandlerAssetBundle(string aUrl, uint aCrc)
        {
            mUrl = aUrl;
        }

        // A placeholder bundle named after the file, made on first use; null when the download failed or was empty.
        public AssetBundle assetBundle
        {
            get
            {
                if (mBundle == null && mArrived)
                {
                    mArrived = false;
                    mBundle = AssetBundle.Placeholder(mUrl);
                }
                return mBundle;
            }
        }

        internal override void Receive(UnityWebRequest aRequest, byte[] aData)
        {
            mArrived = aRequest.responseCode >= 200 && aRequest.responseCode < 300 && aData != null && aData.Length > 0;
            base.Receive(aRequest, aData);
        }

        /// <summary>
        /// Gives null when the request's handler is not a DownloadHandlerAssetBundle, unlike Unity,
        /// which throws InvalidOperationException.
        /// </summary>
        public static AssetBundle GetContent(UnityWebRequest aRequest)
        {
            return aRequest.downloadHandler is DownloadHandlerAssetBundle lHandler ? lHandler.assetBundle : null;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest aRequest)
        {
            webRequest = aRequest;
        }

        public UnityWebRequest webRequest { get; private set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";

        private readonly Dictionary<string, string> mHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private UnityWebRequestAsyncOperation mOperation;

        public UnityWebRequest(string aUrl) : this(aUrl, kHttpVerbGET, null, null)
        {
        }

        public UnityWebRequest(string aUrl, string aMethod, DownloadHandler aDownloadHandler, UploadHandler aUploadHandler)
        {
            url = aUrl;
            method = aMethod;
            downloadHandler = aDownloadHandler;
            uploadHandler = aUploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        // Seconds; 0 waits for ever.
        public int timeout { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }

        public static UnityWebRequest Get(string aUrl)
        {
            return new UnityWebRequest(aUrl, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        }

        public static UnityWebRequest Get(Uri aUri)
        {
            return Get(aUri.AbsoluteUri);
        }

        // The string is sent URL-encoded as a form body, as the engine does.
        public static UnityWebRequest Post(string aUrl, string aPostData)
        {
            byte[] lBody = Encoding.UTF8.GetBytes(WebUtility.UrlEncode(aPostData ?? ""));
            return Post(aUrl, lBody, "application/x-www-form-urlencoded");
        }

        public static UnityWebRequest Post(string aUrl, WWWForm aForm)
        {
            UnityWebRequest lRequest = Post(aUrl, aForm.data, null);
            foreach (KeyValuePair<string, string> lHeader in aForm.headers)
            {
                lRequest.SetRequestHeader(lHeader.Key, lHeader.Value);
            }
            return lRequest;
        }

        private static UnityWebRequest Post(string aUrl, byte[] aBody, string aContentType)
        {
            UploadHandlerRaw lUpload = new UploadHandlerRaw(aBody);
            lUpload.contentType = aContentType;
            return new UnityWebRequest(aUrl, kHttpVerbPOST, new DownloadHandlerBuffer(), lUpload);
        }

        public void SetRequestHeader(string aName, string aValue)
        {
            mHeaders[aName] = aValue;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (mOperation != null)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin sending the request again");
            }
            mOperation = new UnityWebRequestAsyncOperation(this);
            Dictionary<string, string> lHeaders = new Dictionary<string, string>(mHeaders, StringComparer.OrdinalIgnoreCase);
            byte[] lBody = uploadHandler == null ? null : uploadHandler.data;
            if (lBody != null && !lHeaders.ContainsKey("Content-Type"))
            {
                lHeaders["Content-Type"] = uploadHandler.contentType ?? "application/octet-stream";
            }
            WebTransfer.Send(method, url, lBody, lHeaders, timeout, Finish);
            return mOperation;
        }

        private void Finish(WebReply aResponse)
        {
            if (aResponse.NetworkError != null)
            {
                isNetworkError = true;
                error = aResponse.NetworkError;
            }
            else
            {
                responseCode = aResponse.Code;
                if (responseCode >= 400)
                {
                    isHttpError = true;
                    error = "HTTP/1.1 " + responseCode + " " + aResponse.Reason;
                }
                if (downloadHandler != null)
                {
                    downloadHandler.Receive(this, aResponse.Data);
                }
            }
            isDone = true;
            mOperation.SetDone();
        }

        public void Dispose()
        {
        }
    }

    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string aUrl)
        {
            return new UnityWebRequest(aUrl, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAssetBundle(aUrl, 0), null);
        }

        public static UnityWebRequest GetAssetBundle(Uri aUri)
        {
            return GetAssetBundle(aUri.AbsoluteUri);
        }
    }
}

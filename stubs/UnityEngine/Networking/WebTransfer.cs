// Stand-in for the engine's HTTP transport (Unity engine, behind UnityWebRequest and WWW): real HTTP calls with HttpClient, only to this machine; the code's host names are mapped to WebHosts.Target.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    // Points the hosts that the code names at the web stand-in on this machine.
    public static class WebHosts
    {
        public const string TargetVariable = "STANDIN_WEB_URL";

        private static readonly string[] mMappedHosts = { "conference.example", "expo-content.example", "media.example", "www.events.example", "assets.example" };
        private static string mTarget;

        // Base URL of the web stand-in, e.g. http://127.0.0.1:5080; by default the STANDIN_WEB_URL environment variable.
        public static string Target
        {
            get { return mTarget ?? Environment.GetEnvironmentVariable(TargetVariable); }
            set { mTarget = value; }
        }

        // The URL with a mapped host (or localhost:8080) replaced by Target, path and query kept; any other URL unchanged.
        public static string Map(string aUrl)
        {
            Uri lUri = Parse(aUrl);
            string lTarget = Target;
            if (lUri == null || string.IsNullOrEmpty(lTarget))
            {
                return aUrl;
            }
            string lHost = lUri.Host.ToLowerInvariant();
            bool lMapped = Array.IndexOf(mMappedHosts, lHost) >= 0 || (lHost == "localhost" && lUri.Port == 8080);
            return lMapped ? lTarget.TrimEnd('/') + lUri.PathAndQuery : aUrl;
        }

        internal static Uri Parse(string aUrl)
        {
            if (string.IsNullOrEmpty(aUrl))
            {
                return null;
            }
            if (!aUrl.Contains("://"))
            {
                aUrl = "http://" + aUrl;
            }
            return Uri.TryCreate(aUrl, UriKind.Absolute, out Uri lUri) && (lUri.Scheme == "http" || lUri.Scheme == "https") ? lUri : null;
        }

        // The mapped URL when it may be called (Target set, host this machine), else null.
        internal static Uri Allowed(string aUrl)
        {
            if (string.IsNullOrEmpty(Target))
            {
                return null;
            }
            Uri lUri = Parse(Map(aUrl));
            if (lUri == null)
            {
                return null;
            }
            string lHost = lUri.Host.ToLowerInvariant();
            return lHost == "127.0.0.1" || lHost == "localhost" ? lUri : null;
        }
    }

    // What came back from one HTTP call: a status line and body, or a network error.
    internal sealed class WebReply
    {
        public long Code;
        public string Reason;
        public byte[] Data = new byte[0];
        public string NetworkError;
    }

    internal static class WebTransfer
    {
        public const string CannotConnect = "Cannot connect to destination host";

        private static readonly HttpClient mClient = new HttpClient(new SocketsHttpHandler { UseProxy = false, AllowAutoRedirect = false }) { Timeout = Timeout.InfiniteTimeSpan };

        // Runs the call on a background task and hands the response to aDone on the player loop's thread.
        public static void Send(string aMethod, string aUrl, byte[] aBody, Dictionary<string, string> aHeaders, int aTimeoutSeconds, Action<WebReply> aDone)
        {
            Engine.BeginWork();
            Task.Run(async () =>
            {
                WebReply lResponse;
                try
                {
                    lResponse = await Fetch(aMethod, aUrl, aBody, aHeaders, aTimeoutSeconds);
                }
                catch (Exception lException)
                {
                    lResponse = new WebReply { NetworkError = lException is OperationCanceledException ? "Request timeout" : CannotConnect };
                }
                Engine.RunOnMainThread(() => aDone(lResponse));
                Engine.EndWork();
            });
        }

        private static async Task<WebReply> Fetch(string aMethod, string aUrl, byte[] aBody, Dictionary<string, string> aHeaders, int aTimeoutSeconds)
        {
            using CancellationTokenSource lCancel = aTimeoutSeconds > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(aTimeoutSeconds)) : new CancellationTokenSource();
            string lUrl = aUrl;
            // Redirects are followed here, so that each new location is checked too.
            for (int lHops = 0; lHops < 32; lHops++)
            {
                Uri lUri = WebHosts.Allowed(lUrl);
                if (lUri == null)
                {
                    return new WebReply { NetworkError = CannotConnect };
                }
                using HttpRequestMessage lRequest = new HttpRequestMessage(new HttpMethod(aMethod), lUri);
                if (aBody != null)
                {
                    lRequest.Content = new ByteArrayContent(aBody);
                }
                if (aHeaders != null)
                {
                    foreach (KeyValuePair<string, string> lHeader in aHeaders)
                    {
                        if (!lRequest.Headers.TryAddWithoutValidation(lHeader.Key, lHeader.Value) && lRequest.Content != null)
                        {
                            lRequest.Content.Headers.Remove(lHeader.Key);
                            lRequest.Content.Headers.TryAddWithoutValidation(lHeader.Key, lHeader.Value);
                        }
                    }
                }
                using HttpResponseMessage lReply = await mClient.SendAsync(lRequest, lCancel.Token);
                int lCode = (int)lReply.StatusCode;
                if (lCode >= 300 && lCode < 400 && lReply.Headers.Location != null)
                {
                    lUrl = new Uri(lUri, lReply.Headers.Location).AbsoluteUri;
                    if (lCode == 303 || ((lCode == 301 || lCode == 302) && aMethod == "POST"))
                    {
                        aMethod = "GET";
                        aBody = null;
                    }
                    continue;
                }
                WebReply lResponse = new WebReply();
                lResponse.Code = lCode;
                lResponse.Reason = string.IsNullOrEmpty(lReply.ReasonPhrase) ? ((HttpStatusCode)lCode).ToString() : lReply.ReasonPhrase;
                lResponse.Data = await lReply.Content.ReadAsByteArrayAsync(lCancel.Token);
                return lResponse;
            }
            return new WebReply { NetworkError = "Redirect limit exceeded" };
        }
    }
}

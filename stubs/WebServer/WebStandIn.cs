// Stand-in for the web servers the scripts call (scene store, lift-plan store, attendee sign-in, booth layout, event calls, content, capture upload): one small HTTP server on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public class WebStandIn : IDisposable
{
    public const string UrlVariable = "STANDIN_WEB_URL";

    // One POST the server kept: Text is the body (URL-decoded when it was sent URL-encoded without fields),
    // Form the posted fields (null when the body is not a form), Image the posted PNG (imageCapture field or raw image body).
    public class Posted
    {
        public string Path;
        public string Text;
        public Dictionary<string, string> Form;
        public byte[] Image;
    }

    private HttpListener mListener;
    private bool mSetEnvironment;
    private readonly List<Posted> mPosts = new List<Posted>();
    private readonly object mLock = new object();

    public string Url { get; private set; }
    public string DataFolder { get; private set; }
    public string StoreFolder { get; private set; }

    public static WebStandIn Start(string aDataFolder = null, int aPort = 0, bool aSetEnvironment = false, string aStoreFolder = null)
    {
        WebStandIn server = new WebStandIn();
        server.DataFolder = aDataFolder ?? FindDefaultDataFolder();
        server.StoreFolder = aStoreFolder ?? Path.Combine(Path.GetTempPath(), "standin-web-store");
        for (int attempt = 0; server.mListener == null; attempt++)
        {
            int port = aPort != 0 ? aPort : FreePort();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            try
            {
                listener.Start();
                server.mListener = listener;
                server.Url = "http://127.0.0.1:" + port;
            }
            catch (HttpListenerException)
            {
                listener.Close();
                if (aPort != 0 || attempt >= 10)
                {
                    throw;
                }
            }
        }
        if (aSetEnvironment)
        {
            server.mSetEnvironment = true;
            Environment.SetEnvironmentVariable(UrlVariable, server.Url);
        }
        Task.Run(server.Listen);
        return server;
    }

    public void Dispose()
    {
        mListener.Close();
        if (mSetEnvironment && Environment.GetEnvironmentVariable(UrlVariable) == Url)
        {
            Environment.SetEnvironmentVariable(UrlVariable, null);
        }
    }

    // What the scene store keeps under the name (the base64 scenedata, as sceneload answers it), or null.
    public string GetScene(string aName)
    {
        lock (mLock)
        {
            string file = SceneFile(aName);
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }
    }

    // Every kept POST whose path starts with aPathPrefix (case-insensitive), in arrival order.
    public IReadOnlyList<Posted> Posts(string aPathPrefix = "/")
    {
        lock (mLock)
        {
            return mPosts.FindAll(p => p.Path.StartsWith(aPathPrefix, StringComparison.OrdinalIgnoreCase));
        }
    }

    private static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    private static string FindDefaultDataFolder()
    {
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
        {
            for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "Program.sln")))
                {
                    return Path.Combine(dir.FullName, "stubs", "WebServer", "Data");
                }
            }
        }
        return null;
    }

    private async Task Listen()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = await mListener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            _ = Task.Run(() => Handle(context));
        }
    }

    private void Handle(HttpListenerContext aContext)
    {
        HttpListenerRequest request = aContext.Request;
        HttpListenerResponse response = aContext.Response;
        int status = 200;
        string type = "text/plain; charset=utf-8";
        byte[] answer;
        try
        {
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            string lower = path.ToLowerInvariant();
            MemoryStream body = new MemoryStream();
            request.InputStream.CopyTo(body);
            if (request.HttpMethod == "POST")
            {
                answer = HandlePost(path, lower, request.ContentType ?? "", body.ToArray());
            }
            else if (lower == "/liftplan/get")
            {
                answer = ReadDataFile("liftplan.txt");
            }
            else if (lower.StartsWith("/api/attendeeinfo/"))
            {
                answer = Encoding.UTF8.GetBytes(FindAttendee(path.Substring("/api/attendeeinfo/".Length)));
                type = "application/json; charset=utf-8";
                // Anyone not in attendees.json gets an error status and an error page.
                if (answer.Length == 0)
                {
                    status = 404;
                    answer = Encoding.UTF8.GetBytes("Not found: " + path);
                    type = "text/plain; charset=utf-8";
                }
            }
            else if (lower == "/api/booths/conference/1")
            {
                answer = ReadDataFile("booths.json");
                type = "application/json; charset=utf-8";
            }
            else
            {
                string file = (lower.StartsWith("/content/") || lower.StartsWith("/upload/")) ? FindDataFile(path) : null;
                if (file == null)
                {
                    status = 404;
                    answer = Encoding.UTF8.GetBytes("Not found: " + path);
                }
                else
                {
                    answer = File.ReadAllBytes(file);
                    type = ContentType(file);
                }
            }
        }
        catch (Exception e)
        {
            status = 500;
            answer = Encoding.UTF8.GetBytes(e.Message);
        }
        try
        {
            // One request per connection: the listener can drop a reused connection when several callers post at once.
            response.KeepAlive = false;
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = answer.Length;
            response.OutputStream.Write(answer, 0, answer.Length);
            response.Close();
        }
        catch (Exception)
        {
            // The caller went away or the server was stopped.
        }
    }

    private byte[] HandlePost(string aPath, string aLower, string aContentType, byte[] aBody)
    {
        Dictionary<string, string> form = ReadForm(aContentType, aBody);
        if (aLower == "/liftplantest/scenesave.php")
        {
            lock (mLock)
            {
                Directory.CreateDirectory(Path.Combine(StoreFolder, "scenes"));
                File.WriteAllText(SceneFile(form["scenename"]), form["scenedata"]);
            }
            return new byte[0];
        }
        if (aLower == "/liftplantest/sceneload.php")
        {
            return Encoding.UTF8.GetBytes(GetScene(form["scenename"]) ?? "");
        }
        Posted posted = new Posted();
        posted.Path = aPath;
        posted.Form = form;
        posted.Text = aContentType.StartsWith("application/x-www-form-urlencoded") && form == null
            ? WebUtility.UrlDecode(Encoding.UTF8.GetString(aBody))
            : Encoding.UTF8.GetString(aBody);
        if (form != null && form.ContainsKey("imageCapture"))
        {
            posted.Image = Convert.FromBase64String(form["imageCapture"]);
        }
        lock (mLock)
        {
            mPosts.Add(posted);
            if (posted.Image != null)
            {
                Directory.CreateDirectory(Path.Combine(StoreFolder, "captures"));
                File.WriteAllBytes(Path.Combine(StoreFolder, "captures", "capture" + mPosts.Count + ".png"), posted.Image);
            }
        }
        return new byte[0];
    }

    // Fields of a URL-encoded (name=value&...) form body; null when the body is not a form.
    private static Dictionary<string, string> ReadForm(string aContentType, byte[] aBody)
    {
        string text = Encoding.UTF8.GetString(aBody);
        if (!aContentType.StartsWith("application/x-www-form-urlencoded") || !text.Contains('='))
        {
            return null;
        }
        Dictionary<string, string> fields = new Dictionary<string, string>();
        foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int equals = pair.IndexOf('=');
            string name = equals < 0 ? pair : pair.Substring(0, equals);
            fields[WebUtility.UrlDecode(name)] = equals < 0 ? "" : WebUtility.UrlDecode(pair.Substring(equals + 1));
        }
        return fields;
    }

    private string SceneFile(string aName)
    {
        return Path.Combine(StoreFolder, "scenes", Uri.EscapeDataString(aName) + ".txt");
    }

    private byte[] ReadDataFile(string aName)
    {
        string file = FindDataFile(aName);
        return file == null ? new byte[0] : File.ReadAllBytes(file);
    }

    // The data file at the relative path, matching each part case-insensitively (the code lower-cases bundle URLs), or null.
    private string FindDataFile(string aRelative)
    {
        string current = DataFolder;
        if (current == null)
        {
            return null;
        }
        foreach (string part in aRelative.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            if (part == ".." || !Directory.Exists(current))
            {
                return null;
            }
            string next = Path.Combine(current, part);
            if (!File.Exists(next) && !Directory.Exists(next))
            {
                next = Array.Find(Directory.GetFileSystemEntries(current), e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
                if (next == null)
                {
                    return null;
                }
            }
            current = next;
        }
        return File.Exists(current) ? current : null;
    }

    // The attendee in attendees.json with this email and code, as the UserInfo fields (Email and Code left out); "" for anyone else.
    private string FindAttendee(string aEmailAndCode)
    {
        string[] parts = aEmailAndCode.Split('/');
        byte[] data = ReadDataFile("attendees.json");
        if (parts.Length != 2 || data.Length == 0)
        {
            return "";
        }
        foreach (JsonNode attendee in JsonNode.Parse(data).AsArray())
        {
            if (string.Equals(attendee["Email"]?.ToString(), parts[0], StringComparison.OrdinalIgnoreCase)
                && attendee["Code"]?.ToString() == parts[1])
            {
                JsonObject info = attendee.DeepClone().AsObject();
                info.Remove("Email");
                info.Remove("Code");
                return info.ToJsonString();
            }
        }
        return "";
    }

    private static string ContentType(string aFile)
    {
        switch (Path.GetExtension(aFile).ToLowerInvariant())
        {
            case ".png":
                return "image/png";
            case ".jpg":
                return "image/jpeg";
            case ".mp4":
                return "video/mp4";
            case ".json":
                return "application/json; charset=utf-8";
            default:
                return "application/octet-stream";
        }
    }
}

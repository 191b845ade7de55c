// Stand-in for UnityEngine.TextAsset, ScriptableObject and Resources (Unity engine): placeholder assets found in the repository's Resources folders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string mText;
        private readonly byte[] mBytes;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string aText)
        {
            mText = aText;
            mBytes = System.Text.Encoding.UTF8.GetBytes(aText);
        }

        internal TextAsset(string aText, byte[] aBytes)
        {
            mText = aText;
            mBytes = aBytes;
        }

        public string text { get { return mText; } }
        public byte[] bytes { get { return mBytes; } }

        public override string ToString()
        {
            return mText;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type aType)
        {
            ScriptableObject lObject = (ScriptableObject)Activator.CreateInstance(aType, true);
            MessagesOf(lObject, "Awake");
            MessagesOf(lObject, "OnEnable");
            return lObject;
        }

        private static void MessagesOf(ScriptableObject aObject, string aName)
        {
            System.Reflection.MethodInfo lMethod = Messages.FindNoArgs(aObject.GetType(), aName);
            if (lMethod != null)
            {
                Engine.Call(aObject, lMethod, null);
            }
        }
    }

    public static class Resources
    {
        private static readonly string[] sImageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".gif", ".bmp", ".tif", ".tiff", ".exr", ".hdr" };
        private static readonly string[] sAudioExtensions = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };
        private static readonly string[] sTextExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml", ".md" };
        private static readonly Dictionary<string, List<Object>> sCache = new Dictionary<string, List<Object>>();
        private static List<string> sFolders;
        private static bool sRootSearched;
        private static string sRoot;

        // The folder that holds Program.sln, found by walking up from the current and the base directory.
        internal static string RepositoryRoot
        {
            get
            {
                if (!sRootSearched)
                {
                    sRootSearched = true;
                    sRoot = FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory);
                }
                return sRoot;
            }
        }

        private static string FindRoot(string aStart)
        {
            for (DirectoryInfo lDir = new DirectoryInfo(aStart); lDir != null; lDir = lDir.Parent)
            {
                if (File.Exists(Path.Combine(lDir.FullName, "Program.sln")))
                {
                    return lDir.FullName;
                }
            }
            return null;
        }

        private static List<string> Folders
        {
            get
            {
                if (sFolders == null)
                {
                    sFolders = new List<string>();
                    string lAssets = RepositoryRoot == null ? null : Path.Combine(RepositoryRoot, "Assets");
                    if (lAssets != null && Directory.Exists(lAssets))
                    {
                        foreach (string lDir in Directory.GetDirectories(lAssets, "Resources", SearchOption.AllDirectories))
                        {
                            sFolders.Add(lDir);
                        }
                        sFolders.Sort(StringComparer.Ordinal);
                    }
                }
                return sFolders;
            }
        }

        internal static void ClearCache()
        {
            sCache.Clear();
            sFolders = null;
        }

        public static Object Load(string aPath)
        {
            return Load(aPath, typeof(Object));
        }

        public static T Load<T>(string aPath) where T : Object
        {
            return Load(aPath, typeof(T)) as T;
        }

        /// <summary>
        /// Looks assets up on disk, in the Resources folders under the Assets folder next to
        /// Program.sln, rather than in built player data as Unity does. A file matches by name
        /// without extension, ignoring case. A later call with the same path returns the cached
        /// object while it is still alive.
        /// </summary>
        public static Object Load(string aPath, Type aType)
        {
            if (string.IsNullOrEmpty(aPath))
            {
                return null;
            }
            string lKey = aPath.Replace('\\', '/').Trim('/').ToLowerInvariant();
            if (!sCache.TryGetValue(lKey, out List<Object> lAssets))
            {
                lAssets = new List<Object>();
                sCache[lKey] = lAssets;
            }
            lAssets.RemoveAll(aAsset => !aAsset);
            foreach (Object lCached in lAssets)
            {
                if (aType.IsInstanceOfType(lCached))
                {
                    return lCached;
                }
                if (lCached is GameObject lCachedPrefab && typeof(Component).IsAssignableFrom(aType))
                {
                    return lCachedPrefab.GetComponent(aType);
                }
            }
            Object lAsset = Create(aPath, aType);
            if (lAsset != null)
            {
                lAssets.Add(lAsset is Component lComponent ? lComponent.gameObject : lAsset);
            }
            return lAsset;
        }

        public static T[] LoadAll<T>(string aPath) where T : Object
        {
            List<T> lResult = new List<T>();
            foreach (string lFile in FilesUnder(aPath))
            {
                string lRelative = RelativePath(lFile);
                if (Load(lRelative, typeof(T)) is T lAsset && !lResult.Contains(lAsset))
                {
                    lResult.Add(lAsset);
                }
            }
            return lResult.ToArray();
        }

        public static Object[] LoadAll(string aPath)
        {
            return LoadAll<Object>(aPath);
        }

        /// <summary>
        /// Nothing is unloaded: the operation comes back already done, whereas Unity frees assets
        /// that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation lOperation = new AsyncOperation();
            lOperation.SetDone();
            return lOperation;
        }

        private static IEnumerable<string> FilesUnder(string aPath)
        {
            foreach (string lFolder in Folders)
            {
                string lDir = Path.Combine(lFolder, aPath.Replace('\\', '/'));
                if (Directory.Exists(lDir))
                {
                    foreach (string lFile in Directory.GetFiles(lDir, "*", SearchOption.AllDirectories))
                    {
                        if (!lFile.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                        {
                            yield return lFile;
                        }
                    }
                }
            }
        }

        private static string RelativePath(string aFile)
        {
            foreach (string lFolder in Folders)
            {
                if (aFile.StartsWith(lFolder + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                {
                    string lRelative = aFile.Substring(lFolder.Length + 1).Replace('\\', '/');
                    return lRelative.Substring(0, lRelative.Length - Path.GetExtension(lRelative).Length);
                }
            }
            return aFile;
        }

        private static List<string> Matches(string aPath)
        {
            List<string> lResult = new List<string>();
            string lPath = aPath.Replace('\\', '/').Trim('/');
            string lName = Path.GetFileName(lPath);
            foreach (string lFolder in Folders)
            {
                string lDir = Path.GetDirectoryName(Path.Combine(lFolder, lPath));
                if (!Directory.Exists(lDir))
                {
                    continue;
                }
                foreach (string lFile in Directory.GetFiles(lDir))
                {
                    if (!lFile.EndsWith(".meta", StringComparison.OrdinalIgnoreCase) && string.Equals(Path.GetFileNameWithoutExtension(lFile), lName, StringComparison.OrdinalIgnoreCase))
                    {
                        lResult.Add(lFile);
                    }
                }
                foreach (string lSub in Directory.GetDirectories(lDir))
                {
                    if (string.Equals(Path.GetFileName(lSub), lName, StringComparison.OrdinalIgnoreCase) && lSub.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase))
                    {
                        lResult.Add(lSub);
                    }
                }
            }
            return lResult;
        }

        // The natural asset type of a file, from its extension.
        private static Type NaturalType(string aFile)
        {
            string lExtension = Path.GetExtension(aFile).ToLowerInvariant();
            if (lExtension == ".prefab" || lExtension == ".fbx" || lExtension == ".obj")
            {
                return typeof(GameObject);
            }
            if (Array.IndexOf(sImageExtensions, lExtension) >= 0)
            {
                return typeof(Texture2D);
            }
            if (Array.IndexOf(sAudioExtensions, lExtension) >= 0)
            {
                return typeof(AudioClip);
            }
            if (Array.IndexOf(sTextExtensions, lExtension) >= 0)
            {
                return typeof(TextAsset);
            }
            if (lExtension == ".mat")
            {
                return typeof(Material);
            }
            if (lExtension == ".mp4" || lExtension == ".webm" || lExtension == ".mov")
            {
                return typeof(Video.VideoClip);
            }
            return null;
        }

        private static Object Create(string aPath, Type aType)
        {
            List<string> lFiles = Matches(aPath);
            if (lFiles.Count == 0)
            {
                return null;
            }
            string lName = Path.GetFileName(aPath.Replace('\\', '/').Trim('/'));
            bool lWantsPrefab = aType == typeof(GameObject) || typeof(Component).IsAssignableFrom(aType);
            string lChosen = null;
            Type lNatural = null;
            foreach (string lFile in lFiles)
            {
                Type lType = NaturalType(lFile);
                if (lType != null && (aType.IsAssignableFrom(lType) || (lWantsPrefab && lType == typeof(GameObject))))
                {
                    lChosen = lFile;
                    lNatural = lType;
                    break;
                }
            }
            if (lChosen == null)
            {
                // With no file of a fitting type, a request for a prefab, a component, an abstract
                // type or plain Object gives null. Any other concrete type gets the first matching
                // file as a bare instance of the requested type.
                if (lWantsPrefab || aType.IsAbstract || aType == typeof(Object))
                {
                    return null;
                }
                lChosen = lFiles[0];
                lNatural = aType;
            }
            if (lNatural == typeof(GameObject))
            {
                // The prefab object is made here and handed, with the asset path, to
                // Engine.BuildPrefab; the matched file itself is not read at this point, unlike
                // Unity, which loads the saved prefab.
                GameObject lPrefab = new GameObject(lName, true, typeof(Transform));
                Engine.BuildPrefab(aPath, lPrefab);
                if (typeof(Component).IsAssignableFrom(aType))
                {
                    return lPrefab.GetComponent(aType);
                }
                return lPrefab;
            }
            if (lNatural == typeof(TextAsset))
            {
                byte[] lBytes = File.ReadAllBytes(lChosen);
                TextAsset lText = new TextAsset(System.Text.Encoding.UTF8.GetString(lBytes), lBytes);
                lText.name = lName;
                return lText;
            }
            // Textures, clips, materials and videos are made by their parameterless constructor
            // and get only the file's name. No file data is read, whereas Unity loads the pixels,
            // samples or settings.
            Object lAsset = (Object)Activator.CreateInstance(lNatural, true);
            lAsset.name = lName;
            return lAsset;
        }
    }
}

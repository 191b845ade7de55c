// Stand-in for UnityEngine.SceneManagement (Unity engine): named scenes without files; loading destroys what isn't kept and asks the host to build the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene : IEquatable<Scene>
    {
        private readonly int mHandle;

        internal Scene(int aHandle)
        {
            mHandle = aHandle;
        }

        internal int handle { get { return mHandle; } }

        public string name { get { return SceneManager.NameOf(mHandle); } }
        public int buildIndex { get { return SceneManager.BuildIndexOf(mHandle); } }
        public bool isLoaded { get { return SceneManager.IsLoaded(mHandle); } }
        public string path { get { return "Assets/Scenes/" + name + ".unity"; } }

        public bool IsValid()
        {
            return mHandle != 0;
        }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> lResult = new List<GameObject>();
            foreach (GameObject lRoot in Engine.Roots())
            {
                if (lRoot.mSceneHandle == mHandle)
                {
                    lResult.Add(lRoot);
                }
            }
            return lResult.ToArray();
        }

        public static bool operator ==(Scene aA, Scene aB) { return aA.mHandle == aB.mHandle; }
        public static bool operator !=(Scene aA, Scene aB) { return aA.mHandle != aB.mHandle; }
        public bool Equals(Scene aOther) { return mHandle == aOther.mHandle; }
        public override bool Equals(object aOther) { return aOther is Scene lScene && Equals(lScene); }
        public override int GetHashCode() { return mHandle; }
    }

    public static class SceneManager
    {
        private sealed class SceneData
        {
            public string Name;
            public int BuildIndex;
            public bool Loaded;
        }

        internal const int DontDestroyOnLoadHandle = -1;
        private const string InitialScene = "Untitled";

        private static readonly Dictionary<int, SceneData> sScenes = new Dictionary<int, SceneData>();
        private static readonly List<string> sBuildScenes = new List<string>();
        private static int sNextHandle;
        private static int sActive;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        static SceneManager()
        {
            Reset();
        }

        internal static int ActiveHandle { get { return sActive; } }

        public static int sceneCount
        {
            get
            {
                int lCount = 0;
                foreach (SceneData lData in sScenes.Values)
                {
                    lCount += lData.Loaded ? 1 : 0;
                }
                return lCount;
            }
        }

        // Build list order: scenes get indexes in the order they are first named.
        public static int sceneCountInBuildSettings { get { return sBuildScenes.Count; } }

        internal static void Reset()
        {
            sScenes.Clear();
            sBuildScenes.Clear();
            sNextHandle = 0;
            sScenes[DontDestroyOnLoadHandle] = new SceneData { Name = "DontDestroyOnLoad", BuildIndex = -1, Loaded = true };
            sActive = ++sNextHandle;
            sScenes[sActive] = new SceneData { Name = InitialScene, BuildIndex = -1, Loaded = true };
        }

        private static int BuildIndex(string aName)
        {
            int lIndex = sBuildScenes.IndexOf(aName);
            if (lIndex < 0)
            {
                sBuildScenes.Add(aName);
                lIndex = sBuildScenes.Count - 1;
            }
            return lIndex;
        }

        private static int NewScene(string aName)
        {
            int lHandle = ++sNextHandle;
            sScenes[lHandle] = new SceneData { Name = aName, BuildIndex = BuildIndex(aName), Loaded = true };
            return lHandle;
        }

        internal static string NameOf(int aHandle)
        {
            return sScenes.TryGetValue(aHandle, out SceneData lData) ? lData.Name : null;
        }

        internal static int BuildIndexOf(int aHandle)
        {
            return sScenes.TryGetValue(aHandle, out SceneData lData) ? lData.BuildIndex : -1;
        }

        internal static bool IsLoaded(int aHandle)
        {
            return sScenes.TryGetValue(aHandle, out SceneData lData) && lData.Loaded;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(sActive);
        }

        public static bool SetActiveScene(Scene aScene)
        {
            if (!aScene.isLoaded || aScene.handle == DontDestroyOnLoadHandle)
            {
                return false;
            }
            Scene lOld = GetActiveScene();
            sActive = aScene.handle;
            activeSceneChanged?.Invoke(lOld, aScene);
            return true;
        }

        public static Scene GetSceneByName(string aName)
        {
            foreach (KeyValuePair<int, SceneData> lPair in sScenes)
            {
                if (lPair.Value.Loaded && lPair.Key != DontDestroyOnLoadHandle && lPair.Value.Name == aName)
                {
                    return new Scene(lPair.Key);
                }
            }
            return new Scene(0);
        }

        public static Scene GetSceneAt(int aIndex)
        {
            int lI = 0;
            foreach (KeyValuePair<int, SceneData> lPair in sScenes)
            {
                if (lPair.Value.Loaded && lPair.Key != DontDestroyOnLoadHandle && lI++ == aIndex)
                {
                    return new Scene(lPair.Key);
                }
            }
            return new Scene(0);
        }

        private static string NameOfIndex(int aBuildIndex)
        {
            return aBuildIndex >= 0 && aBuildIndex < sBuildScenes.Count ? sBuildScenes[aBuildIndex] : "Scene" + aBuildIndex;
        }

        public static void LoadScene(string aName)
        {
            LoadScene(aName, LoadSceneMode.Single);
        }

        public static void LoadScene(int aBuildIndex)
        {
            LoadScene(NameOfIndex(aBuildIndex), LoadSceneMode.Single);
        }

        public static void LoadScene(int aBuildIndex, LoadSceneMode aMode)
        {
            LoadScene(NameOfIndex(aBuildIndex), aMode);
        }

        // As in the engine, the scene loads at the start of the next frame.
        public static void LoadScene(string aName, LoadSceneMode aMode)
        {
            Engine.RunOnMainThread(() => Load(aName, aMode));
        }

        private static void Load(string aName, LoadSceneMode aMode)
        {
            if (aMode == LoadSceneMode.Single)
            {
                foreach (GameObject lRoot in Engine.Roots())
                {
                    if (lRoot.mSceneHandle != DontDestroyOnLoadHandle)
                    {
                        Object.DestroyImmediate(lRoot);
                    }
                }
                foreach (KeyValuePair<int, SceneData> lPair in sScenes)
                {
                    if (lPair.Key != DontDestroyOnLoadHandle && lPair.Value.Loaded)
                    {
                        lPair.Value.Loaded = false;
                        sceneUnloaded?.Invoke(new Scene(lPair.Key));
                    }
                }
            }
            int lHandle = NewScene(aName);
            int lPrevious = sActive;
            sActive = lHandle;
            try
            {
                Engine.SceneBuilder?.Invoke(aName);
            }
            catch (Exception lException)
            {
                Debug.LogException(lException);
            }
            Scene lScene = new Scene(lHandle);
            if (aMode == LoadSceneMode.Additive)
            {
                sActive = lPrevious;
            }
            else
            {
                Time.LevelLoadTime = Time.time;
                activeSceneChanged?.Invoke(new Scene(lPrevious), lScene);
            }
            sceneLoaded?.Invoke(lScene, aMode);
        }

        public static AsyncOperation LoadSceneAsync(string aName)
        {
            return LoadSceneAsync(aName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(int aBuildIndex)
        {
            return LoadSceneAsync(NameOfIndex(aBuildIndex), LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(int aBuildIndex, LoadSceneMode aMode)
        {
            return LoadSceneAsync(NameOfIndex(aBuildIndex), aMode);
        }

        public static AsyncOperation LoadSceneAsync(string aName, LoadSceneMode aMode)
        {
            AsyncOperation lOperation = new AsyncOperation();
            Engine.RunOnMainThread(() => FinishLoad(lOperation, aName, aMode));
            return lOperation;
        }

        // Loads once allowSceneActivation is set, as the engine holds a loaded scene back until then.
        private static void FinishLoad(AsyncOperation aOperation, string aName, LoadSceneMode aMode)
        {
            if (!aOperation.allowSceneActivation)
            {
                Engine.RunOnMainThread(() => FinishLoad(aOperation, aName, aMode));
                return;
            }
            Load(aName, aMode);
            aOperation.SetDone();
        }

        public static AsyncOperation UnloadSceneAsync(string aName)
        {
            return UnloadSceneAsync(GetSceneByName(aName));
        }

        public static AsyncOperation UnloadSceneAsync(int aBuildIndex)
        {
            return UnloadSceneAsync(GetSceneByName(NameOfIndex(aBuildIndex)));
        }

        public static AsyncOperation UnloadSceneAsync(Scene aScene)
        {
            if (!aScene.isLoaded || aScene.handle == DontDestroyOnLoadHandle)
            {
                return null;
            }
            AsyncOperation lOperation = new AsyncOperation();
            Engine.RunOnMainThread(() =>
            {
                foreach (GameObject lRoot in Engine.Roots())
                {
                    if (lRoot.mSceneHandle == aScene.handle)
                    {
                        Object.DestroyImmediate(lRoot);
                    }
                }
                sScenes[aScene.handle].Loaded = false;
                if (sActive == aScene.handle)
                {
                    foreach (KeyValuePair<int, SceneData> lPair in sScenes)
                    {
                        if (lPair.Value.Loaded && lPair.Key != DontDestroyOnLoadHandle)
                        {
                            sActive = lPair.Key;
                            break;
                        }
                    }
                }
                sceneUnloaded?.Invoke(aScene);
                lOperation.SetDone();
            });
            return lOperation;
        }
    }
}

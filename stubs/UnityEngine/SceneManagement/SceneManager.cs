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
        public bool isLoaded { get { return SceneManager.IsLoaded(mHandle); } }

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
            public bool Loaded;
        }

        internal const int DontDestroyOnLoadHandle = -1;
        private const string InitialScene = "Untitled";

        private static readonly Dictionary<int, SceneData> sScenes = new Dictionary<int, SceneData>();
        private static int sNextHandle;
        private static int sActive;

        static SceneManager()
        {
            Reset();
        }

        internal static int ActiveHandle { get { return sActive; } }

        internal static void Reset()
        {
            sScenes.Clear();
            sNextHandle = 0;
            sScenes[DontDestroyOnLoadHandle] = new SceneData { Name = "DontDestroyOnLoad", Loaded = true };
            sActive = ++sNextHandle;
            sScenes[sActive] = new SceneData { Name = InitialScene, Loaded = true };
        }

        private static int NewScene(string aName)
        {
            int lHandle = ++sNextHandle;
            sScenes[lHandle] = new SceneData { Name = aName, Loaded = true };
            return lHandle;
        }

        internal static string NameOf(int aHandle)
        {
            return sScenes.TryGetValue(aHandle, out SceneData lData) ? lData.Name : null;
        }

        internal static bool IsLoaded(int aHandle)
        {
            return sScenes.TryGetValue(aHandle, out SceneData lData) && lData.Loaded;
        }

        public static bool SetActiveScene(Scene aScene)
        {
            if (!aScene.isLoaded || aScene.handle == DontDestroyOnLoadHandle)
            {
                return false;
            }
            sActive = aScene.handle;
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

        public static void LoadScene(string aName)
        {
            LoadScene(aName, LoadSceneMode.Single);
        }

        // As in the engine, the scene loads at the start of the next frame.
        public static void LoadScene(string aName, LoadSceneMode aMode)
        {
            Engine.RunOnMainThread(() => Load(aName, aMode));
        }

        /// <summary>
        /// Any name loads here, as an empty scene that the host fills through SceneBuilder; Unity
        /// instead refuses a name that is not in the build settings.
        /// </summary>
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
            if (aMode == LoadSceneMode.Additive)
            {
                sActive = lPrevious;
            }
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

        public static AsyncOperation UnloadSceneAsync(Scene aScene)
        {
            // Unloading the only loaded scene goes ahead here and leaves the active handle
            // unchanged; Unity refuses to unload the last loaded scene and returns null.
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
                lOperation.SetDone();
            });
            return lOperation;
        }
    }
}

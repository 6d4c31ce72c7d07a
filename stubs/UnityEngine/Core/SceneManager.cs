// Part of the Unity engine stand-in: scenes, built by the builders the start registers, loaded at frame end.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0
    }

    public struct Scene
    {
        readonly int m_BuildIndex;
        internal Scene(int buildIndex) { m_BuildIndex = buildIndex; }
        public int buildIndex { get { return m_BuildIndex; } }
    }

    public static partial class SceneManager
    {
        static readonly Dictionary<int, Action> s_Builders = new Dictionary<int, Action>();
        static int s_ActiveIndex;
        static int s_PendingIndex = -1;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // The start registers what each build index creates (the stand-in of the scene files).
        public static void RegisterScene(int buildIndex, Action build) { s_Builders[buildIndex] = build; }

        public static Scene GetActiveScene() { return new Scene(s_ActiveIndex); }

        // Unity loads at the end of the frame: what is not kept is destroyed, then the scene is built.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (!s_Builders.ContainsKey(sceneBuildIndex))
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            s_PendingIndex = sceneBuildIndex;
        }

        internal static void ProcessPendingLoad()
        {
            if (s_PendingIndex < 0) return;
            int index = s_PendingIndex;
            s_PendingIndex = -1;
            foreach (GameObject go in Runtime.GameObjects.ToArray())
            {
                if (go.m_Destroyed || go.transform.parent != null || go.m_DontDestroy) continue;
                Runtime.DestroyNow(go);
            }
            Runtime.Compact();
            s_ActiveIndex = index;
            try { s_Builders[index](); }
            catch (Exception e) { Runtime.ReportException(e); }
            UnityAction<Scene, LoadSceneMode> handler = sceneLoaded;
            if (handler != null)
            {
                foreach (Delegate d in handler.GetInvocationList())
                {
                    try { ((UnityAction<Scene, LoadSceneMode>)d)(new Scene(index), LoadSceneMode.Single); }
                    catch (Exception e) { Runtime.ReportException(e); }
                }
            }
        }

        internal static void Reset()
        {
            s_ActiveIndex = 0;
            s_PendingIndex = -1;
            sceneLoaded = null;
        }
    }
}

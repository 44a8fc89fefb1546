// Stands in for the Unity engine, which is not rebuilt: only the members that the scripts and the start call.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public GameObject[] GetRootGameObjects() => SceneManager.objects.ToArray();
    }

    public static class SceneManager
    {
        //The build list, handed in by the start: each scene's name and what makes its objects.
        public static (string name, Action build)[] buildList;
        //The objects of the loaded scene, in the order they were made.
        internal static List<GameObject> objects = new List<GameObject>();
        static Scene activeScene;
        static int loading = -1;

        public static Scene GetActiveScene() => activeScene;

        //The scene with that build index replaces the current one at the end of the frame.
        public static void LoadScene(int buildIndex)
        {
            loading = buildIndex;
        }

        internal static void EndFrame()
        {
            if (loading < 0)
            {
                return;
            }
            int buildIndex = loading;
            loading = -1;
            objects = new List<GameObject>();
            activeScene = new Scene { name = buildList[buildIndex].name };
            buildList[buildIndex].build();
        }
    }
}

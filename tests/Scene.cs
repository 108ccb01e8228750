// Scene-building helpers shared by the tests: the stand-in engine is one world, so tests run one at a time.
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
    // The project's static events outlive a scene, as in one app run; each test's fresh world starts without listeners.
    [ModuleInitializer]
    internal static void ForgetStaticListeners()
    {
        Host.OnReset += () =>
        {
            GameStateHelper.OnEnterStateNotify = GameStateHelper.OnLeaveStateNotify = null;
            LoadLevelManager.OnLoadingLevelStart = LoadLevelManager.OnLoadingLevelClose = null;
            LoadLevelManager.OnLoadingLevelProgress = null;
            LoadLevelManager.NextSceneName = null;
        };
    }

    // A GameObject under an optional parent, with components added as a scene would hold them.
    public static GameObject Make(string name, Transform parent = null, params System.Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        foreach (System.Type t in components) go.AddComponent(t);
        return go;
    }
}

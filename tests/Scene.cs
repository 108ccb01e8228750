// Scene-building helpers shared by the tests: the stand-in engine is one world, so tests run one at a time.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
    // A GameObject under an optional parent, with components added as a scene would hold them.
    public static GameObject Make(string name, Transform parent = null, params System.Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        foreach (System.Type t in components) go.AddComponent(t);
        return go;
    }
}

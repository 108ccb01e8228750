/*
 * Wraps the SpawnPool on this GameObject, loading prefabs from Resources by path. The first
 * request for a path loads the prefab, caches it and registers a PrefabPool for it, and later
 * requests reuse the cache. Each spawn places the instance at zero local position under the given
 * parent. SpawnAndCacheInstane also remembers the first instance per path so DespaweAndGetInstance
 * can return it to the pool by path. Despawe moves the instance under this helper before
 * despawning it.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

[RequireComponent(typeof(SpawnPool))]
public class PoolManagerHelper : UnitySingleton<PoolManagerHelper>
{
    Dictionary<string, Transform> cachePrefabs = new Dictionary<string, Transform>();
    Dictionary<string, Transform> cacheInstances = new Dictionary<string, Transform>();

    public SpawnPool Pool
    {
        get;
        private set;
    }

    protected override void Awake()
    {
        base.Awake();
        // Assigned in Awake so it is ready before other components' Start calls.
        Pool = this.GetComponent<SpawnPool>();
    }

    Transform CreatePrefab(string prefabName)
    {
        if (cachePrefabs.ContainsKey(prefabName))
        {
            return cachePrefabs[prefabName];
        }

        // A failed load caches nothing, so the next request for that path tries to load it again.
        var prefab = Resources.Load<Transform>(prefabName);

        if (prefab != null)
        {
            cachePrefabs.Add(prefabName, prefab);

            CreatePrefabPool(prefab);
        }
        return prefab;
    }

    void CreatePrefabPool(Transform prefab)
    {
        var poolOptions = new PrefabPool(prefab);
        Pool._perPrefabPoolOptions.Add(poolOptions);
    }

    public Transform Spawn(string prefabName, Transform parent)
    {
        Transform prefab = CreatePrefab(prefabName);
        if (prefab == null) return null;

        var instance = Pool.Spawn(prefab, parent);
        instance.localPosition = Vector3.zero;

        return instance;
    }

    public Transform Spawn(string prefabName, Transform parent,string newName)
    {
        Transform prefab = CreatePrefab(prefabName);
        if (prefab == null) return null;

        var instance = Pool.Spawn(prefab, parent);
        instance.name = newName;
        instance.localPosition = Vector3.zero;

        return instance;
    }

    public Transform SpawnAndCacheInstane(string prefabName, Transform parent, string newName)
    {
        Transform prefab = CreatePrefab(prefabName);
        if (prefab == null) return null;

        var instance = Pool.Spawn(prefab, parent);
        if (!string.IsNullOrEmpty(newName)) instance.name = newName;
        instance.localPosition = Vector3.zero;
        // Only the first instance per path is kept, and the entry stays after it is despawned.
        if (!cacheInstances.ContainsKey(prefabName)) cacheInstances[prefabName] = instance;
        return instance;
    }

    public void Despawe(Transform instance)
    {
        // The pooled instance no longer sits under the parent it was spawned into.
        instance.parent = transform;
        Pool.Despawn(instance);
    }

    public Transform DespaweAndGetInstance(string prefabName)
    {
        if (!cacheInstances.ContainsKey(prefabName)) return null;

        var instance = cacheInstances[prefabName];
        Despawe(instance);
        return instance;
    }
}

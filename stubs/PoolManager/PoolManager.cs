// Stand-in for PathologicalGames PoolManager (working replacement): a SpawnPool reuses despawned instances of each prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        public Transform prefab;
        internal List<Transform> spawned = new List<Transform>(), despawned = new List<Transform>();

        public PrefabPool(Transform prefab) { this.prefab = prefab; }
    }

    public class SpawnPool : MonoBehaviour
    {
        public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();

        public Transform Spawn(Transform prefab, Transform parent)
        {
            PrefabPool pool = _perPrefabPoolOptions.Find(p => p.prefab == prefab);
            if (pool == null) _perPrefabPoolOptions.Add(pool = new PrefabPool(prefab));
            pool.despawned.RemoveAll(t => t == null);
            Transform inst;
            if (pool.despawned.Count > 0)
            {
                inst = pool.despawned[0];
                pool.despawned.RemoveAt(0);
            }
            else inst = (Transform)Instantiate(prefab);
            pool.spawned.Add(inst);
            inst.parent = parent != null ? parent : transform;
            inst.gameObject.SetActive(true);
            inst.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        // OnDespawned comes before the deactivation, and an instance not spawned is ignored.
        public void Despawn(Transform instance)
        {
            PrefabPool pool = _perPrefabPoolOptions.Find(p => p.spawned.Contains(instance));
            if (pool == null) return;
            pool.spawned.Remove(instance);
            pool.despawned.Add(instance);
            instance.parent = transform;
            instance.gameObject.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
        }
    }
}

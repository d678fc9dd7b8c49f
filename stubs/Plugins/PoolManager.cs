// Stand-in for Pool Manager (PathologicalGames): real pools of prefabs. A pool is a GameObject with
// a SpawnPool component holding named prefab GameObjects (the host adds them with AddPrefab or
// fills the prefabs list before the pool wakes). The pool registers itself in PoolManager.Pools
// under poolName (its object's name when empty) as it wakes. Spawn reuses a despawned instance or
// instantiates the prefab under the pool, activates it and sends it OnSpawned; Despawn sends
// OnDespawned, deactivates it and keeps it for reuse. Own code written from how the game calls it.
using System;
using System.Collections.Generic;
using UnityEngine;
using StandinPlugins;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

        static PoolManager()
        {
            Engine.OnReset += () => Pools.Clear();
        }
    }

    /// The live pools by name.
    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (TryGetValue(poolName, out pool)) return pool;
                throw new KeyNotFoundException("PoolManager: no pool named " + poolName);
            }
        }

        public bool TryGetValue(string poolName, out SpawnPool pool)
        {
            if (pools.TryGetValue(poolName, out pool) && pool != null) return true;
            pool = null;
            return false;
        }

        internal void Add(SpawnPool pool)
        {
            pools[pool.poolName] = pool;
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool registered;
            if (pools.TryGetValue(pool.poolName, out registered) && ReferenceEquals(registered, pool))
                pools.Remove(pool.poolName);
        }

        internal void Clear()
        {
            pools.Clear();
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        /// The prefabs this pool spawns, found by their names.
        public List<GameObject> prefabs = new List<GameObject>();

        private readonly List<Transform> spawned = new List<Transform>();
        private readonly Dictionary<GameObject, List<Transform>> despawned = new Dictionary<GameObject, List<Transform>>();
        private readonly Dictionary<Transform, GameObject> prefabOf = new Dictionary<Transform, GameObject>();

        /// Host hook: adds a prefab (an asset or an inactive template object), spawned by its name.
        public void AddPrefab(GameObject prefab)
        {
            if (prefab != null && !prefabs.Contains(prefab)) prefabs.Add(prefab);
        }

        private void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
            PoolManager.Pools.Add(this);
        }

        private void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        /// The instances now out of the pool.
        public List<Transform> Spawned
        {
            get
            {
                spawned.RemoveAll(t => t == null);
                return new List<Transform>(spawned);
            }
        }

        public GameObject GetPrefab(string prefabName)
        {
            foreach (var prefab in prefabs)
                if (prefab != null && prefab.name == prefabName) return prefab;
            return null;
        }

        public Transform Spawn(string prefabName)
        {
            return Spawn(prefabName, Vector3.zero, Quaternion.identity, null);
        }

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefabName, pos, rot, null);
        }

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot, Transform parent)
        {
            var prefab = GetPrefab(prefabName);
            if (prefab == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": no prefab named " + prefabName);
                return null;
            }
            return Spawn(prefab, pos, rot, parent);
        }

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab.gameObject, Vector3.zero, Quaternion.identity, null);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            return Spawn(prefab.gameObject, pos, rot, null);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            return Spawn(prefab.gameObject, pos, rot, parent);
        }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            AddPrefab(prefab);
            List<Transform> free;
            if (!despawned.TryGetValue(prefab, out free))
            {
                free = new List<Transform>();
                despawned[prefab] = free;
            }
            free.RemoveAll(t => t == null);
            Transform instance;
            if (free.Count > 0)
            {
                instance = free[0];
                free.RemoveAt(0);
                instance.SetParent(parent != null ? parent : transform, true);
                instance.position = pos;
                instance.rotation = rot;
            }
            else
            {
                instance = Instantiate(prefab, pos, rot).transform;
                instance.SetParent(parent != null ? parent : transform, true);
                prefabOf[instance] = prefab;
            }
            spawned.Add(instance);
            instance.gameObject.SetActive(true);
            SendPoolMessage(instance, "OnSpawned");
            return instance;
        }

        public bool IsSpawned(Transform instance)
        {
            return instance != null && spawned.Contains(instance);
        }

        public void Despawn(Transform instance)
        {
            if (!IsSpawned(instance))
            {
                Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
                return;
            }
            spawned.Remove(instance);
            SendPoolMessage(instance, "OnDespawned");
            instance.gameObject.SetActive(false);
            instance.SetParent(transform, true);
            despawned[prefabOf[instance]].Add(instance);
        }

        private void SendPoolMessage(Transform instance, string methodName)
        {
            instance.gameObject.BroadcastMessage(methodName, this, SendMessageOptions.DontRequireReceiver);
        }
    }
}

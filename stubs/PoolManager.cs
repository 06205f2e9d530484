// Stand-in for the pool asset (PathologicalGames' PoolManager): pools by name, made on first use,
// that spawn instances of the prefabs registered under Resources "<pool>/<prefab>" (a blank object
// when none is, as for particles) and keep despawned instances for reuse.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
    readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

    public SpawnPool this[string poolName]
    {
        get
        {
            SpawnPool pool;
            if (!pools.TryGetValue(poolName, out pool)) pools[poolName] = pool = new SpawnPool(poolName);
            return pool;
        }
    }
}

public class SpawnPool
{
    readonly string poolName;
    readonly List<Transform> despawned = new List<Transform>();

    public SpawnPool(string poolName) { this.poolName = poolName; }

    public Transform Spawn(string prefabName) { return Spawn(prefabName, null); }
    public Transform Spawn(string prefabName, Vector3 position) { return Spawn(prefabName, (Vector3?)position); }

    Transform Spawn(string prefabName, Vector3? position)
    {
        // Destroyed instances (a scene change destroys them) equal null and are dropped.
        despawned.RemoveAll(d => d == null);
        Transform t = despawned.Find(d => d.name == prefabName);
        if (t != null)
        {
            despawned.Remove(t);
        }
        else
        {
            Object prefab = Resources.Load(poolName + "/" + prefabName);
            if (prefab == null) t = new GameObject(prefabName).transform;
            else
            {
                Object copy = position.HasValue
                    ? Object.Instantiate(prefab, position.Value, Quaternion.identity)
                    : Object.Instantiate(prefab);
                t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
            }
            t.name = prefabName;
        }
        t.parent = null;
        if (position.HasValue)
        {
            t.position = position.Value;
            t.rotation = Quaternion.identity;
        }
        t.gameObject.SetActive(true);
        return t;
    }

    public void Despawn(Transform t)
    {
        if (t == null) return;
        t.gameObject.SetActive(false);
        t.parent = null;
        if (!despawned.Contains(t)) despawned.Add(t);
    }
}

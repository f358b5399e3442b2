// Small working replacement for PoolManager (PathologicalGames.SpawnPool): instances of named prefabs,
// reused once despawned, hung under the pool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        readonly List<Transform> spawned = new List<Transform>();
        readonly List<Transform> despawned = new List<Transform>();

        public Transform Spawn(Transform prefab)
        {
            Transform instance = despawned.Find(one => prefabOf[one] == prefab);
            if (instance == null)
            {
                instance = Object.Instantiate(prefab.gameObject).transform;
                instance.parent = transform;
                prefabOf[instance] = prefab;
            }
            despawned.Remove(instance);
            spawned.Add(instance);
            instance.gameObject.SetActive(true);
            return instance;
        }

        public Transform Spawn(string prefabName, Vector3 position, Quaternion rotation)
        {
            Transform instance = Spawn(prefabs[prefabName]);
            instance.position = position;
            instance.rotation = rotation;
            return instance;
        }

        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
            spawned.Remove(instance);
            despawned.Add(instance);
        }

        public void DespawnAll()
        {
            foreach (Transform instance in spawned.ToArray())
            {
                Despawn(instance);
            }
        }
    }
}

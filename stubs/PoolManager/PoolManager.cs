// Stand-in for PoolManager: named pools that reuse despawned instances of a prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string poolName] { get { return pools[poolName]; } }

		public bool TryGetValue(string poolName, out SpawnPool spawnPool)
		{
			return pools.TryGetValue(poolName, out spawnPool);
		}

		/// <summary>
		/// Host call: the scene holds the pool; here the host makes it, on a new object of its name.
		/// </summary>
		public SpawnPool Create(string poolName)
		{
			SpawnPool pool = new GameObject(poolName).AddComponent<SpawnPool>();
			pools[poolName] = pool;
			return pool;
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		List<Transform> spawned = new List<Transform>();
		List<Transform> despawned = new List<Transform>();
		Dictionary<Transform, Transform> prefabs = new Dictionary<Transform, Transform>();

		public Transform group { get { return transform; } }

		/// <summary>
		/// rot is ignored, so spawned instances get no rotation, where PoolManager applies it to
		/// each instance.
		/// </summary>
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			Transform instance = despawned.Find(item => prefabs[item] == prefab);
			if (instance != null)
				despawned.Remove(instance);
			else
			{
				instance = ((GameObject)Instantiate(prefab.gameObject, pos, rot)).transform;
				prefabs[instance] = prefab;
			}
			instance.parent = group;
			instance.position = pos;
			instance.gameObject.SetActive(true);
			spawned.Add(instance);
			instance.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return instance;
		}

		public void DespawnAll()
		{
			foreach (Transform instance in spawned)
			{
				instance.gameObject.SetActive(false);
				instance.gameObject.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
				despawned.Add(instance);
			}
			spawned.Clear();
		}
	}
}

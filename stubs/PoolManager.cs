// Stand-in for Pool Manager (PathologicalGames): pools register by name, and Spawn makes a new instance of
// the prefab under the pool and keeps it in the pool's list.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName;
		public readonly List<ParticleSystem> spawned = new List<ParticleSystem>();

		void Awake() { PoolManager.Pools[poolName] = this; }

		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
		{
			GameObject instance = new GameObject(prefab.name + "(Clone)");
			instance.transform.parent = transform;
			instance.transform.position = pos;
			instance.transform.rotation = rot;
			ParticleSystem particles = instance.AddComponent<ParticleSystem>();
			spawned.Add(particles);
			return particles;
		}
	}
}

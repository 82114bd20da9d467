/*
 * Spawns the prefab from a named pool at this object's position and rotation every spawnInterval
 * seconds, starting in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;


public class ReallySimpleParticleSpawner : MonoBehaviour {
	public string poolName;
	public ParticleSystem prefab;
	public float spawnInterval = 1.0f;

	void Start () {
		StartCoroutine(ParticleSpawner());
	}

	IEnumerator ParticleSpawner()
	{
		// Position and rotation are read again on each pass, so spawns follow this object as it
		// moves.
		while(true){
			PathologicalGames.PoolManager.Pools[poolName].Spawn(prefab, transform.position, transform.rotation);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}

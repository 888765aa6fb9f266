using UnityEngine;
using System.Collections;
using PathologicalGames;

/*
 * This is a simple Particle System type spawner. 
 * This spawner doesn't wait for the particles to finish, it spawns the next 
 * particle fx strait away. 
 */

public class ReallySimpleParticleSpawner : MonoBehaviour
{
	public string poolName;
	public ParticleSystem prefab;

	public float spawnInterval = 1f;
	
	void Start()
	{
		StartCoroutine(ParticleSpawner());
	}
	
	IEnumerator ParticleSpawner()
	{
		while (true)
		{
			// The pool is looked up by name on every spawn, so poolName must match a pool that
			// PoolManager already holds.
			PoolManager.Pools[this.poolName].Spawn(
				this.prefab, this.transform.position, this.transform.rotation
			);
			yield return new WaitForSeconds(this.spawnInterval);
		}
	}
}

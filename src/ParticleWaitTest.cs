using UnityEngine;
using System.Collections;
using PathologicalGames;

/* 
 * This script will spawn particle systems and wait until they are no longer alive before 
 * going on with the next spawns.
 */

public class ParticleWaitTest : MonoBehaviour 
{
	public string particlesPoolName;
	public ParticleSystem particleSystemPrefab;
	
	public float spawnInterval = 0.25f;
	
	private IEnumerator Start() 
	{
		SpawnPool particlesPool = PoolManager.Pools[particlesPoolName];
		
		ParticleSystem prefab = this.particleSystemPrefab;
		// Every spawn reuses the prefab's own position and rotation.
		Vector3 prefabXform = this.particleSystemPrefab.transform.position;
		Quaternion prefabRot = this.particleSystemPrefab.transform.rotation;
		
		while (true)
		{
			yield return new WaitForSeconds(spawnInterval);
			
			ParticleSystem emitter = particlesPool.Spawn(prefab, prefabXform, prefabRot);
			// IsAlive(true) also counts child systems. Polling every 3 seconds holds the loop
			// until the whole effect has finished.
			while (emitter.IsAlive(true))
							{
								yield return new WaitForSeconds(3f);
							}
			
			ParticleSystem inst = particlesPool.Spawn(prefab, prefabXform, prefabRot);
			// The delayed despawn returns this instance to the pool after 2 seconds, whether or
			// not it is still playing.
			particlesPool.Despawn(inst.transform, 2.0f);
			
			yield return new WaitForSeconds(2f);
			particlesPool.Spawn(prefab, prefabXform, prefabRot);
		}
	}
}

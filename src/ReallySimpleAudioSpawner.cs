/*
 * Uses the SpawnPool on its own GameObject: one coroutine spawns the prefab at this transform
 * every spawnInterval seconds with a random pitch between 0.7 and 1.4 and never despawns it here,
 * and when musicPrefab is set a second coroutine runs a timed music sequence.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ReallySimpleAudioSpawner : MonoBehaviour
{
	public AudioSource prefab;
	public AudioSource musicPrefab;

	private SpawnPool pool;
	public float spawnInterval = 2f;

	void Start()
	{
		this.pool = this.GetComponent<SpawnPool>();
		StartCoroutine(Spawner());
		
		if (this.musicPrefab != null)
		{
			StartCoroutine(MusicSpawner());
		}
		
	}
	
	/// <summary>
	/// The first music instance is despawned after 2 seconds; the next two are only stopped after 2
	/// seconds and stay spawned.
	/// </summary>
	IEnumerator MusicSpawner()
	{
		AudioSource music;

		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2);
		pool.Despawn (music.transform);
		
		yield return new WaitForSeconds(1);
		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2);
		music.Stop();
		
		yield return new WaitForSeconds(1);
		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2);
		music.Stop();
		
	}
	
	IEnumerator Spawner()
	{
		while (true)
		{
			AudioSource instance;
			
			instance = pool.Spawn(
				this.prefab, this.transform.position, this.transform.rotation
			);
			instance.pitch = Random.Range(0.7f, 1.4f);
			yield return new WaitForSeconds(this.spawnInterval);
		}
	}
}

// Stand-in for PoolManager (PathologicalGames): named SpawnPools that reuse despawned instances and send OnSpawned/OnDespawned.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public delegate void OnCreatedDelegate(SpawnPool pool);

	public class SpawnPoolsDict
	{
		Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
		Dictionary<string, OnCreatedDelegate> onCreated = new Dictionary<string, OnCreatedDelegate>();
		public SpawnPool this[string name] { get { return pools[name]; } }
		public void AddOnCreatedDelegate(string poolName, OnCreatedDelegate call)
		{
			onCreated[poolName] = onCreated.TryGetValue(poolName, out OnCreatedDelegate d) ? d + call : call;
		}
		internal void add(SpawnPool pool)
		{
			pools[pool.poolName] = pool;
			if (onCreated.TryGetValue(pool.poolName, out OnCreatedDelegate d)) d(pool);
		}
		internal void clear() { pools.Clear(); onCreated.Clear(); }
	}

	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
		static PoolManager() { Player.resetHooks.Add(Pools.clear); }
	}

	public class PrefabPool
	{
		public Transform prefab;
		internal List<Transform> despawned = new List<Transform>();
		public PrefabPool() { }
		public PrefabPool(Transform prefab) { this.prefab = prefab; }
	}

	public class SpawnPool : MonoBehaviour
	{
		/// <summary>
		/// An empty name stays empty and is registered under "", whereas PoolManager's SpawnPool
		/// then takes its name from its GameObject.
		/// </summary>
		public string poolName = "";
		/// <summary>
		/// Nothing reads this list, so its prefabs are not pooled ahead, unlike PoolManager, which
		/// creates a pool for each entry in Awake.
		/// </summary>
		public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();
		List<PrefabPool> prefabPools = new List<PrefabPool>();
		Dictionary<Transform, PrefabPool> spawned = new Dictionary<Transform, PrefabPool>();

		void Awake() { PoolManager.Pools.add(this); }

		public void CreatePrefabPool(PrefabPool pool)
		{
			if (find(pool.prefab.name) == null) prefabPools.Add(pool);
		}

		PrefabPool find(string name)
		{
			foreach (PrefabPool p in prefabPools) if (p.prefab.name == name) return p;
			return null;
		}

		public Transform Spawn(string prefabName) { return Spawn(find(prefabName).prefab); }
		public Transform Spawn(Transform prefab) { return Spawn(prefab, prefab.position, prefab.rotation); }
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			PrefabPool pool = find(prefab.name);
			if (pool == null) { pool = new PrefabPool(prefab); prefabPools.Add(pool); }
			Transform inst;
			if (pool.despawned.Count > 0) { inst = pool.despawned[0]; pool.despawned.RemoveAt(0); }
			else { inst = Instantiate(prefab, transform); inst.gameObject.SetActive(false); }
			inst.position = pos;
			inst.rotation = rot;
			spawned[inst] = pool;
			inst.gameObject.SetActive(true);
			inst.SendMessage("OnSpawned", this);
			ParticleSystem ps = inst.GetComponent<ParticleSystem>();
			AudioSource audio = inst.GetComponent<AudioSource>();
			// Every Spawn overload plays and later despawns an instance with a ParticleSystem or
			// AudioSource, while PoolManager does so only through those two overloads.
			if (ps != null) { ps.Play(); StartCoroutine(despawnWhen(inst, () => !ps.IsAlive(true))); }
			if (audio != null) { audio.Play(); StartCoroutine(despawnWhen(inst, () => !audio.isPlaying)); }
			return inst;
		}
		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab.transform, pos, rot).GetComponent<ParticleSystem>(); }
		public AudioSource Spawn(AudioSource prefab) { return Spawn(prefab.transform).GetComponent<AudioSource>(); }
		public AudioSource Spawn(AudioSource prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab.transform, pos, rot).GetComponent<AudioSource>(); }

		public void Despawn(Transform inst)
		{
			if (!spawned.Remove(inst, out PrefabPool pool)) return;
			inst.SendMessage("OnDespawned", this);
			inst.gameObject.SetActive(false);
			inst.SetParent(transform, false);
			pool.despawned.Add(inst);
		}
		public void Despawn(Transform inst, float seconds) { StartCoroutine(despawnLater(inst, seconds)); }

		IEnumerator despawnLater(Transform inst, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			Despawn(inst);
		}

		IEnumerator despawnWhen(Transform inst, System.Func<bool> finished)
		{
			while (spawned.ContainsKey(inst) && !finished()) yield return null;
			Despawn(inst);
		}
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools each line's items and cream animations under the line's own names, so a returned item is
/// reused by the same line.
/// </summary>
public class MyPool : MonoBehaviour
{
	private static MyPool inst;
	private Dictionary<string, Transform> prefabDic = new Dictionary<string, Transform>();
	private Dictionary<string, List<Mechanism>> poolDic = new Dictionary<string, List<Mechanism>>();

	public static MyPool getInst()
	{
		return inst;
	}

	void Awake()
	{
		inst = this;
	}

	public void createPoolPrefab(string name, int id, bool isOut)
	{
		registerPrefab(name, "Prefabs/items/line" + id + (isOut ? "_0" : ""));
	}

	public void createCreamPoolPrefab(string prefab, string name)
	{
		registerPrefab(name, "Prefabs/items/" + prefab);
	}

	public void createCreamAniPoolPrefab(string name)
	{
		registerPrefab(name, "Prefabs/Animation/" + name);
	}

	// Registering a name again keeps the pool it already has.
	private void registerPrefab(string name, string path)
	{
		if (!prefabDic.ContainsKey(name))
		{
			prefabDic.Add(name, Resources.Load<Transform>(path));
			poolDic.Add(name, new List<Mechanism>());
		}
	}

	public Mechanism getPoolItem(string name, Transform parent)
	{
		Mechanism me;
		List<Mechanism> lst = poolDic[name];
		if (lst.Count > 0)
		{
			me = lst[lst.Count - 1];
			lst.RemoveAt(lst.Count - 1);
		}
		else
		{
			me = Instantiate(prefabDic[name]).GetComponent<Mechanism>();
		}
		me.transform.SetParent(parent, false);
		me.prefabName = name;
		me.gameObject.SetActive(true);
		return me;
	}

	public void addPoolItem(string name, Mechanism item)
	{
		item.gameObject.SetActive(false);
		poolDic[name].Add(item);
	}

	public Transform getNewCreamAni(string name)
	{
		return Instantiate(prefabDic[name]);
	}
}

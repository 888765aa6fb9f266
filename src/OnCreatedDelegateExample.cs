using UnityEngine;
using PathologicalGames;

public class OnCreatedDelegateExample : MonoBehaviour
{
	public string poolName = "Shapes";

	/// <summary>
	/// Registers RunMe to be called with the pool when a pool named poolName is created.
	/// </summary>
	void Awake()
	{
		PoolManager.Pools.AddOnCreatedDelegate(this.poolName, RunMe);
	}

	//This method take a SpawnPool and runs whatever code you want. We run some Debug.Logs()
	public void RunMe(SpawnPool pool)
	{
		Debug.Log("OnCreatedDelegateExample RunMe ran for pool " + pool.poolName);
	}
}

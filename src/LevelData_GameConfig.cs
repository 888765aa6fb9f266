/*
 * Level config table. Each row holds a level number, an experience amount, its unit exponent, the
 * engine it unlocks and a name. Lookups by level or by unlocked engine scan the list and return
 * the first match, or null.
 */
using System;
using System.Data;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelData : ScriptableObject
{
	public List<LevelInfo> allData=new List<LevelInfo>();
	public void ReadData(DataTable i_dtData)
	{
		for (int i = 0; i < i_dtData.Rows.Count; i++) 
		{
			DataRow dr = i_dtData.Rows[i];
			LevelInfo levelInfo = new LevelInfo();
			levelInfo.getData(dr.ItemArray);
			allData.Add (levelInfo);
		}
	}

	public LevelInfo getConfigByLv(int Lv)
	{
		for (int i = 0; i < allData.Count; i++) 
		{
			LevelInfo data = allData [i];
			if (data.level == Lv) 
			{
				return data;
			}
		}
		return null;
	}

	public LevelInfo getConfigByBeltId(int beltId)
	{
		for (int i = 0; i < allData.Count; i++) 
		{
			LevelInfo data = allData [i];
			if (data.unlockBeltID == beltId) 
			{
				return data;
			}
		}
		return null;
	} 
}

[Serializable]
public class LevelInfo 
{
	public int level;  
	public int exp;  
	public int expUnit;  
	public int unlockBeltID;  
	public string name;  
	public void getData(object[] data)
	{
		int index = 0;
		level = GameDataUtils.ReadInt (data[index++].ToString());
		exp = GameDataUtils.ReadInt (data[index++].ToString());
		expUnit = GameDataUtils.ReadInt (data[index++].ToString());
		unlockBeltID = GameDataUtils.ReadInt (data[index++].ToString());
		name = data[index++].ToString ();
	}
	/// <summary>
	/// Experience is exp × 1000^expUnit, so 5 with unit 2 is 5,000,000. It goes through GameMgr, so
	/// it only works once that singleton exists.
	/// </summary>
	public BigInteger getExp()
	{
		return GameMgr.getInst().getBigInteger(exp,expUnit);
	}

}

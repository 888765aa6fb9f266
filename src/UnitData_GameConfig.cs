/*
 * Table of magnitude suffixes. ReadData keeps column 1 of each row, and index n holds the suffix
 * GameMgr's formatting uses for 1000^n.
 */
using System;
using System.Data;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UnitData : ScriptableObject
{
	public List<string> unitAllData=new List<string>();
	public void ReadData(DataTable i_dtData)
	{
		for (int i = 0; i < i_dtData.Rows.Count; i++) 
		{
			DataRow dr = i_dtData.Rows[i];
			UnitInfo unitInfo = new UnitInfo();
			unitInfo.getData(dr.ItemArray);
			unitAllData.Add (unitInfo.unit);
		}
	}

	/// <summary>
	/// An index past the end yields an empty string.
	/// </summary>
	public string getConfigByIndex(int index)
	{
		if (index >= unitAllData.Count) 
		{
			return string.Empty;
		}
		return unitAllData[index];
	}
}

[Serializable]
public class UnitInfo 
{
	public string unit;  
	public void getData(object[] data)
	{	
		int index = 1;
		unit = data[index++].ToString();
	}

}

/*
 * Localized text table. ReadData turns each data-table row into a LanguageInfo, and getConfigByID
 * returns the first row with a matching id by linear scan, or null.
 */
using System;
using System.Data;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LanguageData : ScriptableObject
{
	public List<LanguageInfo> languageAllData=new List<LanguageInfo>();
	public void ReadData(DataTable i_dtData)
	{
		for (int i = 0; i < i_dtData.Rows.Count; i++) 
		{
			DataRow dr = i_dtData.Rows[i];
			LanguageInfo langData = new LanguageInfo();
			langData.getData(dr.ItemArray);
			languageAllData.Add (langData);
		}
	}

	public LanguageInfo getConfigByID(int id)
	{
		for (int i = 0; i < languageAllData.Count; i++) 
		{
			LanguageInfo data = languageAllData [i];
			if (data.Id == id) 
			{
				return data;
			}
		}
		return null;
	}
}

[Serializable]
public class LanguageInfo 
{
	public int Id;  
	public List<string> languageLst = new List<string>();
	public void getData(object[] data)
	{
		
		int index = 0;
		// Column 0 is the id; columns 1 to 9 become nine texts, so a valid language index is 0 to
		// 8.
		Id =  GameDataUtils.ReadInt (data[index++].ToString());

		for (int i = 1; i < 10; i++) 
		{
			string str = data [i].ToString ();
			languageLst.Add(str);
		}  
	}

}

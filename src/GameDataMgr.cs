/*
 * Boots the game. Awake registers a persistent singleton and restores the chosen language index
 * from PlayerPrefs. A coroutine then downloads the language, level and unit config bundles one
 * after another, and loads the "game" scene only after all three are assigned, so code in that
 * scene can read the tables through getInst. The text helpers look up a language row by id and
 * pick the column for the current language index.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameDataMgr:MonoBehaviour
{
	[HideInInspector]
	public LanguageData languageData;
	[HideInInspector]
	public LevelData levelData;
	[HideInInspector]
	public UnitData unitData;
	private static GameDataMgr instance;
	private int curLanguageId = 0;
	public int languageID
	{
		get{ return curLanguageId; }
		set{ curLanguageId = value;}
	}

	public static GameDataMgr getInst()
	{
		return instance;
	}
	void Awake()
	{
		DontDestroyOnLoad (gameObject);
		// Defaults to 1 when nothing was saved; the value indexes LanguageInfo.languageLst.
		languageID = PlayerPrefs.GetInt ("languageID", 1);
		instance = this;
		DontDestroyOnLoad (gameObject);
		StartCoroutine (LoadGameData ());
	}

	public IEnumerator LoadGameData()
	{
		string szPath = ResPath.ResBaseUrl+ResPath.PlatformUrl;
		WWW languageWww =new WWW(szPath + "language.assetbundle");
		yield return languageWww;
		languageData =  languageWww.assetBundle.mainAsset as LanguageData;

		WWW levelWww =new WWW(szPath + "lvupExp.assetbundle");
		yield return levelWww;
		levelData =  levelWww.assetBundle.mainAsset as LevelData;

		WWW unitWww =new WWW(szPath + "Unit.assetbundle");
		yield return unitWww;
		unitData =  unitWww.assetBundle.mainAsset as UnitData;

		SceneManager.LoadScene ("game");
	}

	public void setLanguageTxt(Text txt,int id)
	{
		// An id with no row leaves the text unchanged, while getLanguageTxt returns an empty
		// string.
		LanguageInfo data = languageData.getConfigByID (id);
		if (data != null) 
		{
			txt.text = data.languageLst [languageID];
		}
	}

	public string getLanguageTxt(int id)
	{
		LanguageInfo data = languageData.getConfigByID (id);
		if (data != null) 
		{
			return data.languageLst [languageID];
		}
		return string.Empty;
	}

	public void setLanguageTxt(TextMesh txt,int id)
	{
		LanguageInfo data = languageData.getConfigByID (id);
		if (data != null) 
		{
			txt.text = data.languageLst [languageID];
		}
	}
}

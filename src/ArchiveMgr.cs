/*
 * Keeps one save archive for the whole run: the component survives scene loads, exposes itself
 * through getInst, and on Awake reads the archive and at once tries to write it back. Reading
 * builds a fixed test archive, deserializes the file under persistentDataPath, or starts a fresh
 * archive and clears PlayerPrefs. Writing happens only while the active scene is "game" and first
 * hands curArchive to GameMgr.save; pausing and quitting both trigger it.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class DataInterface
{
}

public class ArchiveMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so getInst returns null before this component's Awake has run, and a second
    /// ArchiveMgr would replace it.
    /// </summary>
    private static ArchiveMgr instance;
    [HideInInspector]
    public Archive curArchive;
    private BinarySaver BS = new BinarySaver();
    private string ArchiveName = "AAAA";
    /// <summary>
    /// When true, ReadArchive ignores an existing save file and takes the fresh-archive path, which
    /// also wipes PlayerPrefs.
    /// </summary>
    public bool clearSave;
    /// <summary>
    /// When true, ReadArchive never touches the file and returns a fixed archive: level 100, five
    /// engines with ids 1 to 5 at level 1 in state 2, and guideIndex 10.
    /// </summary>
    public bool isTest;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        instance = this;
        LoadGame();//加载存档
        // Writes straight after loading, but SaveArchive does nothing unless the active scene is
        // named "game".
        SaveGame();
    }

    public static ArchiveMgr getInst()
    {
        return instance;
    }

    public void SaveGame()
    {
        SaveArchive();
    }

    public void LoadGame()
    {
        ReadArchive();
    }

    private void SaveByJson()
    {
    }

    private void LoadByJson()
    {
    }

    public void SaveArchive()
    {
        string file = Application.persistentDataPath + "/" + ArchiveName;
        if (curArchive != null)
        {
            if (SceneManager.GetActiveScene().name == "game")
            {
                // GameMgr.save receives curArchive before the file is written, so whatever it sets
                // on the archive ends up in the save.
                GameMgr.getInst().save(curArchive);
                BS.SerializeObject(curArchive, file);
            }
        }
    }

    public Archive ReadArchive()
    {
        string file = Application.persistentDataPath + "/" + ArchiveName;
        Debug.Log("save path:" + file);
        if (isTest)
        {
            curArchive = new Archive();
            curArchive.level = 100;
            curArchive.gold = "156185611253541321161815435163541354397565960";
            curArchive.needExp = "0";
            curArchive.loginNum = 9;
            curArchive.lastOffLineTime = GameDataUtils.getCurTicks();
            curArchive.lvOnlineTime = 0;
            curArchive.subscriptionState = false;
            curArchive.birthDay = GameDataUtils.getCurDayString();
            curArchive.engineDic = new Dictionary<int, EngineInfo>();
            for (int i = 0; i < 5; i++)
            {
                EngineInfo engineInfo = new EngineInfo();
                engineInfo.id = i + 1;
                engineInfo.lv = 1;
                engineInfo.state = 2;
                curArchive.engineDic.Add(i + 1, engineInfo);
            }
            curArchive.buffLst = new List<EventBuffInfo>();
            curArchive.guideIndex = 10;
        }
        else
        {
            if (BS.hasFile(file) && !clearSave)
            {
                // A file whose root object is not an Archive yields null here, while a type
                // rejected by BinarySaver's binder throws from this call.
                curArchive = BS.DeserializeObject(file);
                return curArchive;
            }
            else
            {
                curArchive = new Archive();
                PlayerPrefs.DeleteAll();
                // A new Archive leaves birthDay null, so on this path it is always set to today,
                // which makes isNewPlayer true for the rest of that day.
                if (curArchive.birthDay == null)
                {
                    curArchive.birthDay = GameDataUtils.getCurDayString();
                }
            }
        }
        return curArchive;
    }

    public bool isNewPlayer()
    {
        // Plain string equality with today's day string: true only on the day the archive was
        // created.
        if (curArchive.birthDay == GameDataUtils.getCurDayString())
        {
            return true;
        }
        return false;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log(">>>>>>>>>>>>>>>Archive Pause:" + pauseStatus);
        if (pauseStatus)
        {
            PlatformHelper.getInst().applicationQuit();
            SaveGame();
        }
        else
        {
            // On resume the offline handling runs only when a GameUIMgr instance exists.
            if (GameUIMgr.getInst())
            {
                GameMgr.getInst().setOfflineSecond();
                GameUIMgr.getInst().showOfflineEarn(false);
            }
        }
    }

    private void OnApplicationQuit()
    {
        Debug.Log(">>>>>>>>>>>>>>>Archive Quit:");
        PlatformHelper.getInst().applicationQuit();
        SaveGame();
    }
}

/*
 * Keeps one shared GameData record of gold, item and equipment lists and a redeem code, tagged
 * with the device's unique identifier, and saves it as XML to gamedb.dat under the persistent data
 * path. Load reads that file back, keeps its contents only when the stored key matches this
 * device, and then loads the character, pet, achievement, daily quest and login award configs.
 * When no file exists, it clears the in-memory data, loads the same configs and fills the scene
 * unlock flags from the scene config instead; IsJson records which branch ran.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;


public class GameData
{
    public string key;                  // 唯一码

    public int gold;                    // 金币

    public string code = string.Empty;  // 兑换码

    public List<string> items = new List<string>();

    public List<string> equips = new List<string>();

    public GameData()
    {
        gold = 0;
        items.Clear();
        equips.Clear();
    }
}

public class  GameDataManager
{
    protected static GameDataManager instance;
    public GameData gameData;

    public GameDataManager()
    {
        gameData = new GameData();
        // Load compares against this key, so a save file written on another device does not
        // replace the current data.
        gameData.key = SystemInfo.deviceUniqueIdentifier;
    }

    private string dataFileName = "gamedb.dat";

    /// <summary>
    /// true表示成功读到了存档文件;false表示没有读到存档文件
    /// </summary>
    public bool IsJson { get; private set; }
    private XmlSaver xs = new XmlSaver();

    public static GameDataManager getInstance()
    {
        if (instance == null)
        {
            instance = new GameDataManager();
        }
        return instance;
    }

    public void Save()
    {
        string path = GetDataPath() + "/" + dataFileName;
        string serializedStr = xs.SerializeObject(gameData, typeof(GameData));
        xs.CreateXML(path, serializedStr);

    }

    public void Load()
    {
        string path = GetDataPath() + "/" + dataFileName;
        if (xs.hasFile(path))
        {
            string content = xs.LoadXML(path);
            GameData gamedata2 = xs.DeserializeObject(content, typeof(GameData)) as GameData;
            // On a key mismatch the freshly constructed data stays in place, yet the branch still
            // counts as a file read and the following loads run.
            if (gamedata2.key == gameData.key)
            {
                gameData = gamedata2;
            }
            else
            {
                
            }
            IsJson = true;
            CharacterConfig.loadFromLocal();
            PetConfig.loadFromLocal();
            AchieveConfig.loadFromLocal();
            DayQuestConfig.loadFromLocal();
            LoginAwardConfig.loadFromLocal();
            //读取游戏数据
            DataManager.instance.ReadData();
        }
        else
        {
            if (gameData != null)
            {
                gameData.items.Clear();
                gameData.equips.Clear();
                gameData.gold = 0;
     
            }
            CharacterConfig.loadFromLocal();
            PetConfig.loadFromLocal();
            AchieveConfig.loadFromLocal();
            DayQuestConfig.loadFromLocal();
            LoginAwardConfig.loadFromLocal();
            LoadLockScene();
            IsJson = false;
        }
    }

    void LoadLockScene()
    {
        // SceneID ends as the highest index whose config is unlocked: flags true, true, false give
        // 1. With none unlocked, SceneID keeps its previous value.
        int length = ConfigGenetic.GetInstance().GetSceneLength();
        DataManager.instance.dataAI.unLock = new bool[length];
        for (int i = 0; i < length; i++)
        {
            bool lockState = ConfigGenetic.GetInstance().GetScene(i).UnLock;
            DataManager.instance.dataAI.unLock[i] = lockState;
            if (lockState)
            {
                DataManager.instance.dataAI.SceneID = i;
            }
        }
    }

    public string GetPathFileName()
    {
        return GetDataPath() + "/" + dataFileName;
    }

    string GetDataPath()
    {
        return Application.persistentDataPath;
    }
}

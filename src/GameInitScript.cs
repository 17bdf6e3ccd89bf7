/*
 * Keeps per-level results, a star count and a least step count, in a static dictionary keyed by
 * level number. Start loads the dictionary as JSON from ES2 storage under the key "LevelInfo",
 * when that key exists. Every SetLevelInfo call writes the whole dictionary back under the same
 * key. Reads of a level with no entry get a default Level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameInitScript : MonoBehaviour
{
    public static GameInitScript instance;

    public static Dictionary<int, Level> levelInfo = new Dictionary<int, Level>();	// 关卡信息
    public static int HighestLevel
    {
        get { return highestLevel; }
        set { highestLevel = value; }
    }

    private static int highestLevel = 1;

    void Start()
    {
        instance = this;
        // If nothing is saved, or before Start runs, the dictionary stays empty and every lookup
        // falls back to defaults.
        if (ES2.Exists("LevelInfo"))
            levelInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<int, Level>>(ES2.Load<string>("LevelInfo"));
    }

    /// <summary>
    /// 关卡信息从数组获取
    /// </summary>
    public static Level GetLevelInfo(int level)
    {
        if (levelInfo.ContainsKey(level))
            return levelInfo[level];
        // The default has 0 stars and 10000 steps, and it is not stored in the dictionary.
        return new Level();
    }

    /// <summary>
    /// 关卡信息存入数组
    /// </summary>
    public static void SetLevelInfo(int level, Level info)
    {
        if (levelInfo.ContainsKey(level))
            levelInfo[level] = info;
        else
            levelInfo.Add(level, info);
        // The full dictionary is reserialized on every call, so each change is persisted
        // immediately.
        ES2.Save(Newtonsoft.Json.JsonConvert.SerializeObject(levelInfo), "LevelInfo");
    }
}

[Serializable]
public class Level
{
    public int star;
    public int least_step;

    public Level(int starNum = 0, int step = 10000)
    {
        this.star = starNum;
        this.least_step = step;
    }
}

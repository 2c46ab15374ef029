/*
 * Stages sorted by level, plus balance settings for after the boss turn and for the final stage.
 * Get maps any level to the stage with the greatest level not above it, or to the first stage when
 * the level is below all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class DataStageGroup : IDataGroup
{
    public List<DataStage> data;

    /// <summary>
    /// 보스 턴 이후 난이도
    /// </summary>
    public DataStageBalance after_boss;

    /// <summary>
    /// 최종 스테이지 난이도
    /// </summary>
    public DataStageBalance last;


    public int GetLastLevel()
    {
        // Needs at least one stage; since PostSerialize sorts by level, this is the highest level.
        return data[data.Count - 1].level;
    }

    public void PostSerialize()
    {
        // Sorting first lets Get and GetLastLevel rely on ascending levels.
        data.Sort((DataStage l, DataStage r) => { return l.level.CompareTo(r.level); });

        foreach (var item in data)
        {
            item.PostSerialize();
        }
    }

    public bool IsValid()
    {
        return 0 < data.Count && data.All(x => x.IsValid()) && this.after_boss.IsValid() && this.last.IsValid();
    }

    public IData[] GetJson()
    {
        return data.ToArray();
    }

    public DataStage Get(int level)
    {
        if (data.Count == 0)
        {
            return null;
        }

        for (var i = 0; i < data.Count; ++i)
        {
            var item = data[i];
            if (level < item.level)
            {
                // Example with levels 1, 5 and 10: level 7 stops at 10 and returns level 5; level
                // 0 stops at index 0 and returns level 1; level 12 never stops and falls to the
                // last stage.
                return data[Mathf.Max(0, i - 1)];
            }
        }
        return data[data.Count - 1];
    }
}

/*
 * Deserialized list of potion entries, returned whole by GetJson or filtered by group number
 * through Find.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 포션 그룹 정보 파싱
/// </summary>
[Serializable]
public class DataPotionGroup : DataCardGroup
{
    public List<DataPotion> data;


    public DataPotionGroup()
    {
    }

    public override DataCard[] GetJson()
    {
        return data.ToArray();
    }

    public DataPotion[] Find(int group)
    {
        // Returns an empty array when no potion has that group.
        return data.FindAll((DataPotion x) => { return x.group == group; }).ToArray();
    }
}

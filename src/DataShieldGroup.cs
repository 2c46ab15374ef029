/*
 * Deserialized list of shield entries, returned whole by GetJson or filtered by group number
 * through Find.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 방패 그룹 정보 파싱
/// </summary>
[Serializable]
public class DataShieldGroup : DataCardGroup
{
    public List<DataShield> data;


    public DataShieldGroup()
    {
    }

    public override DataCard[] GetJson()
    {
        return data.ToArray();
    }

    public DataShield[] Find(int group)
    {
        // Returns an empty array when no shield has that group.
        return data.FindAll((DataShield x) => { return x.group == group; }).ToArray();
    }
}

/*
 * Deserialized list of monster card entries, handed out as a DataCard array through GetJson.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 몬스터 그룹 정보 파싱
/// </summary>
[Serializable]
public class DataMonsterGroup : DataCardGroup
{
    public List<DataMonster> data;


    public DataMonsterGroup()
    {
    }

    public override DataCard[] GetJson()
    {
        return data.ToArray();
    }
}

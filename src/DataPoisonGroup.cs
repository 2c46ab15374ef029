/*
 * Deserialized list of poison card entries, exposed to callers as a DataCard array through
 * GetJson.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 독 그룹 정보 파싱
/// </summary>
[Serializable]
public class DataPoisonGroup : DataCardGroup
{
    public List<DataPoison> data;


    public DataPoisonGroup()
    {
    }

    public override DataCard[] GetJson()
    {
        return data.ToArray();
    }
}

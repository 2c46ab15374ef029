/*
 * Deserialized list of weapon entries, returned whole by GetJson or filtered by group number
 * through Find.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 무기 그룹 정보 파싱
/// </summary>
[Serializable]
public class DataWeaponGroup : DataCardGroup
{
    public List<DataWeapon> data;


    public DataWeaponGroup()
    {
    }

    public override DataCard[] GetJson()
    {
        return data.ToArray();
    }

    public DataWeapon[] Find(int group)
    {
        // Returns an empty array when no weapon has that group.
        return data.FindAll((DataWeapon x) => { return x.group == group; }).ToArray();
    }
}

/*
 * Shield card data whose armor must be positive; PostSerialize appends a Shield skill after the
 * base setup runs.
 */
using System;
using UnityEngine;

/// <summary>
/// 방패 정보 파싱
/// </summary>
[Serializable]
public class DataShield : DataCard
{
    public int armor;


    public DataShield()
    {
    }

    public override void PostSerialize(eCardType type)
    {
        base.PostSerialize(type);

        Skills.Add(new DataSkill(eSkillType.Shield, 0));
    }

    public override bool IsValid()
    {
        return base.IsValid() && 0 < armor;
    }
}

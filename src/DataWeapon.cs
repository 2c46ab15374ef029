/*
 * Weapon card data whose damage must be positive; PostSerialize appends a Weapon skill after the
 * base setup runs.
 */
using System;
using UnityEngine;

/// <summary>
/// 무기 정보 파싱
/// </summary>
[Serializable]
public class DataWeapon : DataCard
{
    public int damage;


    public DataWeapon()
    {
    }

    public override void PostSerialize(eCardType type)
    {
        base.PostSerialize(type);

        Skills.Add(new DataSkill(eSkillType.Weapon, 0));
    }

    public override bool IsValid()
    {
        return base.IsValid() && 0 < damage;
    }
}

/*
 * Potion card data whose hp is the heal amount and must be positive; PostSerialize appends a
 * Potion skill after base setup.
 */
using System;
using UnityEngine;

/// <summary>
/// 포션 정보 파싱
/// </summary>
[Serializable]
public class DataPotion : DataCard
{
    public int hp;


    public DataPotion()
    {
    }

    public override void PostSerialize(eCardType type)
    {
        base.PostSerialize(type);

        Skills.Add(new DataSkill(eSkillType.Potion, 0));
    }

    public override bool IsValid()
    {
        return base.IsValid() && 0 < hp;
    }
}

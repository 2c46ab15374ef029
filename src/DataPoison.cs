/*
 * Poison card data: a duration and a per-tick damage, both required to be positive, plus a Poison
 * skill appended after base setup.
 */
using System;
using UnityEngine;

[Serializable]
public class DataPoison : DataCard
{
    public int duration;
    public int tick_damage;


    public DataPoison()
    {
    }

    public override void PostSerialize(eCardType type)
    {
        base.PostSerialize(type);

        Skills.Add(new DataSkill(eSkillType.Poison, 0));
    }

    public override bool IsValid()
    {
        return base.IsValid() && 0 < duration && 0 < tick_damage;
    }

    public override void Fill(DataCard data)
    {
        base.Fill(data);

        // The target must be a DataPoison; after the base fields, this entry's duration and tick
        // damage are copied into it.
        var card = data as DataPoison;
        card.duration = duration;
        card.tick_damage = tick_damage;
    }
}

/*
 * Antidote card data and its JSON group. PostSerialize gives each antidote the Antidote skill, and
 * Find returns the antidotes of one group number in list order for the loot tables.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class DataAntidote : DataCard
{
    public DataAntidote() : base()
    {}

    public override void PostSerialize(eCardType type)
    {
        base.PostSerialize(type);

        Skills.Add(new DataSkill(eSkillType.Antidote));
    }
}

[System.Serializable]
public class DataAntidoteGroup : DataCardGroup
{
    public List<DataAntidote> data;

    public override DataCard[] GetJson()
    {
        return data.ToArray();
    }

    public DataAntidote[] Find(int group)
    {
        return
            data.FindAll(x => x.group == group).ToArray();
    }
}

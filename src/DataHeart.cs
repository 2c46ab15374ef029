/*
 * Heart card data and its JSON group. Each heart gets the Heart skill and needs a positive hp to
 * be valid, and Find returns the hearts of one group number for the loot tables.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class DataHeart : DataCard
{
    public int hp;

    public DataHeart() : base()
    {}

    public override void PostSerialize(eCardType type)
    {
        base.PostSerialize(type);
        Skills.Add(new DataSkill(eSkillType.Heart));
    }

    public override bool IsValid()
    {
        return
            base.IsValid() &&
            0 < hp;
    }
}

[System.Serializable]
public class DataHeartGroup : DataCardGroup
{
    public List<DataHeart> data;

    public override DataCard[] GetJson()
    {
        return data.ToArray();
    }

    public DataHeart[] Find(int group)
    {
        return 
            data.FindAll(x => x.group == group).ToArray();
    }
}

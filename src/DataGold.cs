/*
 * Gold card data and its JSON group. Each gold card gets the Gold skill and a dice weight of 1,
 * and holds a min–max amount range.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class DataGold : DataCard
{
    public int min;
    public int max;

    public DataGold() : base()
    {}

    public override void PostSerialize(eCardType type)
    {
        base.PostSerialize(type);

        Skills.Add(new DataSkill(eSkillType.Gold));

        dice = 1;
    }

    public override bool IsValid()
    {
        return
            base.IsValid() &&
            0 < min &&
            !(min > max);
    }

    public int GetRandom()
    {
        // Integer Range excludes its upper bound, so the +1 makes max reachable: min 5 and max 10
        // yield 5 to 10.
        return Random.Range(min, max +1);
    }
}

[System.Serializable]
public class DataGoldGroup : DataCardGroup
{
    public List<DataGold> data;

    public override DataCard[] GetJson()
    {
        return data.ToArray();
    }

    public DataGold[] Find(int group)
    {
        return
            data.FindAll(x => x.group == group).ToArray();
    }
}

/*
 * Boss card data, the same as monster data except that PostSerialize sets each boss's dice weight
 * to 1 after the base setup; the group lists bosses read from JSON.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class DataBoss : DataMonster
{
    public DataBoss() : base()
    {}

    public override void PostSerialize(eCardType type)
    {
        base.PostSerialize(type);

        dice = 1;
    }
}

[System.Serializable]
public class DataBossGroup : DataMonsterGroup
{
    public List<DataBoss> data;

    public override DataCard[] GetJson()
    {
        return data.ToArray();
    }
}

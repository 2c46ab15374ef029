/*
 * Holds random card entries plus a list of allowed spawn type names. PostSerialize turns those
 * names into a set, and IsValid then requires every entry's SpawnType to be in that set. GetDices
 * sums entry dice per spawn type for one group. PostSerialize must run before IsValid, because the
 * set is built there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DataRandomGroup : DataCardGroup
{
    public List<string> types;
    public List<DataRandom> data;

    private HashSet<eCardType> m_types;


    public DataRandomGroup()
    {
    }

    public override DataCard[] GetJson()
    {
        return data.ToArray();
    }

    public override void PostSerialize(eCardType type)
    {
        base.PostSerialize(type);

        m_types = new HashSet<eCardType>();
        // Names that fail to parse are skipped silently, so they never allow any type.
        foreach (var spawn in types)
        {
            try
            {
                var spawnType = (eCardType)Enum.Parse(typeof(eCardType), spawn, true);
                m_types.Add(spawnType);
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Each slot index is a spawn type's enum value; types whose value falls outside the array are
    /// left out of the sums.
    /// </summary>
    public int[] GetDices(int group)
    {
        var ret = new int[14];
        for (var i = 0; i < ret.Length; ++i)
        {
            ret[i] = 0;
        }

        var cards = PickCards(group);
        foreach (var card in cards)
        {
            var item = card as DataRandom;
            var type = (int)item.SpawnType;
            if (0 <= type && type < ret.Length)
            {
                // Example: two Potion entries with dice 3 and 2 leave 5 in the Potion slot.
                ret[type] += item.dice;
            }
        }
        return ret;
    }

    public override bool IsValid()
    {
        if (!base.IsValid())
        {
            return false;
        }

        // Example: with types Monster and Potion, a single entry that spawns Weapon makes the
        // whole group invalid.
        foreach (DataRandom card in this.data)
        {
            if (!m_types.Contains(card.SpawnType))
            {
                return false;
            }
        }
        return true;
    }
}

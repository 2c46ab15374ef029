/*
 * Random card data that names, as a string, the card type it spawns. The name becomes SpawnType
 * after deserialization, and validity needs a known type and non-negative gold.
 */
using System;
using UnityEngine;

[Serializable]
public class DataRandom : DataCard
{
    public string spawn_type;
    /// <summary>
    /// Starts at -1, which fails IsValid unless it is replaced by zero or more.
    /// </summary>
    public int gold = -1;


    public eCardType SpawnType { get; private set; }


    public DataRandom()
    {
    }

    public override void PostSerialize(eCardType type)
    {
        base.PostSerialize(type);

        // Parsing ignores case, so "monster" and "Monster" both map to Monster. Any unknown name
        // becomes None, which IsValid rejects.
        try
        {
            SpawnType = (eCardType)Enum.Parse(typeof(eCardType), spawn_type, true);
        }
        catch
        {
            SpawnType = eCardType.None;
        }

        Skills.Add(new DataSkill(eSkillType.Random, 0));
    }

    public override bool IsValid()
    {
        return base.IsValid() && (eCardType.None != SpawnType) && (0 <= gold);
    }
}

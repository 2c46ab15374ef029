/*
 * Hero card data and its JSON group. PostSerialize gives each hero the HeroAttack skill and puts
 * it in group 1. The group's Link then adds the skipturn skill and the hero's skill1 from the
 * skill table.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class DataHero : DataCard
{
    public int      id;
    public bool		ad = false;
    public int  	hp;
    public int  	damage;
    public int      armor;
    public string   skill1 = string.Empty;
    public string   skill2 = string.Empty;

    public static readonly int DefaultSkillCount = 2;

    public DataHero() : base()
    {}

    public override void PostSerialize(eCardType type)
    {
        base.PostSerialize(type);
        Skills.Add(new DataSkill(eSkillType.HeroAttack));
        group = 1;
    }

    /// <summary>
    /// A hero needs more than DefaultSkillCount (2) skills. It passes only after Link has added two
    /// skills to HeroAttack, making 3.
    /// </summary>
    public override bool IsValid()
    {
        return
            base.IsValid() &&
            0 < id &&
            0 < hp &&
            0 < damage &&
            0 <= armor &&
            DataHero.DefaultSkillCount < Skills.Count;
    }

    public void AddSkill(DataSkill skill)
    {
        Skills.Add(skill);
    }
}

[System.Serializable]
public class DataHeroGroup : DataCardGroup
{
    public List<DataHero> data;

    public override DataCard[] GetJson()
    {
        return data.ToArray();
    }

    public void Link(DataSkillGroup skills)
    {
        foreach (var d in data) {
            d.AddSkill(skills.Find("skipturn"));
            d.AddSkill(skills.Find(d.skill1));
        }
    }
}

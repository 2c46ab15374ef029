/*
 * Monster card data: stats, score and the loot group the monster drops from, plus the
 * MonsterAttack skill added at PostSerialize. Score and loot_group start at -1 and must be 0 or
 * more to pass IsValid.
 */
using UnityEngine;

[System.Serializable]
public class DataMonster : DataCard
{
    public int 	hp;
    public int 	damage;
    public int 	armor;
    public int	score = -1;

    public int  loot_group = -1;

    public DataMonster() : base()
    {}

    public override void PostSerialize(eCardType type)
    {
        base.PostSerialize(type);
        Skills.Add(new DataSkill(eSkillType.MonsterAttack));
    }

    public override bool IsValid()
    {
        return
            base.IsValid() &&
            0 < hp &&
            0 < damage &&
            0 <= armor &&
            0 <= score &&
            !(0 > loot_group);
    }

    /// <summary>
    /// Also copies the monster stats; the target must be a DataMonster.
    /// </summary>
    public override void Fill(DataCard data)
    {
        base.Fill(data);

        var d = data as DataMonster;
        d.hp = hp;
        d.damage = damage;
        d.armor = armor;
        d.score = score;
        d.loot_group = loot_group;
    }
}

/*
 * Trash card data that forces its dice weight to 1 and appends a Trash skill after base setup.
 */
using System;
using UnityEngine;

[Serializable]
public class DataTrash : DataCard
{
    public DataTrash()
    {
    }

    public override void PostSerialize(eCardType type)
    {
        base.PostSerialize(type);

        this.dice = 1;
        Skills.Add(new DataSkill(eSkillType.Trash, 0));
    }
}

/*
 * Random card that stores only its type and data, uses CardRandomView, and calls Init with no
 * arguments on each of its skills.
 */
using UnityEngine;

class CardRandom : CardBase
{
    private DataRandom m_data;

    public override void SetData(DataCard data)
    {
        Type = data.Type;
        Data = data;
        NotifyDataChange();
    }

    protected override ICardView CreateView()
    {
        return gameObject.AddComponent<CardRandomView>();
    }

    public override void InitSkills()
    {
        base.InitSkills();
        foreach (var skill in Skills)
        {
            // Each skill is expected to be a SkillRandom; the as-cast gives null for other types.
            var randomSkill = skill as SkillRandom;
            randomSkill.Init();
        }
    }
}

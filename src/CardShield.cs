/*
 * Shield card whose Armor stat comes from the data's armor and whose data is passed to each
 * SkillShield. Any state other than Idle turns into Destroy.
 */
using UnityEngine;

class CardShield : CardBase
{
    private DataShield m_data;

    public override void SetData(DataCard data)
    {
        m_data = data as DataShield;
        Type = m_data.Type;
        Armor = new CardStat(m_data.armor, keepBase: false);
        Data = m_data;
        NotifyDataChange();
    }

    public override void InitSkills()
    {
        base.InitSkills();
        foreach (var skill in Skills)
        {
            // Each skill is expected to be a SkillShield; the as-cast gives null otherwise.
            var shieldSkill = skill as SkillShield;
            shieldSkill.Init(m_data);
        }
    }

    public override void ChangeState(eCardState state)
    {
        if (state != eCardState.Idle)
        {
            state = eCardState.Destroy;
        }
        base.ChangeState(state);
    }
}

/*
 * Antidote card that keeps its antidote data and passes it to each of its skills. It goes straight
 * to Destroy on any state other than Idle.
 */
using UnityEngine;

class CardAntidote : CardBase
{
    private DataAntidote m_data;

    public override void SetData(DataCard data)
    {
        m_data = data as DataAntidote;
        Type = m_data.Type;
        Data = m_data;
        NotifyDataChange();
    }

    public override void InitSkills()
    {
        base.InitSkills();
        foreach (var skill in Skills)
        {
            // Each skill is expected to be a SkillAntidote, since the as-cast yields null for any
            // other skill type.
            var antidoteSkill = skill as SkillAntidote;
            antidoteSkill.Init(m_data);
        }
    }

    public override void ChangeState(eCardState state)
    {
        // Any non-Idle request, such as Loot, is redirected to Destroy before the base handles it.
        if (state != eCardState.Idle)
        {
            state = eCardState.Destroy;
        }
        base.ChangeState(state);
    }
}

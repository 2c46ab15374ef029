/*
 * Heart card that sets its HP stat from the data's hp and passes the data to each SkillHeart. Any
 * state other than Idle turns into Destroy.
 */
using UnityEngine;

class CardHeart : CardBase
{
    private DataHeart m_data;

    public override void SetData(DataCard data)
    {
        m_data = data as DataHeart;
        Type = m_data.Type;
        HP = new CardStat(m_data.hp, keepBase: false);
        Data = m_data;
        NotifyDataChange();
    }

    public override void InitSkills()
    {
        base.InitSkills();
        foreach (var skill in Skills)
        {
            // Each skill is expected to be a SkillHeart; the as-cast gives null for any other
            // type.
            var heartSkill = skill as SkillHeart;
            heartSkill.Init(m_data);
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

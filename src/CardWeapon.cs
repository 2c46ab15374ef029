/*
 * Weapon card whose Damage stat comes from the data's damage and whose data is passed to each
 * SkillWeapon. Any state other than Idle turns into Destroy.
 */
using UnityEngine;

class CardWeapon : CardBase
{
    private DataWeapon m_data;

    public override void SetData(DataCard data)
    {
        m_data = data as DataWeapon;
        Type = m_data.Type;
        Damage = new CardStat(m_data.damage, keepBase: false);
        Data = m_data;
        NotifyDataChange();
    }

    public override void InitSkills()
    {
        base.InitSkills();
        foreach (var skill in Skills)
        {
            // Each skill is expected to be a SkillWeapon, or the as-cast yields null.
            var weaponSkill = skill as SkillWeapon;
            weaponSkill.Init(m_data);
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

/*
 * Poison card whose Damage stat holds the data's tick damage and which uses CardPoisonView. Any
 * state other than Idle becomes Destroy.
 */
using UnityEngine;

class CardPoison : CardBase
{
    private DataPoison m_data;

    public override void SetData(DataCard data)
    {
        m_data = data as DataPoison;
        Type = m_data.Type;
        Damage = new CardStat(m_data.tick_damage, keepBase: false);
        Data = m_data;
        NotifyDataChange();
    }

    public override void ChangeState(eCardState state)
    {
        if (state != eCardState.Idle)
        {
            state = eCardState.Destroy;
        }
        base.ChangeState(state);
    }

    protected override ICardView CreateView()
    {
        return gameObject.AddComponent<CardPoisonView>();
    }
}

/*
 * Gold card whose Gold stat is a random amount drawn from its data once in SetData. Any state
 * other than Idle becomes Destroy.
 */
using UnityEngine;

class CardGold : CardBase
{
    private DataGold m_data;

    public override void SetData(DataCard data)
    {
        m_data = data as DataGold;
        Type = data.Type;
        Gold = new CardStat(m_data.GetRandom(), keepBase: false);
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
}

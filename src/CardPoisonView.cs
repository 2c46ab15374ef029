/*
 * Poison view that hides all properties except Turn. Turn shows a new stat built from the data's
 * duration instead of the card's Block.
 */
using UnityEngine;

class CardPoisonView : CardView
{
    private DataPoison m_data;

    public override void Initialize(CardViewCreationParam param)
    {
        base.Initialize(param);
        m_data = param.card.Data as DataPoison;
        ShowProps(false);
        // This stat is separate from the card, so the shown duration stays at the data value.
        CardStat stat = new CardStat(m_data.duration, keepBase: false);
        CardProperty prop = m_props[(int)ePropType.Turn] as CardProperty;
        prop.SetStat(stat);
        prop.Show(true);
    }

    protected override void OnDataChanged(ICard card)
    {
        base.OnDataChanged(card);
    }
}

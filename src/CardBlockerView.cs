/*
 * Blocker view that shows only the Turn property, and swaps to the ground sprite with a scale
 * effect once the card is in Loot.
 */
using UnityEngine;

class CardBlockerView : CardView
{
    private DataBlocker m_data;

    public override void Initialize(CardViewCreationParam param)
    {
        base.Initialize(param);
        m_data = param.card.Data as DataBlocker;
        // Hides every property first so that only Turn is shown afterwards.
        ShowProps(false);
        m_props[(int)ePropType.Turn].Show(true);
    }

    protected override void OnDataChanged(ICard card)
    {
        base.OnDataChanged(card);
        // Checked after the base refresh so the ground sprite replaces whatever sprite the base
        // set.
        if (card.State == eCardState.Loot)
        {
            SetSprite(m_data.GroundSprite);
            StartScale();
        }
    }
}

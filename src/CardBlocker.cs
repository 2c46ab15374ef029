/*
 * Blocker card whose Block stat counts down from the data's turn value, one per turn change. While
 * it stays positive the view is refreshed; at zero the card switches to Loot.
 */
using UnityEngine;

class CardBlocker : CardBase
{
    private DataBlocker m_data;

    public override void SetData(DataCard data)
    {
        Type = data.Type;
        Data = data;
        m_data = data as DataBlocker;
        // Block starts at the data's turn count. With turn 2, the first change leaves 1 and
        // notifies, and the second reaches 0 and loots.
        Block = new CardStat(m_data.turn);
        NotifyDataChange();
    }

    protected override ICardView CreateView()
    {
        return gameObject.AddComponent<CardBlockerView>();
    }

    public override void OnLoot()
    {
        base.OnLoot();
        // Plays the move sound after the base loot handling.
        GVar.Sound.PlayMove();
    }

    public override void OnTurnChanged(int turn)
    {
        base.OnTurnChanged(turn);
        if (0 < Block)
        {
            Block.Remove(1);
            if (0 < Block)
            {
                NotifyDataChange();
            }
            else
            {
                ChangeState(eCardState.Loot);
            }
        }
    }
}

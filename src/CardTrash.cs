/*
 * Trash card that enters Loot as soon as its data is set and plays the move sound when looted.
 */
using UnityEngine;

class CardTrash : CardBase
{
    public override void SetData(DataCard data)
    {
        Type = data.Type;
        Data = data;
        // Switches to Loot directly instead of notifying listeners.
        ChangeState(eCardState.Loot);
    }

    public override void OnLoot()
    {
        base.OnLoot();
        GVar.Sound.PlayMove();
    }
}

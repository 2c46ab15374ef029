/*
 * View that hides every property after each refresh.
 */
using UnityEngine;

class CardRandomView : CardView
{
    public override void Initialize(CardViewCreationParam param)
    {
        base.Initialize(param);
    }

    protected override void OnDataChanged(ICard card)
    {
        base.OnDataChanged(card);
        // Runs after the base refresh, so properties stay hidden whatever their values.
        ShowProps(false);
    }
}

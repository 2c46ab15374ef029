/*
 * Poison buff: each tick removes TickDamage from the target's HP and notifies the target's
 * listeners. The same amount is the number shown.
 */
using UnityEngine;

public class BuffPoison : BuffBase
{
    public override eBuffType Type { get { return eBuffType.Poison; } }
    public int TickDamage { get; private set; }
    public override int DisplayNumber { get; protected set; }

    public BuffPoison(int turn, ICard target, int tickDamage)
        : base(turn, target)
    {
        TickDamage = tickDamage;
        DisplayNumber = tickDamage;
    }

    protected override void BuffImpl()
    {
        Target.HP.Remove(TickDamage);
        Target.NotifyDataChange();
    }
}

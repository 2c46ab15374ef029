/*
 * Base for timed buffs on a card. The first turn change after creation only arms the buff. Each
 * later change ticks the effect once while turns remain, so IsExpired turns true after the last
 * tick.
 */
using UnityEngine;

public abstract class BuffBase : IBuff
{
    private bool m_started;

    public abstract eBuffType Type { get; }
    public int TotalDuration { get; private set; }
    public int RemainDuration { get; private set; }
    public ICard Target { get; private set; }
    public abstract int DisplayNumber { get; protected set; }

    public BuffBase(int turn, ICard target)
    {
        TotalDuration = turn;
        RemainDuration = turn;
        Target = target;
        m_started = false;
    }

    public bool IsExpired()
    {
        return RemainDuration <= 0;
    }

    public void OnTurnChanged()
    {
        if (m_started == false)
        {
            m_started = true;
            return;
        }
        // Postfix decrement compares the old value. With turn 2, the second and third changes tick
        // and leave RemainDuration at 0; later changes push it negative without ticking.
        if (0 < RemainDuration--)
        {
            BuffImpl();
        }
    }

    protected abstract void BuffImpl();
}

/*
 * Fixed-size hero inventory of consumables, sized from the game's slot count. Adds fill the lowest
 * free unlocked slot. Using an item empties its slot only if the item reports success. Locked
 * indices are skipped when adding, and SetOwner locks the last slot. Each change is reported to
 * listeners as an inclusive slot range, which InventoryHeroView turns into panel updates.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

class InventoryHero : MonoBehaviour, IInventory
{
    private ICard m_owner;
    private IConsume[] m_slots;
    /// <summary>
    /// Slot indices that Add must skip. Locking does not remove an item already stored there.
    /// </summary>
    private HashSet<int> m_locked;
    private InventorySlotChangedDelegate m_onChanged;

    public int MaxCount { get; private set; }

    public int ItemCount
    {
        get
        {
            // Counts occupied slots, including any that are locked.
            return m_slots.Count(x => x != null);
        }
    }

    public IInventoryView View { get; private set; }

    void Awake()
    {
        MaxCount = GVar.Game.InventorySlotCount;
        // Adding the view runs its Awake immediately, which subscribes it to this inventory's
        // change notifications.
        View = gameObject.AddComponent<InventoryHeroView>();
        m_slots = new IConsume[MaxCount];
        for (int i = 0; i < m_slots.Length; i++)
        {
            m_slots[i] = null;
        }
        m_locked = new HashSet<int>();
    }

    public void SetOwner(ICard owner)
    {
        m_owner = owner;
        m_locked.Clear();
        // Locks are reset and only the last index is locked. With five slots, Add can fill indices
        // 0 to 3.
        m_locked.Add(MaxCount - 1);
        View.SetOwner(owner);
    }

    public bool Add(IConsume consume)
    {
        int index = GetFreeSlot();
        // GetFreeSlot returns -1 when every unlocked slot is occupied, and the item is then
        // rejected.
        if ((index < 0) || (MaxCount <= index))
        {
            return false;
        }
        m_slots[index] = consume;
        // Reports the range from the filled slot to the last one.
        NotifyChangeFrom(index);
        return true;
    }

    public bool Use(int index)
    {
        var slot = GetSlot(index);
        if (slot == null)
        {
            return false;
        }
        // The item decides whether it was consumed. On false it stays in its slot and no change is
        // reported.
        if (slot.Use())
        {
            m_slots[index] = null;
            NotifyChange(index);
            return true;
        }
        return false;
    }

    public void Throw(int index)
    {
        // Out-of-range indices are ignored; an in-range slot is emptied whether or not it held an
        // item.
        if ((index < 0) || (m_slots.Length <= index))
        {
            return;
        }
        m_slots[index] = null;
        NotifyChange(index);
    }

    public void SetLock(int index, bool on)
    {
        if (on)
        {
            // HashSet makes repeated locks or unlocks of the same index harmless. A change is
            // reported either way.
            m_locked.Add(index);
        }
        else
        {
            m_locked.Remove(index);
        }
        NotifyChange(index);
    }

    int GetFreeSlot()
    {
        var size = m_slots.Length;
        for (int i = 0; i < size; i++)
        {
            if (m_locked.Contains(i))
            {
                continue;
            }
            if (m_slots[i] == null)
            {
                return i;
            }
        }
        return -1;
    }

    public IConsume GetSlot(int index)
    {
        if ((0 <= index) && (index < m_slots.Length))
        {
            return m_slots[index];
        }
        return null;
    }

    public bool IsLocked(int index)
    {
        return m_locked.Contains(index);
    }

    public bool IsFull()
    {
        // Items plus locked slots are compared to capacity. With five slots, one locked and four
        // items, the inventory counts as full.
        return MaxCount <= ItemCount + m_locked.Count;
    }

    public void NotifyChange(int index)
    {
        if (m_onChanged != null)
        {
            // A single-slot change is sent as a range whose start and end are the same index.
            m_onChanged(index, index);
        }
    }

    public void NotifyChangeFrom(int index)
    {
        if (m_onChanged != null)
        {
            m_onChanged(index, MaxCount - 1);
        }
    }

    public void AddListener(InventorySlotChangedDelegate onChanged)
    {
        m_onChanged += onChanged;
    }
}

/*
 * In Start, gathers the child slot panels named Slot1 to SlotN, where N is the game's slot count.
 * It then passes the owner card, or an item for one slot, on to them.
 */
using System.Collections.Generic;
using UnityEngine;

class InventoryPanel : MonoBehaviour
{
    private List<InventorySlotPanel> m_slots;

    private void Awake()
    {
        m_slots = new List<InventorySlotPanel>();
    }

    private void Start()
    {
        for (int i = 0; i < GVar.Game.InventorySlotCount; i++)
        {
            string name = string.Format("Slot{0}", i + 1);
            InventorySlotPanel slot = GameObjectUtil.FindComponentInChildren<InventorySlotPanel>(this, name);
            // A missing child is skipped, so list positions then count only the slots that were
            // found; SetSlot's index uses those positions.
            if (slot != null)
            {
                m_slots.Add(slot);
            }
        }
    }

    public void SetOwner(ICard owner)
    {
        foreach (InventorySlotPanel slot in m_slots)
        {
            slot.SetOwner(owner);
        }
    }

    public void SetSlot(int index, IConsume consume)
    {
        m_slots[index].SetConsume(consume);
    }
}

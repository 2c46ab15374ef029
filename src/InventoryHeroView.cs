/*
 * Connects InventoryHero to the scene's InventoryPanel. It subscribes to slot changes on Awake and
 * copies each changed slot's item into the panel.
 */
using UnityEngine;

class InventoryHeroView : MonoBehaviour, IInventoryView
{
    private InventoryHero m_inventory;
    private InventoryPanel m_panel;

    private void Awake()
    {
        // Expects an InventoryHero on the same object, which adds this component.
        m_inventory = gameObject.GetComponent<InventoryHero>();
        m_inventory.AddListener(RefreshSlotRange);
        m_panel = GameObject.FindObjectOfType<InventoryPanel>();
    }

    public void SetOwner(ICard owner)
    {
        m_panel.SetOwner(owner);
    }

    public void RefreshSlotRange(int from, int to)
    {
        // The range is inclusive at both ends, so (2,4) refreshes slots 2, 3 and 4.
        for (int i = from; i <= to; i++)
        {
            RefreshSlot(i);
        }
    }

    void RefreshSlot(int index)
    {
        var item = m_inventory.GetSlot(index);
        m_panel.SetSlot(index, item);
    }
}

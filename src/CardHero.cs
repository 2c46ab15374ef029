/*
 * Hero card owning its own HP, damage and armor stats plus an InventoryHero. Equipment bonuses are
 * layered on the stats as options. RefreshStat clears and rebuilds these options after every
 * attach, detach and data change, so the stats always mirror the current m_equips. Consumables go
 * into the inventory through Give.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardHero : CardBase
{
    private DataHero m_data;
    private CardStat m_hp;
    private CardStat m_damage;
    private CardStat m_armor;
    private InventoryHero m_inventory;

    public override CardStat HP
    {
        get
        {
            return m_hp;
        }
    }

    public override CardStat Damage
    {
        get
        {
            return m_damage;
        }
    }

    public override CardStat Armor
    {
        get
        {
            return m_armor;
        }
    }

    public override IInventory Inventory
    {
        get
        {
            return m_inventory;
        }
    }

    protected override ICardView CreateView()
    {
        return gameObject.AddComponent<CardHeroView>();
    }

    public override void SetData(DataCard data)
    {
        m_data = data as DataHero;
        // AddComponent runs the inventory's Awake at once, so its slots exist before SetOwner
        // locks the last one.
        m_inventory = gameObject.AddComponent<InventoryHero>();
        m_inventory.SetOwner(this);
        // Base HP is the hero data's hp plus the game-wide hp bonus.
        m_hp = new CardStat(m_data.hp + GVar.Game.Bonus.hp);
        m_damage = new CardStat(m_data.damage, true);
        m_armor = new CardStat(m_data.armor, true);
        Type = m_data.Type;
        Data = m_data;
        // Must follow creation of the three stats, because RefreshStat writes options into them.
        RefreshStat();
        NotifyDataChange();
    }

    /// <summary>
    /// Returns false and logs when no unlocked empty slot remains; otherwise the item is stored and
    /// true is returned.
    /// </summary>
    public override bool Give(IConsume consume)
    {
        if (m_inventory.IsFull())
        {
            Debug.Log("Inventory is full");
            return false;
        }
        m_inventory.Add(consume);
        return true;
    }

    public override void Attach(IEquip equip)
    {
        base.Attach(equip);
        RefreshStat();
    }

    public override void Detach(eEquipType type)
    {
        base.Detach(type);
        RefreshStat();
    }

    public override void NotifyDataChange()
    {
        // When Damage reports no option, the weapon entry is dropped from m_equips before the
        // rebuild; Armor and the shield entry are handled the same way.
        if (!Damage.HasOption())
        {
            m_equips.Remove(eEquipType.Weapon);
        }
        if (!Armor.HasOption())
        {
            m_equips.Remove(eEquipType.Shield);
        }
        RefreshStat();
        base.NotifyDataChange();
    }

    /// <summary>
    /// Clears all options, then adds each equip's HP, damage and armor as one option per stat. With
    /// a weapon and a shield attached, each stat ends with two options.
    /// </summary>
    void RefreshStat()
    {
        m_hp.RemoveOptions();
        m_damage.RemoveOptions();
        m_armor.RemoveOptions();
        foreach (var equip in m_equips.Values)
        {
            m_hp.AddOption(equip.HP);
            m_damage.AddOption(equip.Damage);
            m_armor.AddOption(equip.Armor);
        }
    }
}

/*
 * Shield equipment that adds only armor taken from shield data; HP and damage are zero. Merging
 * another piece keeps the larger armor value.
 */
using UnityEngine;

public class EquipShield : IEquip
{
    private DataShield m_shieldData;

    public EquipShield(DataCard data)
    {
        // The data is expected to be DataShield; the as-cast gives null for any other card data.
        m_shieldData = data as DataShield;

        HP = new ClampedInt(0);
        Damage = new ClampedInt(0);
        Armor = new ClampedInt(m_shieldData.armor);

        Data = data;
    }

    public eEquipType Type
    {
        get
        {
            return eEquipType.Shield;
        }
    }

    public ClampedInt HP { get; private set; }
    public ClampedInt Damage { get; private set; }
    public ClampedInt Armor { get; private set; }
    public DataCard Data { get; private set; }

    public void Append(IEquip other)
    {
        // Keeps the larger armor instead of adding. Armor 3 appended with 5 becomes 5, and 5
        // appended with 3 stays 5.
        int armor = Mathf.Max(Armor, other.Armor);
        Armor.Reset0N(armor);
    }
}

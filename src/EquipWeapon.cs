/*
 * Weapon equipment that adds only damage taken from weapon data; HP and armor are zero. Merging
 * another weapon adds the two damage values.
 */
using UnityEngine;

public class EquipWeapon : IEquip
{
    private DataWeapon m_weaponData;

    public EquipWeapon(DataCard data)
    {
        // The data is expected to be DataWeapon; the as-cast gives null for any other card data.
        m_weaponData = data as DataWeapon;

        HP = new ClampedInt(0);
        Armor = new ClampedInt(0);
        Damage = new ClampedInt(m_weaponData.damage);

        Data = data;
    }

    public eEquipType Type
    {
        get
        {
            return eEquipType.Weapon;
        }
    }

    public ClampedInt HP { get; private set; }
    public ClampedInt Damage { get; private set; }
    public ClampedInt Armor { get; private set; }
    public DataCard Data { get; private set; }
    public Sprite Sprite { get; private set; }

    public void Append(IEquip other)
    {
        // Damage values are summed, so 3 appended with 2 becomes 5, unlike the shield's maximum.
        int damage = Damage + other.Damage;
        Damage.Reset0N(damage);
    }
}

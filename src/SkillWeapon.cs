/*
 * Equips a weapon from the caster's data on the target and shows the damage gained at the caster;
 * for example, damage 3 before and 7 after pushes 4.
 */
using UnityEngine;

internal class SkillWeapon : SkillBase
{
	public override eSkillType Type
	{
		get { return eSkillType.Weapon; }
	}

	public DataWeapon WeaponData { get; private set; }

	public void Init(DataWeapon weaponData)
	{
		WeaponData = weaponData;
	}

	protected override SkillResult OnAttack(ICard target)
	{
		Contact(m_caster, target, WeaponData);
		return SkillResult.Stop;
	}

	/// <summary>
	/// Unlike the shield, there is no refusal check, and the caster's damage is always reset
	/// afterwards.
	/// </summary>
	public static void Contact(ICard caster, ICard target, DataWeapon data)
	{
		GVar.Sound.PlayEquip();

		int beforeDamage = (int)target.Damage;
		EquipWeapon equip = new EquipWeapon(data);
		target.Attach(equip);
		int increment = (int)target.Damage - beforeDamage;

		if (0 < increment)
		{
			caster.Stage.DamageFloaterPool.PushWeapon(caster.Position, increment);
		}

		caster.Damage.Reset();
	}
}

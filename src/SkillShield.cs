/*
 * Equips a shield from the caster's data on the target and shows the armor gained at the caster.
 */
using UnityEngine;

/// <summary>
/// attack 에서 Card 에 대한 정보를 받아 
/// 장비를 손에든다.
/// </summary>
internal class SkillShield : SkillBase
{
	public override eSkillType Type
	{
		get { return eSkillType.Shield; }
	}

	public DataShield ShieldData { get; private set; }

	public void Init(DataShield shieldData)
	{
		ShieldData = shieldData;
	}

	protected override SkillResult OnAttack(ICard target)
	{
		Contact(m_caster, target, ShieldData);
		return SkillResult.Stop;
	}

	public static void Contact(ICard caster, ICard target, DataShield data)
	{
		// A refused shield returns before the caster's armor is reset, so the caster keeps it.
		if (data.armor <= (int)target.Armor.Option)
		{
			GVar.Sound.PlayMiss();
			return;
		}

		GVar.Sound.PlayEquip();

		int beforeArmor = (int)target.Armor;
		EquipShield equip = new EquipShield(data);
		target.Attach(equip);
		// The gain is measured around Attach; for example, armor 2 before and 5 after pushes 3,
		// and nothing is pushed when nothing changed.
		int increment = (int)target.Armor - beforeArmor;

		if (0 < increment)
		{
			caster.Stage.DamageFloaterPool.PushArmor(caster.Position, increment);
		}

		caster.Armor.Reset();
	}
}

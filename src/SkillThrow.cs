/*
 * A hit allowed only on monster cards that also pass the base check. The return value of
 * Armor.Remove is taken as the amount taken from armor; for example, damage 6 with 2 removed sends
 * 4 to HP. It returns Stop, where HeroAttack returns Continue.
 */
using System.Collections.Generic;
using UnityEngine;

internal class SkillThrow : SkillBase
{
	public override eSkillType Type
	{
		get { return eSkillType.Throw; }
	}

	public override bool IsAttackable(ICard target)
	{
		if (base.IsAttackable(target) == false)
		{
			return false;
		}

		return target is CardMonster;
	}

	protected override SkillResult OnAttack(ICard target)
	{
		GVar.Sound.PlayThrow();

		int damage = (int)m_caster.Damage;

		//To amount Armor, attack to armor first.
		int totalDamage = target.Armor.Remove(damage);
		int remainDamage = damage - totalDamage;

		//If remain damage, damage to target's HP.
		if (0 < remainDamage)
		{
			totalDamage += target.HP.Remove(remainDamage);
		}

		Stage.DamageFloaterPool.PushDamage(target.Position, totalDamage);

		PlayAttackAnimation(m_caster, target.Index);
		PlayDamagedAnimation(target);

		return SkillResult.Stop;
	}
}

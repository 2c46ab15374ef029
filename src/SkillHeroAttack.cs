/*
 * Deals the caster's damage to armor first and the rest to HP, each part capped at what remains.
 */
using System.Collections.Generic;
using UnityEngine;

internal class SkillHeroAttack : SkillBase
{
	public override eSkillType Type
	{
		get { return eSkillType.HeroAttack; }
	}

	protected override SkillResult OnAttack(ICard target)
	{
		GVar.Sound.PlayAttack();

		int prevHP = (int)target.HP;
		int prevArmor = (int)target.Armor;

		int damage = (int)m_caster.Damage;
		int totalDamage = 0;

		//To amount Armor, damage to armor first Armor.
		if (0 < (int)target.Armor)
		{
			int removeArmor = Mathf.Min(damage, (int)target.Armor);
			target.Armor.Remove(removeArmor);
			damage -= removeArmor;
			totalDamage += removeArmor;
		}

		//If remain damage, damage to target's HP.
		if (0 < damage)
		{
			// With the caps, the reported total never exceeds armor plus HP; for example, damage 5
			// on armor 2 and HP 10 leaves armor 0 and HP 7, with a total of 5.
			int removeHP = Mathf.Min(damage, (int)target.HP);
			target.HP.Remove(removeHP);

			damage -= removeHP;
			totalDamage += removeHP;
		}

		Stage.DamageFloaterPool.PushDamage(target.Position, totalDamage);

		PlayAttackAnimation(m_caster, target.Index);
		PlayDamagedAnimation(target);

		Debug.Log(string.Format("HP {0}->{1}, Armor {2}->{3}", prevHP, (int)target.HP, prevArmor, (int)target.Armor));

		// Returns Continue, while the item skills in these files return Stop.
		return SkillResult.Continue;
	}
}

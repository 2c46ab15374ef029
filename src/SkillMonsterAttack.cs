/*
 * Any armor absorbs the whole hit at the cost of exactly one point, and only a target without
 * armor loses HP equal to the caster's damage; for example, damage 4 on armor 3 leaves armor 2 and
 * HP unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

internal class SkillMonsterAttack : SkillBase
{
	public override eSkillType Type
	{
		get { return eSkillType.MonsterAttack; }
	}

	protected override SkillResult OnAttack(ICard target)
	{
		if (0 < (int)target.Armor)
		{
			target.Armor.Remove(1);
		}
		else
		{
			target.HP.Remove((int)m_caster.Damage);
		}

		return SkillResult.Continue;
	}
}

/*
 * A self-targeted skill that can be used only on its own caster and costs the caster 1 HP each
 * time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 턴 넘김.
/// </summary>
internal class SkillSkipTurn : SkillBase
{
	public override eSkillType Type
	{
		get { return eSkillType.SkipTurn; }
	}

	public override bool SelfSkill
	{
		get { return true; }
	}

	public override bool IsAttackable(ICard target)
	{
		return target == m_caster;
	}

	protected override SkillResult OnAttack(ICard target)
	{
		GVar.Sound.PlayAttack();
		m_caster.HP.Remove(1);
		return SkillResult.Stop;
	}
}

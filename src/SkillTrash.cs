/*
 * A skill with no effect beyond returning Stop.
 */
using UnityEngine;

internal class SkillTrash : SkillBase
{
	public override eSkillType Type
	{
		get { return eSkillType.Trash; }
	}

	protected override SkillResult OnAttack(ICard target)
	{
		return SkillResult.Stop;
	}
}

/*
 * Pays out the caster's gold on contact: the amount is added to both gold and score (30 gold gives
 * +30 of each), and then the caster's gold stat is reset.
 */
using UnityEngine;

internal class SkillGold : SkillBase
{
	public override eSkillType Type
	{
		get { return eSkillType.Gold; }
	}

	protected override SkillResult OnAttack(ICard target)
	{
		GVar.Sound.PlayCoin();
		int gold = (int)m_caster.Gold;
		Stage.Props.AddGold(gold);
		Stage.Props.AddScore(gold);
		m_caster.Gold.Reset();
		return SkillResult.Stop;
	}
}

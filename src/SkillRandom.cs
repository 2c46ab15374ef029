/*
 * Replaces the caster card with a new card of the data's SpawnType in the same cell, paid for in
 * gold.
 */
using UnityEngine;

internal class SkillRandom : SkillBase
{
	private DataRandom m_data;

	public override eSkillType Type
	{
		get { return eSkillType.Random; }
	}

	/// <summary>
	/// Must run before an attack so that m_data holds the caster's DataRandom.
	/// </summary>
	public void Init()
	{
		m_data = m_caster.Data as DataRandom;
	}

	protected override SkillResult OnAttack(ICard target)
	{
		int gold = m_data.gold;
		// Without enough gold, a system message shows the cost; if SubGold fails, no swap happens
		// and None is returned as well.
		if (gold <= Stage.Props.Gold)
		{
			GVar.Sound.PlayDoor();
			if (Stage.Props.SubGold(gold))
			{
				PlayAttackAnimation(target, m_caster.Index);

				ICard newCard = Transform();
				PlayDamagedAnimation(newCard);

				return SkillResult.Stop;
			}
		}
		else
		{
			string msg = string.Format(GVar.Data.Texts.Find("random_gold"), gold);
			Stage.SystemMessage.Show(msg);
		}

		return SkillResult.None;
	}

	public ICard Transform()
	{
		// The index is read before the removal so that the new card takes the same cell.
		CellIndex index = m_caster.Index;
		Stage.Cards.RemoveCard(m_caster);
		return Stage.Cards.CreateCard(m_data.SpawnType, index, true);
	}
}

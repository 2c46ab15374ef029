/*
 * On contact, a potion is offered as an item when the target's HP is full, and otherwise heals the
 * target by the caster's HP value.
 */
using UnityEngine;

internal class SkillPotion : SkillBase
{
	public override eSkillType Type
	{
		get { return eSkillType.Potion; }
	}

	public DataPotion PotionData { get; private set; }

	public void Init(DataPotion potionData)
	{
		PotionData = potionData;
	}

	protected override SkillResult OnAttack(ICard target)
	{
		Contact(m_caster, target, PotionData);
		return SkillResult.Stop;
	}

	public static void Contact(ICard caster, ICard target, DataPotion data)
	{
		CardStat casterHP = caster.HP;
		CardStat targetHP = target.HP;

		if (targetHP.IsMax())
		{
			if (target.Give(new ConsumePotion(target, data)))
			{
				GVar.Sound.PlayInventory();
			}
			else
			{
				GVar.Sound.PlayMiss();
			}
		}
		else
		{
			//target to heal
			GVar.Sound.PlayEat();
			targetHP.Fill((int)casterHP);
		}

		// The caster's HP is reset in both branches, including when Give fails.
		casterHP.Reset();
	}
}

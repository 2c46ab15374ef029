/*
 * Applies the poison from the caster's data, which must be a DataPoison.
 */
using UnityEngine;

internal class SkillPoison : SkillBase
{
	public override eSkillType Type
	{
		get { return eSkillType.Poison; }
	}

	protected override SkillResult OnAttack(ICard target)
	{
		GVar.Sound.PlayPoison();
		DataPoison data = m_caster.Data as DataPoison;

		int remain = 0;
		// The stronger poison is judged by total remaining damage, duration times tick damage: an
		// old 3×3 = 9 is kept over a new 4×2 = 8, and ties also keep the old one. Either way the
		// old buff is removed and a single buff is added back.
		int newVal = data.duration * data.tick_damage;

		BuffPoison prevBuff = target.GetBuff(eBuffType.Poison) as BuffPoison;

		if (prevBuff != null)
		{
			remain = prevBuff.RemainDuration * prevBuff.TickDamage;
			target.RemoveBuff(eBuffType.Poison);
		}

		if (remain < newVal)
		{
			IBuff newBuff = new BuffPoison(data.duration, target, data.tick_damage);
			target.AddBuff(newBuff);
		}
		else if (prevBuff != null)
		{
			IBuff keep = new BuffPoison(prevBuff.RemainDuration, target, prevBuff.TickDamage);
			target.AddBuff(keep);
		}

		target.View.RefreshProp(ePropType.Poison, true);
		// The caster's damage is reset after contact.
		m_caster.Damage.Reset();
		return SkillResult.Stop;
	}
}

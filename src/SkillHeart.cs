/*
 * Adds the heart data's hp to the target's base HP and resets the caster's HP.
 */
using UnityEngine;

internal class SkillHeart : SkillBase
{
	public override eSkillType Type
	{
		get { return eSkillType.Heart; }
	}

	public DataHeart HeartData { get; private set; }

	/// <summary>
	/// HeartData must be supplied here before an attack; the static Contact takes the data directly
	/// instead.
	/// </summary>
	public void Init(DataHeart heartData)
	{
		HeartData = heartData;
	}

	protected override SkillResult OnAttack(ICard target)
	{
		Contact(m_caster, target, HeartData);
		return SkillResult.Stop;
	}

	public static void Contact(ICard caster, ICard target, DataHeart data)
	{
		GVar.Sound.PlayUp1();
		target.HP.AddBase(data.hp);
		caster.HP.Reset();
	}
}

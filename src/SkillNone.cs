/*
 * Placeholder skill that implements ISkill directly: it never attacks, is never usable, sorts
 * below every priority, reports the largest cooldown and ignores cooldown listeners.
 */
using System;
using UnityEngine;

internal class SkillNone : MonoBehaviour, ISkill
{
	public Stage Stage
	{
		get { return null; }
	}

	public int Index { get; private set; }

	public DataSkill Data { get; private set; }

	public eSkillType Type { get; private set; }

	public int Priority { get { return int.MinValue; } }

	public int RemainCool { get { return int.MaxValue; } }

	public int MaxCool { get { return int.MaxValue; } }

	public bool SelfSkill { get { return false; } }

	public bool Init(SkillInitParam param)
	{
		Index = param.index;

		Data = param.data;
		// Type is set to None whatever the data's type is, while Index and Data are kept from the
		// parameters; Init always returns true.
		Type = eSkillType.None;

		return true;
	}

	public SkillResult Attack(ICard target)
	{
		return SkillResult.None;
	}

	public bool IsAttackable(ICard target)
	{
		return false;
	}

	public bool IsUsable()
	{
		return false;
	}

	public void AddListener(SkillCoolChangedDelegate onCoolChanged)
	{
	}
}

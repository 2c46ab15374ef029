/// <summary>
/// Contract for a skill with priority and cooldown. Init sets it up, Attack and IsAttackable take a
/// target card, and listeners are told of cooldown changes.
/// </summary>
public interface ISkill
{
	DataSkill Data { get; }
	eSkillType Type { get; }
	int Priority { get; }
	int RemainCool { get; }
	int MaxCool { get; }
	bool SelfSkill { get; }

	bool Init(SkillInitParam param);
	SkillResult Attack(ICard target);
	bool IsAttackable(ICard target);
	bool IsUsable();
	void AddListener(SkillCoolChangedDelegate onCoolChanged);
}

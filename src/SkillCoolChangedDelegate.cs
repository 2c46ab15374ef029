/// <summary>
/// Delegate type given the ISkill whose cooldown changed; ISkill.AddListener takes it.
/// </summary>
public delegate void SkillCoolChangedDelegate(ISkill skill);

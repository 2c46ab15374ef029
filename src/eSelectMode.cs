/// <summary>
/// Two selection modes, Normal or Skill.
/// </summary>
public enum eSelectMode
{
	Normal,
	Skill,
}

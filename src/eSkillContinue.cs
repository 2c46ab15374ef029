/// <summary>
/// Three-way outcome: None, Continue or Stop.
/// </summary>
public enum eSkillContinue
{
	None,
	Continue,
	Stop,
}

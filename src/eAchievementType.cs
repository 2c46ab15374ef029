/// <summary>
/// Achievement kinds: a first move and a first stage clear.
/// </summary>
public enum eAchievementType
{
	FirstMove,
	FirstStageClear,
}

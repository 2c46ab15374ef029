/// <summary>
/// Buff kinds used by IBuff.Type; Poison is the only one.
/// </summary>
public enum eBuffType
{
	Poison,
}

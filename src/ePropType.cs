/// <summary>
/// Property kinds that ICardView.RefreshProp takes, with None first.
/// </summary>
public enum ePropType
{
	None,
	HP,
	Damage,
	Armor,
	Gold,
	Turn,
	Poison,
}

/// <summary>
/// Card kinds given by ICard.Type; None is zero and the rest follow from one.
/// </summary>
public enum eCardType
{
	None = 0,
	Hero,
	Monster,
	Boss,
	Potion,
	Poison,
	Antidote,
	Weapon,
	Shield,
	Heart,
	Random,
	Gold,
	Blocker,
	Trash,
}

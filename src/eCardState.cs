/// <summary>
/// Card states, from None to Destroy, that ICard.ChangeState takes.
/// </summary>
public enum eCardState
{
	None,
	Normal,
	Idle,
	Loot,
	Destroy,
}

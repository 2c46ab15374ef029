/// <summary>
/// Delegate type given the ICard whose data changed; ICard.AddListener registers it.
/// </summary>
public delegate void CardDataChangedDelegate(ICard card);

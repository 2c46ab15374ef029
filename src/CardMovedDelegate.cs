/// <summary>
/// Delegate type given one ICard; ICardView adds and removes it as a moved listener.
/// </summary>
public delegate void CardMovedDelegate(ICard card);

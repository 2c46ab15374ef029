/// <summary>
/// Delegate type for a handler given one ICard; ICardView.AddClickedListener and
/// CardFactoryInitParam.onClicked use it.
/// </summary>
public delegate void CardClickedDelegate(ICard card);

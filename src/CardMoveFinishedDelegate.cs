/// <summary>
/// Delegate type with no arguments and no result.
/// </summary>
public delegate void CardMoveFinishedDelegate();

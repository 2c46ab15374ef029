/*
 * Settings handed to ICardView.Initialize: the card, grid count, layout vectors and visibility.
 */
using UnityEngine;

public class CardViewCreationParam
{
	public ICard card;
	public CellCount cellCount;
	public Vector2 start;
	public Vector2 size;
	public Vector2 interval;
	public bool visible;
}

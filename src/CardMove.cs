/*
 * Moves cards by one-step offsets on the grid and reports when a whole batch has finished
 * animating. MoveCells sets each card's new index at once, starts its view animation and passes
 * every origin/destination pair to the stage's card registry. Each view then calls back
 * OnCardMoved, and the finished callback runs when the last tracked card arrives. The Create
 * helpers build the move batches for a segment of a row or column.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public struct CardMoveInfo
{
	public ICard card;
	public CellIndex direction;
	public float duration;

	public CardMoveInfo(ICard card, CellIndex direction, float duration)
	{
		this.card = card;
		this.direction = direction;
		this.duration = duration;
	}
}

public class CardMove
{
	private Stage m_stage;
	/// <summary>
	/// Holds the destination indices of cards still animating; Moving is true while any remain.
	/// </summary>
	private HashSet<CellIndex> m_moving;
	private CardMovedDelegate m_onMoved;
	private CardMoveFinishedDelegate m_onMoveFinished;


	public CardMove(Stage stage)
	{
		m_stage = stage;
		m_moving = new HashSet<CellIndex>();
		// The same delegate instance is added to each view and later removed from it.
		m_onMoved = OnCardMoved;
		m_onMoveFinished = null;
	}

	public bool Moving
	{
		get { return 0 < m_moving.Count; }
	}

	/// <summary>
	/// Indices change before the animations end, so the registry and card.Index already show the
	/// final layout while cards are still moving. A new batch replaces the stored callback. With an
	/// empty array, no card reports back and onMoveFinished is not called.
	/// </summary>
	public void MoveCells(CardMoveInfo[] moveInfos, CardMoveFinishedDelegate onMoveFinished)
	{
		//swap index on map
		List<KeyValuePair<CellIndex, CellIndex>> swapList = new List<KeyValuePair<CellIndex, CellIndex>>();

		foreach (var info in moveInfos)
		{
			ICard card = info.card;
			CellIndex direction = info.direction;
			float duration = info.duration;

			CellIndex origin = card.Index;
			CellIndex after = card.Index + direction;
			swapList.Add(new KeyValuePair<CellIndex, CellIndex>(origin, after));

			card.SetIndex(after);
			card.View.Move(after, duration);
			card.View.AddMovedListener(m_onMoved);

			m_moving.Add(after);
		}

		// The registry is updated once with all pairs after the loop, so cards that trade places
		// are handled together.
		m_stage.Cards.ChangeRegisterdCardIndex(swapList);

		m_onMoveFinished = onMoveFinished;

	}

	private void OnCardMoved(ICard card)
	{
		// Removal uses the card's current index, which MoveCells already set to the destination.
		m_moving.Remove(card.Index);
		card.View.RemoveMovedListener(m_onMoved);

		if (m_moving.Count == 0)
		{
			m_onMoveFinished();
			// The callback is cleared after it runs, so each batch's callback runs only once.
			m_onMoveFinished = null;
		}
	}

	public CardMoveInfo CreateCardMove(ICard card, CellIndex diff, float duration)
	{
		return new CardMoveInfo(card, diff, duration);
	}

	public CardMoveInfo[] CreateCardMovesToLeft(int row, int startCol, int endCol, float duration)
	{
		ICard[] cards = m_stage.Cards.GetCardsInRow(row, startCol, endCol);
		return Zip(cards, CellIndex.left, duration);
	}

	public CardMoveInfo[] CreateCellMovesToRight(int row, int startCol, int endCol, float duration)
	{
		ICard[] cards = m_stage.Cards.GetCardsInRow(row, startCol, endCol);
		return Zip(cards, CellIndex.right, duration);
	}

	public CardMoveInfo[] CreateCellMovesToUp(int col, int startRow, int endRow, float duration)
	{
		ICard[] cards = m_stage.Cards.GetCardsInCol(col, startRow, endRow);
		return Zip(cards, CellIndex.up, duration);
	}

	public CardMoveInfo[] CreateCellMovesToDown(int col, int startRow, int endRow, float duration)
	{
		ICard[] cards = m_stage.Cards.GetCardsInCol(col, startRow, endRow);
		return Zip(cards, CellIndex.down, duration);
	}

	/// <summary>
	/// Pairs each card with the same direction and duration, in the order that GetCardsInRow or
	/// GetCardsInCol returned.
	/// </summary>
	public CardMoveInfo[] Zip(ICard[] cards, CellIndex direction, float duration)
	{
		CardMoveInfo[] infos = new CardMoveInfo[cards.Length];
		for (int ii = 0; ii < infos.Length; ++ii)
		{
			infos[ii] = new CardMoveInfo(cards[ii], direction, duration);
		}

		return infos;
	}
}

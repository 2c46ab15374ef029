/*
 * Holds every card on the grid together with the hero, and a map of cells whose next card is fixed
 * in advance. Cards come from the CardFactory. Stage creates and removes them here, reads them by
 * cell, and after each move calls ReplaceRegisteredCards and then CreateEmptyCards. Lookups scan
 * the list by card Index. Reorder runs after each batch of new cards, keeps the hero's transform
 * last among its siblings, and needs Hero to be set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate void CardForEachDelegate(ICard card);
public delegate bool CardAnyDelegate(ICard card);

public class StageCards
{
    private Stage m_stage;
    private CardFactory m_factory;
    private List<ICard> m_cards;
    /// <summary>
    /// Maps a cell to the card data placed there at the next ReplaceRegisteredCards; Register
    /// overwrites an entry, and ChangeRegisterdCardIndex moves entries along with their cards.
    /// </summary>
    private Dictionary<CellIndex, DataCard> m_registered;

    public CellCount Count { get; private set; }
    /// <summary>
    /// Last valid row and column; GetEmptyCells and Stage's edge checks run up to it inclusive.
    /// </summary>
    public CellIndex MaxIndex { get; private set; }
    public CardHero Hero { get; private set; }

    public StageCards(Stage stage, CardFactory factory, CellCount count)
    {
        Count = count;
        MaxIndex = new CellIndex(count) - 1;
        Hero = null;

        m_stage = stage;
        m_factory = factory;
        m_cards = new List<ICard>();
        m_registered = new Dictionary<CellIndex, DataCard>();
    }

    public void Start()
    {
        // Resets the factory, replaces the whole card list, drops all registrations and takes the
        // first Hero-typed card as Hero.
        m_factory.Reset();
        m_cards = m_factory.CreateCards();
        m_registered = new Dictionary<CellIndex, DataCard>();
        foreach (ICard card in m_cards)
        {
            if (card.Type == eCardType.Hero)
            {
                Hero = card as CardHero;
                break;
            }
        }
        Reorder();
    }

    public void ResetFactory()
    {
        m_factory.Reset();
    }

    public bool HasType(eCardType type)
    {
        if(m_cards == null)
        {
            return false;
        }

        foreach(ICard card in m_cards)
        {
            if(card.Type == type)
            {
                return true;
            }
        }

        return false;
    }

    public void RemoveCards()
    {
        // Iterates over a copy because RemoveCard removes from m_cards, and changing a List during
        // foreach throws.
        List<ICard> cloned = new List<ICard>(m_cards);
        foreach (ICard card in cloned)
        {
            RemoveCard(card);
        }
    }

    public void RemoveCard(CellIndex index)
    {
        ICard card = GetCard(index);
        if (card != null)
        {
            RemoveCard(card);
        }
    }

    public void RemoveCard(ICard card)
    {
        // The hero is matched by GameObject; once it is removed, Hero stays null until the next
        // Start.
        if (Hero != null && Hero.gameObject == card.GameObject)
        {
            Hero = null;
        }

        if(card is CardBoss)
        {
            // Removing a boss reports the current turn to the factory.
            m_factory.OnBossDead(m_stage.Turn);
        }

        m_cards.Remove(card);
        // Immediate destroy, so GetCard and GetEmptyCells see the cell as free in the same frame.
        UnityEngine.Object.DestroyImmediate(card.GameObject);
    }

    public void ForEach(CardForEachDelegate function)
    {
        foreach (ICard card in m_cards)
        {
            function(card);
        }
    }

    public bool Any(CardAnyDelegate function)
    {
        foreach (ICard card in m_cards)
        {
            if (function(card))
            {
                return true;
            }
        }

        return false;
    }

    public void CreateEmptyCards()
    {
        CellIndex[] empties = GetEmptyCells();
        foreach (CellIndex index in empties)
        {
            // New cards are created hidden; Stage's after-move coroutine shows and scales them.
            ICard newCard = m_factory.CreateCard(index, false);
            m_cards.Add(newCard);
        }
        Reorder();
    }

    public void ReplaceRegisteredCards()
    {
        foreach (KeyValuePair<CellIndex, DataCard> kv in m_registered)
        {
            CellIndex index = kv.Key;
            DataCard data = kv.Value;

            // Any card on a registered cell is removed first, then replaced by a card built from
            // the stored data.
            RemoveCard(index);
            ICard card = m_factory.CreateCard(index, data, false);
            m_cards.Add(card);
        }
        m_registered.Clear();
        Reorder();
    }

    public void ChangeRegisterdCardIndex(List<KeyValuePair<CellIndex, CellIndex>> fromTo)
    {
        // Entries are collected before any is re-added, so a chain works. E.g. A→B then B→C moves
        // A's data to B and B's old data to C. Destinations must be distinct and not still
        // registered, since Dictionary.Add throws on an existing key.
        Dictionary<CellIndex, DataCard> added = new Dictionary<CellIndex, DataCard>();
        foreach(KeyValuePair<CellIndex, CellIndex> ft in fromTo)
        {
            CellIndex from = ft.Key;
            CellIndex to = ft.Value;
            DataCard fromCard = null;
            if(m_registered.TryGetValue(from, out fromCard))
            {
                m_registered.Remove(from);
                added.Add(to, fromCard);
            }
        }

        foreach(KeyValuePair<CellIndex, DataCard> kv in added)
        {
            m_registered.Add(kv.Key, kv.Value);
        }
    }

    public ICard CreateCard(CellIndex index, bool visible)
    {
        ICard newCard = m_factory.CreateCard(index, visible);
        m_cards.Add(newCard);
        Reorder();
        return newCard;
    }

    public ICard CreateCard(eCardType type, CellIndex index, bool visible)
    {
        ICard newCard = m_factory.CreateCard(index, type, visible);
        m_cards.Add(newCard);
        Reorder();
        return newCard;
    }

    public void Register(CellIndex index, DataCard data)
    {
        // Indexer assignment, so a second registration of the same cell replaces the first.
        m_registered[index] = data;
    }

    private void Reorder()
    {
        Hero.transform.SetAsLastSibling();
    }

    private CellIndex[] GetEmptyCells()
    {
        // Starts with every cell and drops each card's cell; e.g. a 3×3 grid holding 8 cards
        // leaves one index.
        List<CellIndex> empties = new List<CellIndex>();
        for (int row = 0; row <= MaxIndex.row; ++row)
        {
            for (int col = 0; col <= MaxIndex.col; ++col)
            {
                empties.Add(new CellIndex(row, col));
            }
        }

        foreach (ICard card in m_cards)
        {
            empties.Remove(card.Index);
        }

        return empties.ToArray();
    }

    /// <summary>
    /// Returns the first card whose Index is the cell, or null when none is there.
    /// </summary>
    public ICard GetCard(CellIndex cell)
    {
        foreach (ICard card in m_cards)
        {
            if (card.Index == cell)
            {
                return card;
            }
        }

        return null;
    }

    public ICard[] GetCards(CellIndex from, CellIndex to, CellIndex dir)
    {
        List<ICard> cards = new List<ICard>();
        CellIndex diff = to - from;
        // A range that does not run along dir yields no cards; when from equals to, the result is
        // that cell's card, if there is one.
        if(!diff.IsZero() && diff.UnitDirection() != dir)
        {
            return cards.ToArray();
        }

        int minRow = Mathf.Min(from.row, to.row);
        int maxRow = Mathf.Max(from.row, to.row);
        int minCol = Mathf.Min(from.col, to.col);
        int maxCol = Mathf.Max(from.col, to.col);
        // Cards come out in ascending row, then column, order whatever dir is; empty cells are
        // skipped.
        for (int row = minRow; row <= maxRow; ++row)
        {
            for (int col = minCol; col <= maxCol; ++col)
            {
                CellIndex index = new CellIndex(row, col);
                ICard card = m_cards.Find(x => { return x.Index == index; });
                if (card != null)
                {
                    cards.Add(card);
                }
            }
        }

        return cards.ToArray();
    }

    public ICard[] GetCardsInRow(int row, int startCol, int endCol)
    {
        List<ICard> cards = new List<ICard>();

        // Unlike GetCards, an empty cell adds a null entry, so the array has one entry per column
        // from startCol to endCol inclusive.
        for (int col = startCol; col <= endCol; ++col)
        {
            CellIndex index = new CellIndex(row, col);
            ICard card = GetCard(index);
            cards.Add(card);
        }

        return cards.ToArray();
    }

    public ICard[] GetCardsInCol(int col, int startRow, int endRow)
    {
        List<ICard> cards = new List<ICard>();
        for (int row = startRow; row <= endRow; ++row)
        {
            CellIndex index = new CellIndex(row, col);
            ICard card = GetCard(index);
            cards.Add(card);
        }

        return cards.ToArray();
    }
}

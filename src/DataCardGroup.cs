/*
 * Base for card groups loaded from JSON. PostSerialize buckets cards by group number and stores
 * running dice totals, PickRandom does a weighted pick within a group, and Link attaches tooltips.
 * PostSerialize must run before the other methods, which read the bucket dictionary.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public abstract class DataCardGroup
{
    protected Dictionary<int, List<DataCard>> m_data;

    public abstract DataCard[] GetJson();

    protected DataCardGroup() {}

    public virtual void PostSerialize(eCardType type)
    {
        m_data = new Dictionary<int, List<DataCard>>();

        var cards = GetJson();
        foreach (var card in cards) {
            List<DataCard> list = null;
            if (!m_data.TryGetValue(card.group, out list)) {
                list = new List<DataCard>();
                m_data[card.group] = list;
            }

            list.Add(card);
        }

        foreach (var pair in m_data) {
            var cards_by_group = pair.Value;
            var dice = 0;
            foreach (var card in cards_by_group) {
                // Each card's PostSerialize runs before its dice is added, so a subclass that sets
                // dice there, as gold does, is counted with the new value.
                card.PostSerialize(type);
                dice += card.dice;
                card.SetAccumulatedDice(dice);
            }
        }
    }

    public virtual bool IsValid()
    {
        if (m_data == null || m_data.Count == 0) {
            return false;
        }

        foreach (var list in m_data.Values) {
            if (list.Count == 0) {
                return false;
            }
            if (list.Any(x => { return x.IsValid() == false; })) {
                return false;
            }
        }
        return true;
    }

    public List<DataCard> PickCards(int group)
    {
        // Falls back to the nearest lower group number, down to 0. E.g. asking for group 3 when
        // only 1 and 2 exist returns group 2's list; no match at all gives an empty list.
        for (var k = group; 0 <= k; k--) {
            List<DataCard> cards = null;
            if (m_data.TryGetValue(k, out cards)) {
                return cards;
            }
        }
        return new List<DataCard>();
    }

    public virtual DataCard PickRandom(int group)
    {
        var array = PickCards(group);
        if (0 < array.Count) {
            var last = array[array.Count -1];
            // Dice of 2, 0, 3 give totals 2, 2, 5. Hit 0–1 picks the first card; hit 2–4 skips the
            // zero-weight second card and picks the third.
            var hit = UnityEngine.Random.Range(0, last.AccumulatedDice);
            for (var k = 0; k < array.Count; k++) {
                var data = array[k];
                if (0 < data.dice && hit < data.AccumulatedDice) {
                    return data;
                }
            }
        }
        return null;
    }

    public void Link(DataTooltipGroup tooltips)
    {
        foreach (var cards in m_data.Values) {
            foreach (var card in cards) {
                var tooltip = tooltips.Find(card.tooltip);
                card.SetTooltip(tooltip);
            }
        }
    }
}

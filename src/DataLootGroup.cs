/*
 * Loot tables. Each DataLoot row names a group number for every loot category, and DataLootGroup
 * buckets the rows by their own group and sums their dice. A pick first chooses a row by weight
 * within the requested loot group. It then picks one card for each non-empty category by that
 * card's own weights and returns the cards together as a LootResult. PostSerialize and every Link
 * call must run before picking, since picking reads the filled arrays and running totals.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

/// <summary>
/// Holds at most one card per category. Several fields can be set at once, and each reader takes
/// the first non-null field by its own priority.
/// </summary>
public struct LootResult
{
    public DataBlocker blocker;
    public DataWeapon weapon;
    public DataShield shield;
    public DataHeart heart;
    public DataAntidote antidote;
    public DataPotion potion;
    public DataGold gold;

    /// <summary>
    /// Priority here is blocker, weapon, shield, heart, antidote, potion, gold; returns null when
    /// nothing is set.
    /// </summary>
    public Sprite GetSprite()
    {
        if (blocker != null) {
            return blocker.Sprite;
        }
        else if (weapon != null) {
            return weapon.Sprite;
        }
        else if (shield != null) {
            return shield.Sprite;
        }
        else if (heart != null) {
            return heart.Sprite;
        }
        else if (antidote != null) {
            return antidote.Sprite;
        }
        else if (potion != null) {
            return potion.Sprite;
        }
        else if (gold != null) {
            return gold.Sprite;
        }

        return null;
    }

    /// <summary>
    /// True when any category holds a card. A default LootResult, as returned by a failed pick, is
    /// invalid.
    /// </summary>
    public bool IsValid()
    {
        return
            blocker != null ||
            weapon != null ||
            shield != null ||
            heart != null  ||
            antidote != null ||
            potion != null ||
            gold != null;
    }
}

/// <summary>
/// One loot-table row: group and dice place it in a weighted list, and each *_group field chooses
/// which card group of that type it can drop. The arrays are filled by DataLootGroup.Link.
/// </summary>
[System.Serializable]
public class DataLoot : IData
{
    public int  group;
    public int  dice;
    public int  gold_group;
    public int  weapon_group;
    public int  shield_group;
    public int  heart_group;
    public int	potion_group;
    public int  antidote_group;
    public int  blocker_group;
    public string path;

    /// <summary>
    /// Running dice total of this row within its loot group, set by DataLootGroup.PostSerialize.
    /// </summary>
    public int  AccumulatedDice { get; private set; }
    public DataBlocker[]  Blockers  { get; private set; }
    public DataWeapon[]   Weapons   { get; private set; }
    public DataShield[]   Shields   { get; private set; }
    public DataHeart[]    Hearts    { get; private set; }
    public DataAntidote[] Antidotes { get; private set; }
    public DataPotion[]   Potions   { get; private set; }
    public DataGold[]     Golds     { get; private set; }

    public void PostSerialize()
    {}

    /// <summary>
    /// Valid with a positive group and dice and at least one non-empty category. Every Link call
    /// must be done first, since the arrays start unset.
    /// </summary>
    public bool IsValid()
    {
        return
            0 < group &&
            0 < dice &&
            (
            Golds.Length != 0 ||
            Weapons.Length != 0 ||
            Shields.Length != 0 ||
            Hearts.Length != 0 ||
            Potions.Length != 0 ||
            Antidotes.Length != 0 ||
            Blockers.Length != 0
            );
    }

    public void SetAccumulatedDice(int dice)
    {
        AccumulatedDice = dice;
    }

    public void SetGolds(DataGold[] golds)
    {
        Golds = golds;
    }

    public void SetWeapon(DataWeapon[] weapons)
    {
        Weapons = weapons;
    }

    public void SetShield(DataShield[] shields)
    {
        Shields = shields;
    }

    public void SetHeart(DataHeart[] hearts)
    {
        Hearts = hearts;
    }

    public void SetPotion(DataPotion[] potions)
    {
        Potions = potions;
    }

    public void SetAntidote(DataAntidote[] antidotes)
    {
        Antidotes = antidotes;
    }

    public void SetBlocker(DataBlocker[] blockers)
    {
        Blockers = blockers;
    }

    /// <summary>
    /// Rolls each non-empty category on its own, so a row linked to both weapons and golds yields
    /// one of each.
    /// </summary>
    public LootResult PickRandom()
    {
        var result = new LootResult();

        if (0 < Blockers.Length) {
            result.blocker = PickAs<DataBlocker>(Blockers);
        }

        if (0 < Weapons.Length) {
            result.weapon = PickAs<DataWeapon>(Weapons);
        }

        if (0 < Shields.Length) {
            result.shield = PickAs<DataShield>(Shields);
        }

        if (0 < Hearts.Length) {
            result.heart = PickAs<DataHeart>(Hearts);
        }

        if (0 < Antidotes.Length) {
            result.antidote = PickAs<DataAntidote>(Antidotes);
        }

        if (0 < Potions.Length) {
            result.potion = PickAs<DataPotion>(Potions);
        }

        if (0 < Golds.Length) {
            result.gold = PickAs<DataGold>(Golds);
        }

        return result;
    }

    /// <summary>
    /// Same weighted pick as DataCardGroup.PickRandom, reusing the AccumulatedDice the card group
    /// stored. This works because Find keeps one group's cards in the same order the group summed
    /// them.
    /// </summary>
    T PickAs<T>(DataCard[] cards) where T : DataCard
    {
        if (0 < cards.Length) {
            var last = cards[cards.Length -1];
            var hit = UnityEngine.Random.Range(0, last.AccumulatedDice);
            for (var k = 0; k < cards.Length; k++) {
                var data = cards[k];
                if (0 < data.dice && hit < data.AccumulatedDice) {
                    return data as T;
                }
            }
        }
        return null;
    }
}

[System.Serializable]
public class DataLootGroup : IDataGroup
{
    public List<DataLoot> data;

    HashSet<eCardType> m_types;
    Dictionary<int, List<DataLoot>> m_groups;

    public DataLootGroup()
    {}

    /// <summary>
    /// Buckets rows by group number in list order, then gives each row the running dice sum of its
    /// bucket: dice 1 and 3 become totals 1 and 4.
    /// </summary>
    public void PostSerialize()
    {
        m_groups = new Dictionary<int, List<DataLoot>>();
        foreach (var loot in data) {
            loot.PostSerialize();

            List<DataLoot> list = null;
            if (!m_groups.TryGetValue(loot.group, out list)) {
                list = new List<DataLoot>();
                m_groups.Add(loot.group, list);
            }

            list.Add(loot);
        }

        foreach(var pair in m_groups) {
            var dice = 0;
            var list = pair.Value;
            foreach (var loot in list) {
                dice += loot.dice;
                loot.SetAccumulatedDice(dice);
            }
        }
    }

    public bool IsValid()
    {
        return
            0 < data.Count &&
            data.All(x => x.IsValid()) &&
            0 < m_groups.Count;
    }

    public IData[] GetJson()
    {
        return data.ToArray();
    }

    /// <summary>
    /// Each Link overload replaces that category's array on every row with the cards whose group
    /// equals the row's matching *_group field; no match leaves an empty array.
    /// </summary>
    public void Link(DataGoldGroup golds)
    {
        foreach (var loot in data) {
            loot.SetGolds(golds.Find(loot.gold_group));
        }
    }

    public void Link(DataWeaponGroup weapons)
    {
        foreach (var loot in data) {
            loot.SetWeapon(weapons.Find(loot.weapon_group));
        }
    }

    public void Link(DataShieldGroup shields)
    {
        foreach (var loot in data) {
            loot.SetShield(shields.Find(loot.shield_group));
        }
    }

    public void Link(DataHeartGroup hearts)
    {
        foreach (var loot in data) {
            loot.SetHeart(hearts.Find(loot.heart_group));
        }
    }

    public void Link(DataPotionGroup potions)
    {
        foreach (var loot in data) {
            loot.SetPotion(potions.Find(loot.potion_group));
        }
    }

    public void Link(DataAntidoteGroup antidotes)
    {
        foreach (var loot in data) {
            loot.SetAntidote(antidotes.Find(loot.antidote_group));
        }
    }

    public void Link(DataBlockerGroup blocker)
    {
        foreach (var loot in data) {
            loot.SetBlocker(blocker.Find(loot.blocker_group));
        }
    }

    /// <summary>
    /// Walks down from the requested group to 1 and uses the first bucket found. Hit is drawn in
    /// [0, last total), and the first row with positive dice whose total exceeds hit is rolled.
    /// With totals 1 and 4, hit 0 picks the first row and hits 1–3 pick the second.
    /// </summary>
    public LootResult PickRandom(int group)
    {
        for (var k = group; 0 < k; k--) {
            List<DataLoot> loots = null;
            if (m_groups.TryGetValue(k, out loots)) {
                var last = loots[loots.Count -1];
                var hit = UnityEngine.Random.Range(0, last.AccumulatedDice);
                for (var j = 0; j < loots.Count; j++) {
                    var loot = loots[j];
                    if (0 < loot.dice && hit < loot.AccumulatedDice) {
                        return loot.PickRandom();
                    }
                }
            }
        }
        // No bucket at or below the group, or no row with positive weight, gives an empty, invalid
        // result.
        return new LootResult();
    }
}

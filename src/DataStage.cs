/*
 * Per-stage settings: base spawn weights and growth percentages for each card type, the boss turn
 * and background sprites. PostSerialize packs the flat fields into per-type dictionaries and loads
 * the sprites. PickRandom then draws a card type by weight, where each type's weight grows with
 * how many cards of that type are already waiting. PostSerialize must run before IsValid or
 * PickRandom, since both read the dictionaries it builds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 스테이지 정보 파싱
/// </summary>
[System.Serializable]
public class DataStage : IData
{
    public int level;
    public int score = 0;

    public int monster_dice;
    /// <summary>
    /// Percent growth per waiting card of this type, like the other _mult fields: 0 keeps the
    /// weight unchanged and 50 gives a multiplier of 1.5.
    /// </summary>
    public int monster_dice_mult = 0;

    public int potion_dice;
    public int potion_dice_mult = 0;

    public int poison_dice;
    public int poison_dice_mult = 0;

    public int antidote_dice;
    public int antidote_dice_mult = 0;

    public int shield_dice;
    public int shield_dice_mult = 0;

    public int weapon_dice;
    public int weapon_dice_mult = 0;

    public int heart_dice;
    public int heart_dice_mult = 0;

    public int random_dice;
    public int random_dice_mult = 0;

    public int blocker_dice;
    public int blocker_dice_mult = 0;

    public int boss_turn;
    public string top_bg_path;
    public string main_bg_path;

    /// <summary>
    /// Base weight per card type, filled in PostSerialize and read by GetAccumulated and IsValid.
    /// </summary>
    private Dictionary<eCardType, int> m_dices;
    /// <summary>
    /// Per-type multiplier, equal to 1 plus the growth percent divided by 100.
    /// </summary>
    private Dictionary<eCardType, float> m_dicesMult;


    public Sprite TopSprite { get; protected set; }

    public Sprite MainSprite { get; protected set; }


    public void PostSerialize()
    {
        this.m_dices = new Dictionary<eCardType, int>();
        this.m_dices[eCardType.Monster] = this.monster_dice;
        this.m_dices[eCardType.Potion] = this.potion_dice;
        this.m_dices[eCardType.Poison] = this.poison_dice;
        this.m_dices[eCardType.Antidote] = this.antidote_dice;
        this.m_dices[eCardType.Shield] = this.shield_dice;
        this.m_dices[eCardType.Weapon] = this.weapon_dice;
        this.m_dices[eCardType.Heart] = this.heart_dice;
        this.m_dices[eCardType.Random] = this.random_dice;
        this.m_dices[eCardType.Blocker] = this.blocker_dice;

        m_dicesMult = new Dictionary<eCardType, float>();
        // Example: monster_dice_mult 50 gives (100 + 50) * 0.01 = 1.5, while -20 gives 0.8, so the
        // weight shrinks as cards wait.
        m_dicesMult[eCardType.Monster] = (100 + monster_dice_mult) * 0.01f;
        m_dicesMult[eCardType.Potion] = (100 + potion_dice_mult) * 0.01f;
        m_dicesMult[eCardType.Poison] = (100 + poison_dice_mult) * 0.01f;
        m_dicesMult[eCardType.Antidote] = (100 + antidote_dice_mult) * 0.01f;
        m_dicesMult[eCardType.Shield] = (100 + shield_dice_mult) * 0.01f;
        m_dicesMult[eCardType.Weapon] = (100 + weapon_dice_mult) * 0.01f;
        m_dicesMult[eCardType.Heart] = (100 + heart_dice_mult) * 0.01f;
        m_dicesMult[eCardType.Random] = (100 + random_dice_mult) * 0.01f;
        m_dicesMult[eCardType.Blocker] = (100 + blocker_dice_mult) * 0.01f;

        TopSprite = Resources.Load<Sprite>(top_bg_path);
        // A missing path loads null, and IsValid then rejects the stage.
        MainSprite = Resources.Load<Sprite>(main_bg_path);
    }

    public bool IsValid()
    {
        // A stage needs a positive boss turn and both background sprites loaded.
        return 0 < m_dices.Count && 0 < boss_turn && (null != TopSprite) && (null != MainSprite);
    }

    /// <summary>
    /// 스테이지 정보를 토대로 랜덤한 카드타입을 추출한다
    /// </summary>
    public eCardType PickRandom(Dictionary<eCardType, int> waiting)
    {
        var dices = GetAccumulated(waiting);
        // With no weights at all there is nothing to draw from.
        if (dices.Count <= 0)
        {
            return eCardType.None;
        }

        // The last running total is the overall weight. The pick falls in [0, total), and the
        // first type whose running total is above the pick wins. Example: Monster 10 and Potion
        // 5 give totals 10 and 15; a pick of 9 returns Monster and a pick of 10 returns Potion.
        var dice_max = dices.Values.Last();
        var pick = Random.Range(0, dice_max);
        foreach (var item in dices)
        {
            // Zero running totals are skipped, so a leading zero-weight type is never chosen. If
            // every weight is zero, the pick is 0 and the loop falls through to None.
            if (0 < item.Value && pick < item.Value)
            {
                return item.Key;
            }
        }
        return eCardType.None;
    }

    /// <summary>
    /// Scales each weight by mult raised to the number already waiting, then stores running sums.
    /// Example: weight 10, mult 1.5 and 2 waiting give 22.5, rounded up to 23.
    /// </summary>
    private Dictionary<eCardType, int> GetAccumulated(Dictionary<eCardType, int> waiting)
    {
        var ret = new Dictionary<eCardType, int>();
        var accumulated = 0;
        foreach (var item in this.m_dices)
        {
            var type = item.Key;
            var weight = item.Value;

            var mult = 1f;
            // Every type in m_dices also has a multiplier, so this branch runs for each one.
            if (m_dicesMult.TryGetValue(type, out mult))
            {
                var exponent = 1;
                // On a miss, TryGetValue writes 0 over the initial 1, so a type with nothing
                // waiting keeps its base weight (mult^0 = 1).
                waiting.TryGetValue(type, out exponent);
                double t = Mathf.Pow(mult, exponent);
                double value = weight * t;

                // Scaled weights at or above this cap are clamped to it before rounding up.
                var maxWeight = 153391689;
                if (maxWeight <= value)
                {
                    value = maxWeight;
                }
                weight = Mathf.CeilToInt((float)value);
            }

            // The stored value is the sum of all scaled weights so far, which PickRandom reads as
            // each type's upper bound.
            accumulated += weight;
            ret[type] = accumulated;
        }
        return ret;
    }
}

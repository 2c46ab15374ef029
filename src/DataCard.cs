/*
 * Base card data read from JSON. PostSerialize sets the card type and loads the sprite from path,
 * then the owning group stores the running dice total and a tooltip. IsValid passes only after all
 * of these are set.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class DataCard
{
    public int  group;
    public string path;
    /// <summary>
    /// Weight of this card in a weighted pick within its group; a weight of 0 or less is never
    /// picked.
    /// </summary>
    public int  dice = -1;
    public string tooltip = string.Empty;

    public eCardType Type { get; protected set; }
    public Sprite Sprite { get; protected set; }
    public List<DataSkill> Skills { get; protected set; }

    public int  AccumulatedDice { get; private set; }
    public DataTooltip  Tooltip { get; private set; }

    public DataCard()
    {
        Type = eCardType.None;
        Sprite = null;
        Skills = new List<DataSkill>();

        AccumulatedDice = -1;
    }

    public virtual void PostSerialize(eCardType type)
    {
        Type = type;
        Sprite = Resources.Load<Sprite>(path);
    }

    public virtual bool IsValid()
    {
        return
            0 < group &&
            0 < path.Length &&
            0 <= AccumulatedDice &&
            Type != eCardType.None &&
            Sprite != null &&
            Skills != null &&
            0 < Skills.Count &&
            Tooltip != null;
    }

    public void SetAccumulatedDice(int dice)
    {
        AccumulatedDice = dice;
    }

    public void SetTooltip(DataTooltip tooltip)
    {
        Tooltip = tooltip;
    }

    /// <summary>
    /// Copies every field into another card; the target gets the same Skills list object, not a
    /// copy.
    /// </summary>
    public virtual void Fill(DataCard data)
    {
        data.group = group;
        data.path = path;
        data.dice = dice;
        data.tooltip = tooltip;

        data.Type = Type;
        data.Sprite = Sprite;
        data.Skills = Skills;
        data.AccumulatedDice = AccumulatedDice;
        data.Tooltip = Tooltip;
    }
}

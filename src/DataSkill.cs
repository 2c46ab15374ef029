/*
 * Describes a skill, either loaded from data or built in code by cards. After deserialization,
 * PostSerialize sets the skill type from type_name and loads the icon. A tooltip is attached later
 * through SetTooltip, and IsValid checks all of these.
 */
using System;
using UnityEngine;

[Serializable]
public class DataSkill : IData
{
    public string type_name;
    public string name;
    public string icon_path;
    public string tooltip;
    public int cool_turn = -1;


    /// <summary>
    /// A skill built in code gets the type's enum name as both name and type_name, an empty sprite
    /// and no tooltip.
    /// </summary>
    public DataSkill(eSkillType type, int cool = 0)
    {
        Type = type;
        SpriteNormal = TextureUtil.emptySprite;

        type_name = Type.ToString();
        name = Type.ToString();
        cool_turn = cool;
        icon_path = string.Empty;
        tooltip = string.Empty;
    }

    public eSkillType Type { get; private set; }
    public Sprite SpriteNormal { get; private set; }
    public DataTooltip Tooltip { get; private set; }


    public void PostSerialize()
    {
        // The name parse ignores case; a name that does not parse throws out of PostSerialize,
        // since nothing here catches it.
        try
        {
            Type = (eSkillType)Enum.Parse(typeof(eSkillType), type_name, true);
        }
        finally
        {
        }

        SpriteNormal = TextureUtil.emptySprite;
        // Resources.Load gives null for a missing path, which makes IsValid fail.
        SpriteNormal = Resources.Load<Sprite>(icon_path);
    }

    public bool IsValid()
    {
        if (eSkillType.Invalid == Type)
        {
            return false;
        }

        if (null == SpriteNormal)
        {
            return false;
        }

        // Only None is exempt from needing a non-negative cooldown and a linked tooltip.
        if (Type != eSkillType.None)
        {
            if (cool_turn < 0)
            {
                return false;
            }

            if (null == Tooltip)
            {
                return false;
            }
        }

        return 0 < name.Length;
    }

    public bool IsUsable()
    {
        switch (Type)
        {
            case eSkillType.Invalid:
            case eSkillType.None:
                return false;

            default:
                return true;
        }
    }

    public void SetTooltip(DataTooltip tooltip)
    {
        Tooltip = tooltip;
    }
}

/*
 * Blocker card data and its JSON group. Each blocker gets the Blocker skill and loads a ground
 * sprite from ground_path, and Find returns the blockers of one group number.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class DataBlocker : DataCard
{
    public int turn;

    public string ground_path;
    public Sprite GroundSprite { get; private set; }

    public DataBlocker() : base()
    {}

    public override void PostSerialize(eCardType type)
    {
        base.PostSerialize(type);

        Skills.Add(new DataSkill(eSkillType.Blocker));

        GroundSprite = Resources.Load<Sprite>(ground_path);
    }

    /// <summary>
    /// A blocker also needs a positive turn count and a ground sprite that loaded.
    /// </summary>
    public override bool IsValid()
    {
        return
            base.IsValid() &&
            0 < turn &&
            GroundSprite != null;
    }
}

[System.Serializable]
public class DataBlockerGroup : DataCardGroup
{
    public List<DataBlocker> data;

    public override DataCard[] GetJson()
    {
        return data.ToArray();
    }

    public DataBlocker[] Find(int group)
    {
        return
            data.FindAll(x => x.group == group).ToArray();
    }
}

/*
 * Loads all game data from JSON text assets under Resources and wires the pieces together. Load's
 * order matters: texts and tooltips come first because skill and card groups link tooltips as they
 * load. Loot tables are linked only after the card groups they draw from, and heroes link their
 * skills last. Card groups are kept in Cards by card type, where the PickRandom and PickHero
 * lookups find them.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class DataLoader : MonoBehaviour
{
    public DataStageGroup Stages { get; private set; }
    public DataTextGroup Texts { get; private set; }
    public DataTooltipGroup Tooltips { get; private set; }
    public DataTrashGroup Trashes { get; private set; }
    public DataSkillGroup Skills { get; private set; }
    public DataLootGroup Loots { get; private set; }
    public Dictionary<eCardType, DataCardGroup> Cards { get; private set; }

    public DataLoader()
    {}

    public void Load()
    {
        LoadStage("Json/_Stages");

        LoadText(); /* need to call before load other data */
        LoadTooltip();

        Skills = LoadGroup<DataSkillGroup>("Json/Skills");
        Skills.Link(Tooltips);

        Loots = LoadGroup<DataLootGroup>("Json/Loots");

        var golds = LoadCard<DataGoldGroup>(eCardType.Gold, "Json/Golds");
        var heroes = LoadCard<DataHeroGroup>(eCardType.Hero, "Json/Heroes");
        var monsters = LoadCard<DataMonsterGroup>(eCardType.Monster, "Json/Monsters");
        var bosses = LoadCard<DataBossGroup>(eCardType.Boss, "Json/Bosses");
        var potions = LoadCard<DataPotionGroup>(eCardType.Potion, "Json/Potions");
        var poisons = LoadCard<DataPoisonGroup>(eCardType.Poison, "Json/Poisons");
        var shields = LoadCard<DataShieldGroup>(eCardType.Shield, "Json/Shields");
        var weapons = LoadCard<DataWeaponGroup>(eCardType.Weapon, "Json/Weapons");
        var hearts = LoadCard<DataHeartGroup>(eCardType.Heart, "Json/Hearts");
        var randoms = LoadCard<DataRandomGroup>(eCardType.Random, "Json/Randoms");
        var antidotes = LoadCard<DataAntidoteGroup>(eCardType.Antidote, "Json/Antidote");
        var blockers = LoadCard<DataBlockerGroup>(eCardType.Blocker, "Json/Blocker");

        // Each Link fills every loot row with the cards of its matching group number from that
        // card group.
        Loots.Link(golds);
        Loots.Link(weapons);
        Loots.Link(shields);
        Loots.Link(hearts);
        Loots.Link(potions);
        Loots.Link(antidotes);
        Loots.Link(blockers);

        Trashes = LoadCard<DataTrashGroup>(eCardType.Trash, "Json/Trashes");

        heroes.Link(Skills);

        // Validity is only logged; a failing group is still kept and used.
        foreach (var pair in Cards) {
            var type  = pair.Key;
            var group = pair.Value;
            Debug.Log(string.Format("Valid Check {0} : {1}", type.ToString(), group.IsValid()));
        }
    }

    public void LoadText()
    {
        var path = DataTextGroup.GetPath(GVar.Config.Language);
        Texts = LoadGroup<DataTextGroup>(path);
    }

    public void LoadTooltip()
    {
        var path = DataTooltipGroup.GetPath(GVar.Config.Language);
        Tooltips = LoadGroup<DataTooltipGroup>(path);
    }

    void LoadStage(string path)
    {
        Debug.Log(path);
        var asset = Resources.Load(path) as TextAsset;
        Stages = JsonUtility.FromJson<DataStageGroup>(asset.text);
        Stages.PostSerialize();
    }

    /// <summary>
    /// Parses a non-card group from a text asset and runs its PostSerialize; parse exceptions are
    /// logged.
    /// </summary>
    T LoadGroup<T>(string path) where T : IDataGroup
    {
        Debug.Log(path);
        var asset = Resources.Load(path) as TextAsset;
        T group = default(T);
        try {
            group = JsonUtility.FromJson<T>(asset.text);
        } catch(Exception ex) {
            Debug.Log(string.Format("- Json {0} error : {1}", path, ex.ToString()));
        }

        group.PostSerialize();

        return group;
    }

    /// <summary>
    /// Parses a card group, post-processes it with the given card type, links tooltips and stores
    /// it in Cards, replacing any earlier group of that type.
    /// </summary>
    T LoadCard<T>(eCardType type, string path) where T : DataCardGroup
    {
        if (Cards == null) {
            Cards = new Dictionary<eCardType, DataCardGroup>();
        }

        Debug.Log(path);
        var asset = Resources.Load(path) as TextAsset;
        T group = null;
        try {
            group = JsonUtility.FromJson<T>(asset.text);
        } catch (Exception ex) {
            Debug.Log(string.Format("- Json {0} error : {1}", path, ex.ToString()));
        }

        group.PostSerialize(type);
        group.Link(Tooltips);

        Cards.Remove(type);
        Cards.Add(type, group);
        return group;
    }

    public DataCard PickRandom(int group, eCardType type)
    {
        return Cards[type].PickRandom(group);
    }

    /// <summary>
    /// The stage for this level picks a card type from the waiting map. The level is then used as
    /// the group number for that type's pick, so it falls back to lower groups as PickCards does.
    /// </summary>
    public DataCard PickRandom(int level, Dictionary<eCardType, int> waiting)
    {
        var stage = Stages.Get(level);
        var type = stage.PickRandom(waiting);
        return PickRandom(level, type);
    }

    /// <summary>
    /// Returns null if no hero has that id.
    /// </summary>
    public DataHero PickHero(int id)
    {
        var heroes = Cards[eCardType.Hero] as DataHeroGroup;
        return heroes.data.Find(x => x.id == id);
    }
}

/*
 * Unit-level checks of the rules the scene tests rely on. They cover stat and range arithmetic,
 * grid directions, stage events, timing, weighted random picks from data groups, the inventory,
 * key dispatch, saved settings, card scaling and the stage's slides. Tally reseeds Unity's random
 * generator and counts 400 picks, so weighted choices can be checked within a band. Tests that
 * need a live stage start MainScene through Play, and those that need only the engine reset the
 * host on a fresh temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

// The rules and branches the jobs rest on.
public class RuleTests
{
    static Dictionary<T, int> Tally<T>(Func<T> pick)
    {
        // The fixed seed draws the same 400 picks on each run. A weight of 1 in 4 expects about
        // 100, hence the 70 to 130 bands.
        Random.InitState(7);
        return Enumerable.Range(0, 400).Select(_ => pick()).GroupBy(x => x).ToDictionary(g => g.Key, g => g.Count());
    }

    /// <summary>
    /// A new folder per call keeps each test's saved settings apart.
    /// </summary>
    static string Temp() => Path.Combine(Path.GetTempPath(), "cardgame-tests", Guid.NewGuid().ToString("N"));

    static Stage StartMain()
    {
        Play.Start("click Single4x4", "click Start");
        return Play.Find<Stage>();
    }

    // HP, armor and item stats.
    [Fact]
    public void CardStatFillsBaseFirstDrainsNewestOptionsFirstAndKeepsAKeptBase()
    {
        var stat = new CardStat(new ClampedInt(3, 0, 5));
        stat.AddOption(new ClampedInt(1, 0, 4));
        stat.AddOption(0); // not stored
        Assert.Equal(5, stat.Fill(10)); // 2 to the base, 3 to the option, 5 unused
        Assert.True(stat.IsMax());
        // The value adds base and options: 5 + 4 = 9.
        Assert.Equal(9, (int)stat);

        stat.AddOption(2);
        Assert.Equal(3, stat.Remove(3)); // the newest option (2, dropped), then 1 of the older one
        // The older option keeps 3 of its 4.
        Assert.Equal(3, (int)stat.Option);
        Assert.Equal(8, stat.Remove(20)); // the option, then the base
        Assert.False(stat.HasOption());
        // Removing 20 takes all 8 there is and leaves nothing.
        Assert.Equal(0, (int)stat);

        var kept = new CardStat(4, keepBase: true);
        kept.AddOption(2);
        Assert.Equal(2, kept.Remove(5)); // a kept base takes no damage
        kept.AddOption(1);
        // Reset drops the option but keeps a kept base; force: true clears the base too.
        kept.Reset();
        Assert.Equal(4, (int)kept);
        kept.Reset(force: true);
        Assert.Equal(0, (int)kept);

        var hearts = new CardStat(new ClampedInt(5, 0, 10));
        hearts.AddBase(4); // keeps the fill ratio: 7 of 14
        Assert.Equal(new[] { 7, 14 }, new[] { hearts.Base.value, hearts.Base.max });
    }

    [Fact]
    public void ClampedIntStaysInItsRange()
    {
        var value = new ClampedInt(3, 1, 5);
        // Add and Remove stop at the bounds: 3 + 10 clamps to 5, and 5 - 10 clamps to 1.
        // CreateFree has no bounds, so 0 - 10 gives -10.
        value.Add(10);
        Assert.True(value.IsMax());
        value.Remove(10);
        Assert.Equal(1, value.value);
        var free = ClampedInt.CreateFree(0);
        free.Remove(10);
        Assert.Equal(-10, free.value);
    }

    // Directions of moves and slides.
    [Fact]
    public void CellIndexUnitDirectionFollowsTheLongerAxisAndRotationsTurnAQuarter()
    {
        // In (3,-1) the row part is longer, so the unit direction is up. A zero vector stays zero.
        Assert.Equal(CellIndex.up, new CellIndex(3, -1).UnitDirection());
        Assert.Equal(CellIndex.left, new CellIndex(2, -2).UnitDirection()); // a tie goes to the column
        Assert.Equal(CellIndex.zero, CellIndex.zero.UnitDirection());

        // Up is repeated at the end, so each step from i to i+1 is one clockwise quarter turn, and
        // the step back is one counter-clockwise.
        var clockwise = new[] { CellIndex.up, CellIndex.right, CellIndex.down, CellIndex.left, CellIndex.up };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(clockwise[i + 1], clockwise[i].GetCW90());
            Assert.Equal(clockwise[i], clockwise[i + 1].GetCCW90());
        }
    }

    // The score panel's texts follow these events.
    [Fact]
    public void StagePropsFireOnChangesOnlyAndSubGoldRefusesMoreThanThereIs()
    {
        var props = new StageProps();
        var heard = new List<string>();
        props.OnLevelChanged = x => heard.Add("level" + x);
        props.OnTurnChanged = x => heard.Add("turn" + x);
        props.OnScoreChanged = x => heard.Add("score" + x);
        props.OnGoldChanged = x => heard.Add("gold" + x);
        // Handlers are set before Start so the events from Start and SetLevel are heard.
        props.Start();
        props.SetLevel(1);
        props.AddStageTurn(3);
        Assert.False(props.SubGold(1));
        props.AddGold(5);
        Assert.True(props.SubGold(5));
        props.Stop();
        props.AddTurn(1);

        // After the first four events, AddStageTurn adds none yet still counts StageTurn to 3. The
        // refused SubGold adds none, AddGold and the accepted SubGold report 5 and 0, and the
        // AddTurn after Stop adds none.
        Assert.Equal(new[] { "level1", "turn1", "score0", "gold0", "gold5", "gold0" }, heard);
        Assert.Equal(3, props.StageTurn);
    }

    // Floaters and messages are timed by it.
    [Fact]
    public void UpdaterRisesHoldsFallsAndFinishesUnlessLooping()
    {
        var timer = new Updater(); // 0.1 up, 0.2 on, 0.1 down
        // 0.05 s of the 0.1 s rise gives a ratio of 0.5; 0.1 s more passes into the hold at ratio
        // 1.
        timer.Update(0.05f);
        Assert.Equal(0.5f, timer.GetRatio(), 3);
        timer.Update(0.1f);
        Assert.True(timer.IsUp() && timer.GetRatio() == 1);
        timer.FadeOut(); // skips to the down phase
        // 0.05 s into the 0.1 s fall leaves 0.5.
        timer.Update(0.05f);
        Assert.True(timer.IsDown());
        Assert.Equal(0.5f, timer.GetRatio(), 3);
        timer.FadeOut(); // no effect once down
        Assert.Equal(0.5f, timer.GetRatio(), 3);
        // 0.1 s more runs past the end of the fall.
        timer.Update(0.1f);
        Assert.True(timer.IsFinished());

        var loop = new Updater { Loop = true };
        // The phases total 0.4 s, so 0.45 s is one full cycle plus 0.05 s, which puts a looping
        // timer back halfway up at 0.5.
        loop.Update(0.45f);
        Assert.False(loop.IsFinished());
        Assert.Equal(0.5f, loop.GetRatio(), 3);
    }

    // Which card fills a cell.
    [Fact]
    public void CardGroupPicksByAccumulatedDiceNeverAZeroWeightAndFallsBackToALowerGroup()
    {
        var weapons = JsonUtility.FromJson<DataWeaponGroup>("{'data':[{'group':1,'dice':0,'path':'a'},{'group':1,'dice':1,'path':'b'}," +
            "{'group':1,'dice':0,'path':'c'},{'group':1,'dice':3,'path':'d'},{'group':3,'dice':2,'path':'e'}]}");
        weapons.PostSerialize(eCardType.Weapon);

        // Level 2 has no group of its own and uses group 1, whose dice 0, 1, 0, 3 give b 1 in 4, d
        // 3 in 4, and never a or c.
        var picks = Tally(() => weapons.PickRandom(2).path);
        Assert.Equal("bd", string.Concat(picks.Keys.OrderBy(x => x)));
        Assert.InRange(picks["b"], 70, 130); // 1 in 4
        // Level 9 falls back to group 3, the highest at or below it. Level 0 has no group at or
        // below it and gets null.
        Assert.Equal("e", weapons.PickRandom(9).path);
        Assert.Null(weapons.PickRandom(0));
    }

    [Fact]
    public void StagePicksCardTypesByWeightNeverAZeroWeightAndScalesByTheWaitingCount()
    {
        // Only potion and antidote have weights (2 and 2), so no other type is ever picked, and
        // each takes about half of the 400.
        var stage = new DataStage { potion_dice = 2, antidote_dice = 2, antidote_dice_mult = -100, top_bg_path = "", main_bg_path = "" };
        stage.PostSerialize();

        // With nothing waiting, the base weights apply unchanged.
        var picks = Tally(() => stage.PickRandom(new Dictionary<eCardType, int>()));
        Assert.Equal(new[] { eCardType.Potion, eCardType.Antidote }, picks.Keys.OrderBy(x => x));
        Assert.InRange(picks[eCardType.Potion], 150, 250); // equal weights, equal chances
        var waiting = new Dictionary<eCardType, int> { [eCardType.Antidote] = 1 }; // weight 2 x 0^1
        Assert.Equal(new[] { eCardType.Potion }, Tally(() => stage.PickRandom(waiting)).Keys);
    }

    // What a killed monster leaves.
    [Fact]
    public void LootGroupPicksByDiceNeverAZeroWeightAndFallsBackToALowerGroup()
    {
        // Play.Start loads the game data, whose card groups the loot entries are linked to.
        Play.Start();
        var loots = JsonUtility.FromJson<DataLootGroup>("{'data':[{'group':1,'dice':0,'gold_group':1},{'group':1,'dice':1,'weapon_group':1}," +
            "{'group':1,'dice':3,'shield_group':1},{'group':3,'dice':1,'heart_group':1}]}");
        loots.PostSerialize();
        var cards = GVar.Data.Cards;
        loots.Link((DataGoldGroup)cards[eCardType.Gold]);
        loots.Link((DataWeaponGroup)cards[eCardType.Weapon]);
        loots.Link((DataShieldGroup)cards[eCardType.Shield]);
        loots.Link((DataHeartGroup)cards[eCardType.Heart]);
        loots.Link((DataPotionGroup)cards[eCardType.Potion]);
        loots.Link((DataAntidoteGroup)cards[eCardType.Antidote]);
        loots.Link((DataBlockerGroup)cards[eCardType.Blocker]);

        // In group 1 the dice are 0, 1 and 3: gold is never picked, weapon comes 1 in 4 and shield
        // 3 in 4.
        var picks = Tally(() => loots.PickRandom(2).GetSprite().name);
        Assert.Equal(new[] { "Sprites/Cards/shield", "Sprites/Cards/weapon" }, picks.Keys.OrderBy(x => x));
        Assert.InRange(picks["Sprites/Cards/weapon"], 70, 130);
        // Level 7 falls back to group 3 and its heart. Level 0 finds no group and returns a loot
        // that is not null but invalid.
        Assert.NotNull(loots.PickRandom(7).heart);
        Assert.False(loots.PickRandom(0).IsValid());
    }

    // The stage of a level.
    [Fact]
    public void StageGroupGetsTheHighestLevelNotAboveTheOneAsked()
    {
        DataStage Level(int level) => new DataStage { level = level, top_bg_path = "", main_bg_path = "" };
        var stages = new DataStageGroup { data = new List<DataStage> { Level(10), Level(1), Level(5) } };
        stages.PostSerialize();

        // Get returns the highest level at or below the one asked: 5 gives 5, 7 gives 5, 12 gives
        // 10. Below the lowest, 0 gives level 1.
        Assert.Equal(new[] { 1, 5, 5, 10 }, new[] { 0, 5, 7, 12 }.Select(x => stages.Get(x).level));
        Assert.Equal(10, stages.GetLastLevel());
    }

    // The hero's inventory.
    [Fact]
    public void InventoryKeepsTheLockedSlotEmptyCountsItFullAndEmptiesASlotOnlyWhenUsed()
    {
        var hero = StartMain().Cards.Hero;
        var inventory = (InventoryHero)hero.Inventory;
        var potion = new ConsumePotion(hero, (DataPotion)GVar.Data.Cards[eCardType.Potion].PickRandom(1));
        // The same potion fills both open slots. The third Add fails because slot 2 stays locked
        // and empty, and unlocking it lets a third in.
        Assert.True(inventory.Add(potion) && inventory.Add(potion));
        Assert.True(inventory.IsFull());
        Assert.False(inventory.Add(potion));
        Assert.Null(inventory.GetSlot(2));
        inventory.SetLock(2, false);
        Assert.True(inventory.Add(potion));

        // Use empties a slot only when the item acts: after losing 1 HP the potion heals to full
        // and its slot becomes empty, so a second Use finds nothing.
        Assert.False(inventory.Use(0)); // full HP: the potion refuses and stays
        Assert.Same(potion, inventory.GetSlot(0));
        hero.HP.Remove(1);
        Assert.True(inventory.Use(0));
        Assert.Null(inventory.GetSlot(0));
        Assert.True(hero.HP.IsMax());
        Assert.False(inventory.Use(0));
    }

    // Escape handlers come and go (EngineTests covers dispatch).
    [Fact]
    public void KeyEventDispatcherUnregistersOneHandlerOfAKeyOrAHandlerFromEveryKey()
    {
        EngineHost.Reset(Temp());
        var keys = new GameObject("Keys").AddComponent<KeyEventDispatcher>();
        var heard = new List<string>();
        KeyEventDispatcher.Handler a = key => heard.Add("a" + key.Type), b = key => heard.Add("b" + key.Type);
        keys.Register(KeyCode.Escape, KeyEvent.eTypes.KeyDown, a);
        keys.Register(KeyCode.Escape, KeyEvent.eTypes.KeyDown, b);
        keys.Register(KeyCode.Escape, KeyEvent.eTypes.KeyUp, a);
        // a is removed from the Escape KeyDown only. The first press therefore gives b's KeyDown
        // and a's KeyUp.
        keys.Unregister(new KeyEvent(KeyCode.Escape, KeyEvent.eTypes.KeyDown), a);
        // Three frames let both the down and the up of a press be dispatched.
        void Press() { EngineHost.PressKey(KeyCode.Escape); EngineHost.RunFrames(3); }
        Press();
        // Unregister with only a handler removes it from every key and event, so the second press
        // gives b's KeyDown alone.
        keys.Unregister(a);
        Press();

        Assert.Equal(new[] { "bKeyDown", "aKeyUp", "bKeyDown" }, heard);
    }

    // Settings kept over a restart.
    [Fact]
    public void GlobalConfigKeepsDefaultsForMissingKeysAndLoadsWhatItSaved()
    {
        var path = Temp();
        EngineHost.Reset(path);
        var config = new GameObject("Config").AddComponent<GlobalConfig>();
        config.BGM = false;
        config.Load();
        // The BGM field set to false stays false, and Language keeps its default KOR.
        Assert.False(config.BGM); // nothing stored: the field stays
        Assert.Equal("KOR", config.Language);
        config.Language = "ENG";
        config.Save();
        // SoundFX is written straight into the stored prefs after Save, to test how a stored int
        // is read.
        PlayerPrefs.SetInt("SoundFX", 5);

        // Resetting on the same folder keeps what was stored, so a new component reads it back.
        EngineHost.Reset(path);
        var loaded = new GameObject("Config").AddComponent<GlobalConfig>();
        loaded.SoundFX = false;
        loaded.Load();
        Assert.False(loaded.BGM);
        Assert.True(loaded.SoundFX && loaded.ShowTutorial); // any positive int is true
        // ENG is index 1, matching the dropdown's option order.
        Assert.Equal(1, loaded.GetLanguageIndex());
    }

    // Harder cards (CardFactory.ChangeBalance) through the stage's own card creation.
    [Fact]
    public void CardFactoryScalesMonstersAndPoisonAfterABossSpawnAndOnTheLastLevel()
    {
        var stage = StartMain();
        int[] Growth(eCardType type) // made less shared data; null when it is the shared data
        {
            var made = stage.Cards.CreateCard(type, new CellIndex(0, 0), false).Data;
            // The shared entry is found by path among the current level's cards, so the made card
            // is compared with its own source.
            var data = GVar.Data.Cards[type].PickCards(stage.Level).Single(x => x.path == made.path);
            // Unscaled cards use the group's data object itself, so a reference match means no
            // scaling.
            if (made == data) return null;
            if (made is DataPoison poison) return new[] { poison.duration - ((DataPoison)data).duration };
            var (m, d) = ((DataMonster)made, (DataMonster)data);
            return new[] { m.hp - d.hp, m.damage - d.damage, m.score - d.score };
        }
        Assert.Null(Growth(eCardType.Monster));

        var boss = stage.Cards.CreateCard(eCardType.Boss, new CellIndex(0, 0), false);
        stage.Props.AddTurn(10); // after_boss: a level per 5 turns; hp 1, damage 0.5, score 5, poison 0.5
        // 10 turns after the boss, at a level per 5 turns, is 2 levels: hp +2, damage +1 (2 ×
        // 0.5), score +10, and poison +1.
        Assert.Equal(new[] { 2, 1, 10 }, Growth(eCardType.Monster));
        Assert.Equal(new[] { 1 }, Growth(eCardType.Poison));
        Assert.Null(Growth(eCardType.Potion));
        // Removing the boss stops the scaling.
        stage.Cards.RemoveCard(boss);
        Assert.Null(Growth(eCardType.Monster));

        stage.Props.SetLevel(GVar.Data.Stages.GetLastLevel());
        stage.Props.SetStageTurn(25); // last: a level per 10 stage turns; hp 1, damage 1, score 10, poison 1
        // 25 stage turns at a level per 10 make 2 whole levels: hp +2, damage +2, score +20 and
        // poison +2.
        Assert.Equal(new[] { 2, 2, 20 }, Growth(eCardType.Monster));
        Assert.Equal(new[] { 2 }, Growth(eCardType.Poison));
    }

    // Stage's loot slides; gold (no blocker) in the cells that count, tapped as the host taps.
    [Fact]
    public void CollectingSlidesTheLineBehindTheHeroOrAlongTheBorderItLeaves()
    {
        var cards = StartMain().Cards;
        ICard At(int row, int col) => cards.GetCard(new CellIndex(row, col));
        // Host pointer events, then a second of running, so the move and the slides finish before
        // the checks.
        void Tap(ICard card)
        {
            var button = GameObjectUtil.FindObjectInChildren(card.GameObject, "Button");
            EngineHost.PointerDown(button);
            EngineHost.PointerUp(button);
            EngineHost.Click(button);
            EngineHost.RunSeconds(1);
        }
        // Gold goes to (2,3), (2,1), (2,0) and (3,3), the cells the two taps collect or slide, so
        // no blocker can stop a move.
        foreach (var cell in new[] { new CellIndex(2, 3), new CellIndex(2, 1), new CellIndex(2, 0), new CellIndex(3, 3) })
        {
            cards.RemoveCard(cell);
            cards.CreateCard(eCardType.Gold, cell, true);
        }
        var (behind, farBehind) = (At(2, 1), At(2, 0));

        // The hero at (2,2) takes the gold at (2,3). The two golds behind on the row each follow
        // one cell.
        Tap(At(2, 3)); // to the right border: the row behind follows
        Assert.Equal(new CellIndex(2, 3), cards.Hero.Index);
        Assert.Equal(new[] { new CellIndex(2, 2), new CellIndex(2, 1) }, new[] { behind.Index, farBehind.Index });

        var above = At(3, 3);
        // The gold behind now sits at (2,2). Taking it moves the hero left off the border cell
        // (2,3), which has nothing behind it on the row, so the card from (3,3) slides down into
        // it.
        Tap(behind); // off the border: nothing behind, the border's card above slides down
        Assert.Equal(new CellIndex(2, 2), cards.Hero.Index);
        Assert.Equal(new CellIndex(2, 3), above.Index);
    }
}

/*
 * Plays MainScene through the same command path a player uses and checks each rule by its visible
 * effect: turn, HP, sounds, texts, sprites and Play Games records. Begin seeds Unity's random
 * generator, so each dealt board is the same. Put then replaces a chosen cell next to the hero
 * with a card of the wanted type, and Tap clicks that card by the number `show` gives it. Fx reads
 * the Played list of the Sound object's second AudioSource, which the sound-effect checks count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game (MainScene) as the player plays it: input through Play.Do, cards put on the board through
// the stage's own StageCards, as SkillRandom.Transform puts one.
public class MainSceneTests
{
    static Stage Begin(int heroID = 1)
    {
        Play.Start("click Single4x4");
        // The seed is set after the menu and before Start, so the board dealt on Start, and every
        // card Put creates, repeat on each run.
        UnityEngine.Random.InitState(7);
        // The hero is chosen before Start, which builds the stage for it.
        GVar.Game.HeroID = heroID;
        Play.Do("click Start", "click Close");
        return Play.Find<Stage>();
    }

    // A new card of that type in the cell above the hero (below it on the top row, or dRow -1).
    static ICard Put(Stage stage, eCardType type, int dRow = 0)
    {
        var hero = stage.Cards.Hero.Index;
        // With dRow 0, a hero on rows 0–2 gets the card one row up, and a hero on the top row 3
        // gets it one row down. For example, a hero at (2,2) gets (3,2), and a hero at (3,2) gets
        // (2,2).
        var index = hero + new CellIndex(dRow != 0 ? dRow : hero.row < 3 ? 1 : -1, 0);
        // Removing first frees the cell for the new card.
        stage.Cards.RemoveCard(index);
        return stage.Cards.CreateCard(type, index, true);
    }

    // "click Button N" with N counted over the active objects of that name, as `show` numbers them.
    static void Tap(GameObject button)
    {
        // IndexOf is 0-based, so adding one gives the 1-based number the click command takes: the
        // third object named Button in the walk is "click Button 3".
        int n = Program.Walk().Select(x => x.go).Where(go => go.name == button.name).ToList().IndexOf(button) + 1;
        Play.Do($"click {button.name} {n}");
    }

    static void Tap(ICard card) => Tap(GameObjectUtil.FindObjectInChildren(card.GameObject, "Button"));

    /// <summary>
    /// The slot's first child is the clickable object. n is 1-based, so Slot(1) is inventory slot
    /// 0.
    /// </summary>
    static GameObject Slot(int n) => Play.Find("Slot" + n).transform.GetChild(0).gameObject;

    static List<string> Fx() => Play.Find<Sound>().GetComponents<AudioSource>()[1].Played;

    static string TextOf(string name) => Play.Find(name).GetComponentInChildren<Text>().text;

    static string PropText(ICard card, string prop) =>
        GameObjectUtil.FindObjectInChildren(card.GameObject, prop).GetComponentInChildren<Text>().text;

    // Fight
    [Fact]
    public void J9_AMonsterTradesBlowsAndLeavesLootTheHeroWalksOnto()
    {
        var stage = Begin();
        var hero = stage.Cards.Hero;
        var monster = Put(stage, eCardType.Monster);
        int hp = monster.HP, damage = monster.Damage;
        var index = monster.Index;

        Tap(monster);

        // One tap is one exchange. The turn goes from 1 to 2, the hero at 10 HP loses the
        // monster's damage, and the monster loses the hero's 2, floored at 0.
        Assert.Equal(2, stage.Turn);
        Assert.Equal(10 - damage, (int)hero.HP);
        Assert.Equal(Math.Max(0, hp - 2), (int)monster.HP);
        // Only floaters in a loaded scene count. FindObjectsOfTypeAll also returns objects outside
        // any scene, such as prefab assets, whose scene name is null.
        var floaters = Resources.FindObjectsOfTypeAll<DamageFloater>().Where(f => f.gameObject.scene.name != null);
        Assert.Contains(floaters, f => f.transform.GetChild(0).GetComponent<Text>().text == "-2");
        while (monster.IsAlive())
            Tap(monster);
        // The killed monster's cell now holds another card type, and tapping it moves the hero
        // into that cell.
        var loot = stage.Cards.GetCard(index);
        Assert.NotEqual(eCardType.Monster, loot.Type);
        Tap(loot);
        Assert.Equal(index, hero.Index);
    }

    // Tap refused
    [Fact]
    public void J10_AFarOrBlockedCardOrATapWhileCardsMoveCostsNoTurn()
    {
        var stage = Begin();
        var blocker = Put(stage, eCardType.Blocker);
        var trash = Put(stage, eCardType.Trash, -1);

        var ground = Put(stage, eCardType.Blocker, -2);
        ground.ChangeState(eCardState.Loot); // as a blocker whose count ran out turns to ground

        // The hero starts at (2,2). The corner (0,0) and the ground card at (0,2) are out of
        // reach, and the blocker above is still counting. None of the three taps costs a turn, and
        // each plays the miss sound.
        Tap(stage.Cards.GetCard(new CellIndex(0, 0)));
        Tap(blocker);
        Tap(ground);
        Assert.Equal(1, stage.Turn);
        Assert.Equal(3, Fx().Count(x => x == "Sounds/miss"));

        // The trash at (1,2) is next to the hero and is taken. (1,1) is clicked in the same moment
        // through host pointer events, without passing time, so it arrives while the hero is
        // moving. It is refused with a miss, and the turn rises only once.
        var buttons = new[] { trash, stage.Cards.GetCard(new CellIndex(1, 1)) }
            .Select(c => GameObjectUtil.FindObjectInChildren(c.GameObject, "Button"));
        foreach (var button in buttons) // two taps in one go: the second comes while the hero moves
        {
            EngineHost.PointerDown(button);
            EngineHost.PointerUp(button);
            EngineHost.Click(button);
        }
        Play.Do("wait 0");
        Assert.Equal(2, stage.Turn);
        Assert.Equal("Sounds/miss", Fx().Last());
    }

    // Moving
    [Fact]
    public void J11_CollectingSlidesTheLineBehindOrTheBorderAndRefillsTheBoard()
    {
        var stage = Begin();
        var hero = stage.Cards.Hero;
        // (1,2) is the card just below the hero at (2,2), the line behind a move upward.
        var behind = stage.Cards.GetCard(new CellIndex(1, 2));

        Tap(Put(stage, eCardType.Gold));
        // Collecting the gold above moves the hero to (3,2), and the card behind follows one cell,
        // from (1,2) to (2,2).
        Assert.Equal(new CellIndex(3, 2), hero.Index);
        Assert.Equal(new CellIndex(2, 2), behind.Index);

        // (3,1) is the hero's neighbour on the top row; after the hero steps down it fills the
        // hero's old cell (3,2).
        var border = stage.Cards.GetCard(new CellIndex(3, 1));
        Tap(Put(stage, eCardType.Gold)); // off the top border: the top row slides in behind
        Assert.Equal(new CellIndex(2, 2), hero.Index);
        Assert.Equal(new CellIndex(3, 2), border.Index);
        // Every one of the 16 cells, row i/4 and column i%4, must show a card after the slides and
        // the refill.
        for (int i = 0; i < 16; i++)
            Assert.True(stage.Cards.GetCard(new CellIndex(i / 4, i % 4)).View.IsVisible());
    }

    // Items
    [Fact]
    public void J12_EachItemDoesItsWork()
    {
        var stage = Begin();
        var hero = stage.Cards.Hero;
        var gold = Put(stage, eCardType.Gold);
        int amount = gold.Gold;
        Tap(gold);
        // Score rises by one more than the gold collected, so gold and score are kept apart.
        Assert.Equal(amount, stage.Props.Gold);
        Assert.Equal(amount + 1, stage.Props.Score);

        Tap(Put(stage, eCardType.Potion)); // at full HP: to the inventory
        Assert.IsType<ConsumePotion>(hero.Inventory.GetSlot(0));
        Tap(Put(stage, eCardType.Weapon));
        Tap(Put(stage, eCardType.Weapon));
        // Two weapons take the hero's damage from 2 to 6.
        Assert.Equal(6, (int)hero.Damage);
        Tap(Put(stage, eCardType.Shield));
        Tap(Put(stage, eCardType.Shield)); // not stronger: refused
        // Armor stays at the first shield's 2, and the refusal plays the miss sound.
        Assert.Equal(2, (int)hero.Armor);
        Assert.Equal("Sounds/miss", Fx().Last());
        Tap(Put(stage, eCardType.Heart));
        // The heart raises the HP maximum from 10 to 12. A full bar stays full, so HP is 12 as
        // well.
        Assert.Equal(12, hero.HP.Total.max);

        Tap(Put(stage, eCardType.Poison));
        Tap(Put(stage, eCardType.Gold)); // the poison ticks from the next turn on
        // One poison tick takes HP from 12 to 11, and the hero's Poison label then reads 2.
        Assert.Equal(11, (int)hero.HP);
        Assert.Equal("2", PropText(hero, "Poison"));
        Tap(Put(stage, eCardType.Antidote));
        Assert.False(hero.HasBuff(eBuffType.Poison));
        Tap(Put(stage, eCardType.Potion));
        // The antidote cleared the poison, so the potion heals back to the full 12 and is not
        // stored.
        Assert.Equal(12, (int)hero.HP);
        Tap(Put(stage, eCardType.Antidote)); // nothing to cure: to the inventory
        // The first potion still holds slot 0, so this antidote lands in slot 1.
        Assert.IsType<ConsumeAntidote>(hero.Inventory.GetSlot(1));
    }

    // Random card
    [Fact]
    public void J13_ARandomCardSaysTheGoldIsShortThenPaysAndTurnsIntoItsSpawnType()
    {
        var stage = Begin();
        var box = Put(stage, eCardType.Random);
        // Re-deals until the random card has a price, since a free one would not show the shortage
        // message.
        while (((DataRandom)box.Data).gold == 0)
            box = Put(stage, eCardType.Random);
        var data = (DataRandom)box.Data;
        var index = box.Index;

        Tap(box);
        // A tap without enough gold costs no turn; it only shows the random_gold text filled with
        // the price.
        Assert.Equal(1, stage.Turn);
        Assert.Equal(string.Format(GVar.Data.Texts.Find("random_gold"), data.gold), TextOf("SystemMessage"));

        // Paying price plus one proves exactly the price is taken: 1 gold is left, the turn
        // advances, and the cell becomes the data's SpawnType.
        stage.Props.AddGold(data.gold + 1);
        Tap(box);
        Assert.Equal(2, stage.Turn);
        Assert.Equal(1, stage.Props.Gold);
        Assert.Equal(data.SpawnType, stage.Cards.GetCard(index).Type);
    }

    // Blocker
    [Fact]
    public void J14_ABlockerCountsItsTurnsDownThenTheHeroWalksOntoIt()
    {
        var stage = Begin();
        var blocker = Put(stage, eCardType.Blocker);
        var index = blocker.Index;

        // A blocker that is still counting refuses the tap and costs no turn, so skill 1 is used
        // to pass turns.
        Tap(blocker);
        Assert.Equal(1, stage.Turn);
        Play.Do("click Skill1", "click Skill1");
        // After two passed turns its Turn label reads 1. One more turn shows the ground sprite,
        // which the hero can then walk onto.
        Assert.Equal("1", PropText(blocker, "Turn"));
        Play.Do("click Skill1");
        Assert.Equal("Sprites/Cards/blocker_ground", blocker.View.Sprite.name);

        Tap(blocker);
        Assert.Equal(index, stage.Cards.Hero.Index);
    }

    // Boss (and the first stage clear unlocks its achievement)
    [Fact]
    public void J15_TheBossComesWithItsBannerAndBeatingItRaisesTheLevel()
    {
        var stage = Begin();
        // Four weapons raise the hero's damage so the boss falls to a single blow.
        for (int i = 0; i < 4; i++)
            Tap(Put(stage, eCardType.Weapon));
        var boss = Put(stage, eCardType.Boss);
        var banner = stage.ImageMessage;
        // Creating a boss shows the spawn banner at once.
        Assert.Equal(GVar.Game.BossSpawnImage, banner.GetComponentInChildren<Image>().sprite);

        Tap(boss); // one blow, while the spawn banner still shows: the clear banner queues
        // Beating the boss sets the level to 2. The level text, both background sprites and the
        // group of newly dealt monsters follow it, and the first-stage-clear achievement reaches
        // 100.
        Assert.Equal(2, stage.Level);
        Assert.Equal(string.Format(GVar.Data.Texts.Find("stage_format"), 2), TextOf("Level"));
        Assert.Equal("Sprites/Backgrounds/top2", Play.Find<ScorePanel>().GetComponent<Image>().sprite.name);
        Assert.Equal("Sprites/Backgrounds/main2", Play.Find<PlayPanel>().GetComponent<Image>().sprite.name);
        Assert.Equal(2, Put(stage, eCardType.Monster).Data.group);
        Assert.Equal(100, PlayGamesPlatform.Instance.Achievements["YOUR_ACHIEVEMENT_ID_FIRST_STAGE_CLEAR"]);

        // After two seconds the banner is hidden, and it now holds the clear image that queued
        // behind the spawn banner.
        Play.Do("wait 2");
        Assert.False(banner.gameObject.activeSelf);
        Assert.Equal(GVar.Game.BossClearImage, banner.transform.GetChild(0).GetComponent<Image>().sprite);
    }

    // Inventory
    [Fact]
    public void J16_InventoryItemsAreUsedForATurnAndTheLockedSlotUnlocksForGold()
    {
        var stage = Begin();
        var hero = stage.Cards.Hero;
        var inventory = (InventoryHero)hero.Inventory;
        Tap(Put(stage, eCardType.Potion));
        Tap(Put(stage, eCardType.Antidote));
        // Only two of the three slots are open, so the third item is refused with a miss and the
        // count stays 2.
        Tap(Put(stage, eCardType.Potion)); // full: the third slot is locked
        Assert.Equal(2, inventory.ItemCount);
        Assert.Equal("Sounds/miss", Fx().Last());

        // Skipping a turn costs 1 HP, which leaves room for the potion in slot 1 (index 0). Using
        // it heals back to 10 and empties that slot.
        Play.Do("click Skill1");
        Assert.Equal(9, (int)hero.HP);
        Tap(Slot(1));
        Assert.Equal(10, (int)hero.HP);
        Assert.Null(inventory.GetSlot(0));
        Assert.Equal(6, stage.Turn);

        // The first tap on the locked slot only shows its 50-gold price. With 50 gold, a second
        // tap asks, and Yes unlocks index 2 and spends all of it.
        Tap(Slot(3));
        Assert.Equal(string.Format(GVar.Data.Texts.Find("inventory_unlock_gold"), 50), TextOf("SystemMessage"));
        stage.Props.AddGold(50);
        Tap(Slot(3));
        Play.Do("click Yes");
        Assert.False(inventory.IsLocked(2));
        Assert.Equal(0, stage.Props.Gold);
    }

    // Skills
    [Fact]
    public void J17_SkipTurnThrowThroughSelectModeDashCooldownAndTooltip()
    {
        var stage = Begin();
        var hero = stage.Cards.Hero;
        // Skill 1 skips a turn at a cost of 1 HP: 10 becomes 9, and turn 1 becomes 2.
        Play.Do("click Skill1");
        Assert.Equal(9, (int)hero.HP);
        Assert.Equal(2, stage.Turn);

        var monster = Put(stage, eCardType.Monster);
        int hp = monster.HP;
        var select = Play.Find<SelectMode>();
        // Skill 2 enters select mode and disables the other skill button until Escape returns to
        // normal mode.
        Play.Do("click Skill2");
        Assert.True(select.IsSkillSelectMode());
        Assert.False(Play.Find("Skill1").GetComponent<Button>().interactable);
        Play.Do("key Escape");
        Assert.True(select.IsNormalMode());
        Assert.True(Play.Find("Skill1").GetComponent<Button>().interactable);

        Play.Do("click Skill2");
        Tap(monster); // thrown: no blow back
        Assert.Equal(Math.Max(0, hp - 2), (int)monster.HP);
        Assert.Equal(9, (int)hero.HP);
        // After one throw the Skill2 label reads 0/3 and the button is disabled.
        Assert.Equal("0/3", TextOf("Skill2"));
        Assert.False(Play.Find("Skill2").GetComponent<Button>().interactable);

        // Holding opens the tooltip without using the skill, so the turn stays at 3 (one skip, one
        // throw).
        Play.Do("hold Skill1");
        Assert.NotNull(Play.Find<SkillTooltip>());
        Assert.Equal(3, stage.Turn);

        // A second Begin starts a new board with hero 2.
        stage = Begin(heroID: 2); // the dash hero
        // dRow -1 puts the monster at (1,2), below the hero at (2,2). The dash ends at (0,2),
        // beyond the monster, which still takes damage.
        monster = Put(stage, eCardType.Monster, -1);
        hp = monster.HP;
        Play.Do("click Skill2");
        Tap(monster);
        Assert.Equal(new CellIndex(0, 2), stage.Cards.Hero.Index);
        Assert.True(monster.HP < hp);
        Assert.Equal("0/4", TextOf("Skill2"));

        // A slot with no skill clears its label and disables its button.
        Play.Find("Skill2").GetComponent<SkillSlotPanel>().SetSkill(null); // a slot cleared of its skill
        Assert.Equal("", TextOf("Skill2"));
        Assert.False(Play.Find("Skill2").GetComponent<Button>().interactable);
    }

    // Death and retry
    [Fact]
    public void J19_AtZeroHPTheBoardFreezesAndRetryStartsANewBoardWithAnAdEveryFifthTime()
    {
        var stage = Begin();
        Put(stage, eCardType.Boss); // spawned at turn 1 of this game
        // Ten skips at 1 HP each take the hero from 10 to 0.
        for (int i = 0; i < 10; i++)
            Play.Do("click Skill1");
        // Every Button under an object whose name starts with CardPrefab is disabled, so the board
        // takes no more taps.
        Assert.All(Program.Walk().Where(x => x.go.name == "Button" && x.go.transform.parent.name.StartsWith("CardPrefab")),
            x => Assert.False(x.go.GetComponent<Button>().interactable));
        Assert.Contains("Sounds/dead", Fx());
        // The turn leaderboard receives 11: turn 1 plus ten skipped turns.
        Assert.Equal(11, PlayGamesPlatform.Instance.Leaderboards["YOUR_LEADERBOARD_ID_TURN"]["local_player"]);
        Assert.Matches(@"^\d/5$", TextOf("Subject"));

        // Console.Error is captured because the ad's success line is looked for there. The finally
        // block restores it even if an assertion fails mid-loop.
        var log = new StringWriter();
        var stderr = Console.Error;
        Console.SetError(log);
        try
        {
            // Each Yes starts a new board at turn 1 with 10 HP. The ad line must appear only on
            // the pass where the counter read 5/5, and the loop ends only then.
            for (string count = TextOf("Subject"); ; count = TextOf("Subject"))
            {
                log.GetStringBuilder().Clear();
                Play.Do("click Yes");
                Assert.Equal(1, stage.Turn);
                Assert.Equal(10, (int)stage.Cards.Hero.HP);
                Assert.Equal(count == "5/5", log.ToString().Contains("The ad was successfully shown."));
                if (count == "5/5")
                    break;
                Play.Do("click Retry");
            }
        }
        finally
        {
            Console.SetError(stderr);
        }

        // The last game's boss does not scale this game's monsters at turn 7.
        for (int i = 0; i < 6; i++)
            Play.Do("click Skill1");
        // The monster's data must be one of the shared group's entries, not a scaled copy.
        Assert.Contains(Put(stage, eCardType.Monster).Data, GVar.Data.Cards[eCardType.Monster].GetJson());

        // Killed by a counterattack, or by the poison's tick on collecting gold: the game ends once.
        int dead = Fx().Count(x => x == "Sounds/dead");
        // Six plus three skips leave 1 HP, and the monster's counterattack then kills the hero.
        for (int i = 0; i < 3; i++)
            Play.Do("click Skill1");
        Tap(Put(stage, eCardType.Monster));
        Assert.Equal(dead + 1, Fx().Count(x => x == "Sounds/dead"));
        // Yes restarts. Nine skips leave 1 HP again, and the poison's tick on the next move,
        // collecting gold, kills the hero.
        Play.Do("click Yes");
        for (int i = 0; i < 9; i++)
            Play.Do("click Skill1");
        Tap(Put(stage, eCardType.Poison));
        Tap(Put(stage, eCardType.Gold));
        Assert.False(stage.Cards.Hero.IsAlive());
        Assert.Equal(dead + 2, Fx().Count(x => x == "Sounds/dead"));
    }

    // Leaderboard and achievements (the stage clear one is in the boss test)
    [Fact]
    public void J21_ScoresReachTheServiceAndTheTopScoresShow()
    {
        var stage = Begin();
        // Collecting gold is the first move, which completes the first-move achievement.
        Tap(Put(stage, eCardType.Gold));
        var games = PlayGamesPlatform.Instance;
        Assert.Equal(100, games.Achievements["YOUR_ACHIEVEMENT_ID_FIRST_MOVE"]);

        Play.Do("wait 30"); // the score panel reports and reloads every 30 s
        int score = stage.Props.Score;
        // The service stores the reported score as the local player's entry, and the panel lists
        // it as the only top score.
        Assert.Equal(score, games.Leaderboards["YOUR_LEADERBOARD_ID_SCORE_TOTAL"]["local_player"]);
        Assert.Equal($"#1. Player : {score}", TextOf("TopScores"));

        // ShowLeaderboard prints to Console.Out, so the output is captured for the check.
        var output = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(output);
        GVar.GS.ShowLeaderboard();
        Console.SetOut(stdout);
        Assert.Contains($"1. Player {score}", output.ToString());
    }

    // Messages
    [Fact]
    public void J22_MessagesFadeOutAndFloatersReturnToThePool()
    {
        var stage = Begin();
        // Tapping the locked slot shows a system message, used here for its fade timing.
        Tap(Slot(3));
        var text = stage.SystemMessage.GetComponentInChildren<Text>();
        // The message starts fully opaque and is part faded after 0.65 s. It is hidden after "wait
        // 0".
        Assert.Equal(1f, text.color.a);
        EngineHost.RunSeconds(0.65f);
        Assert.InRange(text.color.a, 0.01f, 0.99f);
        Play.Do("wait 0");
        Assert.False(stage.SystemMessage.gameObject.activeSelf);

        // Two banners pushed together play one after the other, each with 1 s up and 1 s down.
        stage.ImageMessage.Push(new ImageMessageParam(GVar.Game.BossSpawnImage, "one") { UpSec = 1, DownSec = 1 });
        stage.ImageMessage.Push(new ImageMessageParam(GVar.Game.BossClearImage, "two") { UpSec = 1, DownSec = 1 });
        var banner = stage.ImageMessage.GetComponentInChildren<Image>();
        EngineHost.RunSeconds(0.5f);
        // Half a second into the first banner's 1 s rise, its alpha is near the middle.
        Assert.InRange(banner.color.a, 0.3f, 0.7f);
        Play.Do("wait 1");
        // One second later, the second banner's text shows.
        Assert.Equal("two", TextOf("ImageMessage"));

        // The floaters in the scene before the fight are kept, so the pool's size can be compared
        // at the end.
        var floaters = Resources.FindObjectsOfTypeAll<DamageFloater>().Where(f => f.gameObject.scene.name != null).ToList();
        var monster = Put(stage, eCardType.Monster);
        var at = monster.Position;
        Tap(monster); // the floater rose above the card, and is back in the pool: hidden, free for the next
        Assert.Contains(floaters, f => f.transform.GetChild(0).GetComponent<Text>().text != "" && f.transform.position.y > at.y);
        // After the tap, each of them is disabled or inactive, which is how the pool marks a
        // floater as free.
        Assert.All(floaters, f => Assert.False(f.enabled || f.gameObject.activeSelf));

        for (int i = 0; i < 2; i++) // two HP pop-ups at once, twice: the pool of one grows by one
        {
            stage.DamageFloaterPool.PushHP(at, 1);
            stage.DamageFloaterPool.PushHP(at, 1);
            Play.Do("wait 0");
        }
        // The first round of two needs one more floater. The second round reuses the grown pool,
        // so the count rises by one only.
        Assert.Equal(floaters.Count + 1, Resources.FindObjectsOfTypeAll<DamageFloater>().Count(f => f.gameObject.scene.name != null));
    }
}

/*
 * Runs one play session on the card grid. It wires the card factory, the card store and the move
 * helper, then turns taps on cells into fights, loot pickups and hero moves, counts turns, refills
 * the grid and ends the game when the hero dies. After a valid tap, CardMove animates the cells
 * and calls OnCellMoved. That starts a coroutine that waits, fills the registered and empty cells
 * and checks for death. Move.Moving and m_coroutine gate new taps and the finish check while this
 * chain runs, and StageProps' level event swaps the backgrounds and resets the factory.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void StageLevelChangedDelegete(int level);
public delegate void StageTurnChangedDelegate(int turn);
public delegate void StageScoreChangedDelegate(int score);
public delegate void StageGoldChangedDelegate(int gold);

public class Stage : MonoBehaviour {

    private ScorePanel m_scorePanel;
    private PlayPanel m_playPanel;
    private SkillPanel m_skillPanel;
    private MainDialog m_mainDialog;
    private SelectMode m_selectMode;
    private CardHero m_hero;
    /// <summary>
    /// Set from the start to the end of CoroutineAfterMove; while it is set, taps are refused and
    /// AddTurn skips its finish check.
    /// </summary>
    private bool m_coroutine;

    public StageProps Props { get; private set; }
    public StageCards Cards { get; private set; }
    public CardMove Move { get; private set; }
    /// <summary>
    /// Looked up from the stage table on every access, so it follows a level change at once.
    /// </summary>
    public DataStage Data { get { return GVar.Data.Stages.Get(Level); } }
    public DamageFloaterPool DamageFloaterPool { get; private set; }
    public int Level { get { return Props.Level; } }
    public int Turn { get { return Props.Turn; } }
    public int StageTurn { get { return Props.StageTurn; } }
    public SystemMessage SystemMessage { get; private set; }
    public ImageMessage ImageMessage { get; private set; }

    /// <summary>
    /// Delay before the refill in CoroutineAfterMove; HeroCellMoveDuration is the duration given to
    /// every card move built here.
    /// </summary>
    public float NewCellShowSec = 0.1f;
    public float HeroCellMoveDuration = 0.1f;

    private void Awake()
    {
        Props = new StageProps();
        Cards = null;
        Move = null;
        DamageFloaterPool = FindObjectOfType<DamageFloaterPool>();
        SystemMessage = UIUtil.FindDialog<SystemMessage>();
        ImageMessage = UIUtil.FindDialog<ImageMessage>();

        m_scorePanel = FindObjectOfType<ScorePanel>();
        m_playPanel = FindObjectOfType<PlayPanel>();
        m_skillPanel = FindObjectOfType<SkillPanel>();
        m_mainDialog = UIUtil.FindDialog<MainDialog>();
        m_selectMode = FindObjectOfType<SelectMode>();
        m_hero = null;
        m_coroutine = false;
    }

    private void Start()
    {
        CellCount count = GVar.Game.GetGameCellSize();

        // Layout is computed before the factory receives the panel.
        m_playPanel.Calculate();

        CardFactoryInitParam initParam = new CardFactoryInitParam
        {
            stage = this,
            playPanel = m_playPanel,
            count = count,
            onClicked = OnCellClicked
        };
        CardFactory factory = new CardFactory(initParam);
        Cards = new StageCards(this, factory, count);
        Move = new CardMove(this);

        // Restart builds the first board, so Cards and Move must exist first.
        Restart();
    }

    public void Restart()
    {
        // Stop drops every handler before Start sets level 1, turn 1, score 0, gold 0 and stage
        // turn 0; without it, each Restart would subscribe OnLevelChanged once more.
        Props.Stop();
        Props.Start();
        Props.OnLevelChanged += OnLevelChanged;

        m_scorePanel.Initialize(Props);

        // Old cards are destroyed before Start builds a new board, and m_hero is read again
        // because the old hero is gone.
        Cards.RemoveCards();
        Cards.Start();
        m_hero = Cards.Hero;
        m_skillPanel.SetHero(m_hero);
        m_coroutine = false;

        GVar.Game.Bonus = new RewardedVideoBonus();

        // Called directly because SetLevel(1) in Start fires nothing: the handlers were cleared,
        // and on a replay the level may already be 1.
        OnLevelChanged(Props.Level);
    }

    private void OnLevelChanged(int level)
    {
        m_scorePanel.ChangeBackground(Data.TopSprite);
        m_playPanel.ChangeBackground(Data.MainSprite);
        Cards.ResetFactory();
    }

    private void OnCellClicked(ICard target)
    {
        // Refuses taps while cells move, the hero animates or the refill coroutine runs.
        if(Move.Moving || m_hero.View.IsPlayAnimation() || m_coroutine)
        {
            GVar.Sound.PlayMiss();
            return;
        }

        // A card whose Block is above zero can never be tapped.
        if(!m_hero.IsAlive() || 0 < (int)target.Block)
        {
            GVar.Sound.PlayMiss();
            return;
        }

        // A Normal card starts a contact; a result of None, such as for a card that can't be
        // attacked, is a miss and costs no turn.
        if (target.State == eCardState.Normal)
        {
            SkillResult result = OnNormalContact(m_hero, target);
            if(result.type == eSkillContinue.None)
            {
                GVar.Sound.PlayMiss();
                return;
            }

            OnPostNormalContact(result);
        }
        else if (target.State == eCardState.Loot)
        {
            // A loot card that is not next to the hero is refused like a far Normal card.
            if(!OnLootContact(target))
            {
                GVar.Sound.PlayMiss();
                return;
            }
        }

        GVar.GS.UnlockAchievement(eAchievementType.FirstMove);
        // A refused tap has returned above; any other tap reaches this line and counts as a turn.
        AddTurn();
    }

    /// <summary>
    /// Each turn adds 1 to Turn and StageTurn and adds the level's score; also called when an
    /// inventory item is used. While a move or the refill is pending, the refill ends the game.
    /// </summary>
    public void AddTurn()
    {
        Props.AddTurn(1);
        Props.AddStageTurn(1);
        Props.AddScore(Data.score);

        if(IsFinished() && !Move.Moving && !m_coroutine)
        {
            ProcessFinish();
        }
    }

    private SkillResult OnNormalContact(ICard attacker, ICard target)
    {
        if (!attacker.IsAttackable(target))
        {
            return SkillResult.None;
        }

        // Both results default to Stop, so a side that never acts keeps Stop.
        SkillResult attackerResult = SkillResult.Stop;
        SkillResult targetResult = SkillResult.Stop;

        // The side with the higher Priority acts first. E.g. attacker 1 and target 2: the target
        // acts, then the attacker acts only if that returned Continue, gets None if it returned
        // None, and otherwise keeps Stop. With equal or higher attacker priority, the attacker
        // acts first and the target answers only on Continue.
        if (attacker.CurrentSkill.Priority < target.CurrentSkill.Priority)
        {
            targetResult = target.UseSkill(attacker);
            if(targetResult.type == eSkillContinue.Continue)
            {
                attackerResult = attacker.UseSkill(target);
            }
            else if(targetResult.type == eSkillContinue.None)
            {
                attackerResult = SkillResult.None;
            }
        }
        else
        {
            attackerResult = attacker.UseSkill(target);
            if(attackerResult.type == eSkillContinue.Continue)
            {
                targetResult = target.UseSkill(attacker);
            }
        }

        attacker.NotifyDataChange();

        // With no targets and no move, the tapped card is added, so it is refreshed below and
        // checked for death in OnPostNormalContact.
        if (attackerResult.targets.Count <= 0 && target != null && !attackerResult.HasMove())
        {
            attackerResult.targets.Add(target);
        }

        foreach (ICard card in attackerResult.targets)
        {
            card.NotifyDataChange();
        }

        m_selectMode.Reset();

        return attackerResult;
    }

    private void OnPostNormalContact(SkillResult attackerResult)
    {
        bool looted = false;
        // Each dead target becomes loot; a destroyed one is collected at once, which only succeeds
        // when it is next to the hero.
        foreach (ICard target in attackerResult.targets)
        {
            if (!target.IsAlive())
            {
                target.ChangeState(eCardState.Loot);
                if(target.IsDestroyed())
                {
                    looted |= OnLootContact(target);
                }
            }
        }

        // The collection's move and refill stand in for the ones below.
        if (looted)
        {
            return;
        }

        if (attackerResult.HasMove())
        {
            // The move is cut short before the first blocking card. The cards between the hero and
            // that cell are passed to Zip with the opposite direction.
            CellIndex realMoveIndex = ClampIndex(m_hero.Index, attackerResult.index);
            CellIndex heroOffset = realMoveIndex - m_hero.Index;
            CellIndex unitDir = heroOffset.UnitDirection();
            List<CardMoveInfo> moveInfos = new List<CardMoveInfo>();

            CardMoveInfo heroMove = Move.CreateCardMove(m_hero, heroOffset, HeroCellMoveDuration);
            moveInfos.Add(heroMove);

            ICard[] targets = Cards.GetCards(m_hero.Index + unitDir, realMoveIndex, unitDir);
            CardMoveInfo[] zipInfos = Move.Zip(targets, unitDir.Invert(), HeroCellMoveDuration);
            moveInfos.AddRange(zipInfos);

            Move.MoveCells(moveInfos.ToArray(), OnCellMoved);
        }
        else
        {
            // With no move, the flow goes straight to the refill.
            OnCellMoved();
        }
    }

    /// <summary>
    /// Only a card one step from the hero can be collected; returns false for anything further.
    /// </summary>
    private bool OnLootContact(ICard target)
    {
        CellIndex heroOffset = target.Index - m_hero.Index;
        if (!heroOffset.IsUnit())
        {
            return false;
        }

        // OnLoot runs while the card is still on the grid; RemoveCard then frees the cell before
        // the moves start.
        target.OnLoot();

        List<CardMoveInfo> moveInfos = new List<CardMoveInfo>();

        CardMoveInfo heroMove = Move.CreateCardMove(m_hero, heroOffset, HeroCellMoveDuration);
        moveInfos.Add(heroMove);

        CardMoveInfo[] otherMoves = GetOtherMovesFromLoot(m_hero.Index, heroOffset);
        moveInfos.AddRange(otherMoves);

        Cards.RemoveCard(target);
        Move.MoveCells(moveInfos.ToArray(), OnCellMoved);
        return true;
    }

    private CardMoveInfo[] GetOtherMovesFromLoot(CellIndex heroFrom, CellIndex heroMoveOffset)
    {
        // Picks which line of cards follows the hero. Normally it is the line behind it, but when
        // the hero steps off an edge it was on, the line comes from the side given by a
        // quarter-turn of dir.
        CellIndex dir = heroMoveOffset.UnitDirection();
        int edgeFlagFrom = GetEdgeFlag(heroFrom);
        int edgeFlagTo = GetEdgeFlag(heroFrom + heroMoveOffset);
        CardMoveInfo[] others = null;
        bool moved = false;

        if (edgeFlagFrom != EdgeFlag.None)
        {
            bool edgeFlagFromUp = EdgeFlag.HasUp(edgeFlagFrom);
            bool edgeFlagFromDown = EdgeFlag.HasDown(edgeFlagFrom);
            bool edgeFlagFromLeft = EdgeFlag.HasLeft(edgeFlagFrom);
            bool edgeFlagFromRight = EdgeFlag.HasRight(edgeFlagFrom);

            bool dirUp = 0 < dir.row;
            bool dirDown = 0 < (-dir.row);
            bool dirLeft = 0 < (-dir.col);
            bool dirRight = 0 < dir.col;

            bool isClockWise = (edgeFlagFromUp && dirLeft) || (edgeFlagFromLeft && dirDown) || (edgeFlagFromDown && dirRight) || (edgeFlagFromRight && dirUp);
            // True when the hero leaves an edge. E.g. (0,0) carries Down|Left; moving right to
            // (0,1) keeps only Down, so this is true. Down with a rightward dir makes isClockWise
            // true, which selects dir.GetCCW90().
            bool isFlagChanged = (edgeFlagFrom & edgeFlagTo) != edgeFlagFrom;
            if(isFlagChanged)
            {
                CellIndex computeDir = isClockWise ? dir.GetCCW90() : dir.GetCW90();
                others = GetOthersFromHero(computeDir);
                moved = true;
            }
        }

        if(!moved)
        {
            // Default case: the cards behind m_hero.Index, opposite dir, are taken out to the
            // grid's largest dimension and clamped at the first block, then zipped along dir.
            CellIndex from = m_hero.Index - dir;
            CellIndex to = m_hero.Index + dir.Invert() * Cards.Count.MaxAbsElement;
            to = ClampIndex(from, to);
            ICard[] targets = Cards.GetCards(from, to, dir.Invert());
            others = Move.Zip(targets, dir, HeroCellMoveDuration);
        }

        return others;
    }

    private CardMoveInfo[] GetOthersFromHero(CellIndex dir)
    {
        CellIndex heroTarget = m_hero.Index + dir;
        ICard card = Cards.GetCard(heroTarget);
        // A blocking neighbour on that side means no other card moves.
        if (0 < (int)card.Block)
        {
            return new CardMoveInfo[0];
        }

        CellIndex to = heroTarget + dir * Cards.Count.MaxAbsElement;
        to = ClampIndex(heroTarget, to);
        ICard[] targets = Cards.GetCards(heroTarget, to, dir);
        CardMoveInfo[] others = Move.Zip(targets, dir.Invert(), HeroCellMoveDuration);
        return others;
    }

    /// <summary>
    /// Row 0 is Down and the last row is Up; column 0 is Left and the last column is Right. A
    /// corner cell carries two flags.
    /// </summary>
    private int GetEdgeFlag(CellIndex index)
    {
        int flag = EdgeFlag.None;

        if (index.row == 0)
        {
            flag |= EdgeFlag.Down;
        }

        if (index.row == Cards.MaxIndex.row)
        {
            flag |= EdgeFlag.Up;
        }

        if (index.col == 0)
        {
            flag |= EdgeFlag.Left;
        }

        if (index.col == Cards.MaxIndex.col)
        {
            flag |= EdgeFlag.Right;
        }

        return flag;
    }

    /// <summary>
    /// Walks cell by cell from `from`, itself included, toward `to` along the row or column. At the
    /// first card with Block above zero, `to` is pulled back to the cell before it; e.g. from row 1
    /// to row 4 with a block at row 3 gives row 2. Cells off the grid hold no card, so they never
    /// stop the walk.
    /// </summary>
    private CellIndex ClampIndex(CellIndex from, CellIndex to)
    {
        CellIndex diff = to - from;
        CellIndex unitDir = diff.UnitDirection();

        if (unitDir.row != 0)
        {
            int current = from.row;
            for (; ; )
            {
                CellIndex testIndex = new CellIndex(current, from.col);
                ICard card = Cards.GetCard(testIndex);
                if (card != null && 0 < (int)card.Block)
                {
                    to.row = current - unitDir.row;
                    break;
                }

                if (current == to.row)
                {
                    break;
                }

                current += unitDir.row;
            }
        }

        if (unitDir.col != 0)
        {
            int current = from.col;
            for (; ; )
            {
                CellIndex testIndex = new CellIndex(from.row, current);
                ICard card = Cards.GetCard(testIndex);
                if (card != null && 0 < (int)card.Block)
                {
                    to.col = current - unitDir.col;
                    break;
                }

                if (current == to.col)
                {
                    break;
                }

                current += unitDir.col;
            }
        }

        return to;
    }

    private void OnCellMoved()
    {
        StartCoroutine(CoroutineAfterMove());
    }

    private IEnumerator CoroutineAfterMove()
    {
        m_coroutine = true;

        yield return new WaitForSeconds(NewCellShowSec);

        // Registered cells are rebuilt before CreateEmptyCards, so they get their set data rather
        // than a factory pick; hidden new cards are then shown and scaled.
        Cards.ReplaceRegisteredCards();
        Cards.CreateEmptyCards();
        Cards.ForEach((card) =>
        {
            if(!card.View.IsVisible())
            {
                card.View.SetVisible(true);
                card.View.StartScale();
            }
        });

        // This death check covers turns where AddTurn skipped its own check because a move or this
        // coroutine was pending.
        if(IsFinished())
        {
            ProcessFinish();
        }

        m_coroutine = false;
    }

    /// <summary>
    /// The game ends only when the hero is no longer alive.
    /// </summary>
    public bool IsFinished()
    {
        return !m_hero.IsAlive();
    }

    private void ProcessFinish()
    {
        StartCoroutine(CoroutineFinish());
    }

    private IEnumerator CoroutineFinish()
    {
        // Waits for the hero's animation to end before the death sound and the freeze.
        yield return new WaitWhile(() =>
        {
            return m_hero.View.IsPlayAnimation();
        });

        GVar.Sound.PlayDead();

        // Every card is disabled and paused and the skill panel is turned off before the retry
        // dialog opens.
        Cards.ForEach((card) =>
        {
            card.View.SetEnable(false);
            card.View.PauseAnimation();
        });

        m_skillPanel.Enable(false);

        GVar.GS.ReportAll(Props);

        m_mainDialog.SetRetry(this);
        m_mainDialog.Show();
    }
}

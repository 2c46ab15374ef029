/// <summary>
/// Holds one session's level, turn, score, gold and stage turn, and raises an event when the level,
/// turn, score or gold changes. The Add methods go through the matching Set methods, which store
/// the value and notify only when it differs. StageTurn has no event. To reset, callers run Stop
/// and then Start: Stop clears every handler, and Start sets level 1, turn 1, score 0, gold 0 and
/// stage turn 0.
/// </summary>
public class StageProps
{
    public int Level { get; private set; }
    public int Turn { get; private set; }
    public int Score { get; private set; }
    public int Gold { get; private set; }
    public int StageTurn { get; private set; }

    public StageProps()
    {
        // -1 marks values not yet started, so Start's first Set calls always see a different value
        // and store it.
        Level = -1;
        Turn = -1;
        Score = -1;
        Gold = -1;
        StageTurn = -1;
    }

    public StageLevelChangedDelegete OnLevelChanged { get; set; }
    public StageTurnChangedDelegate OnTurnChanged { get; set; }
    public StageScoreChangedDelegate OnScoreChanged { get; set; }
    public StageGoldChangedDelegate OnGoldChanged { get; set; }

    public void Start()
    {
        SetLevel(1);
        SetTurn(1);
        SetScore(0);
        SetGold(0);
        SetStageTurn(0);
    }

    public void Stop()
    {
        OnLevelChanged = null;
        OnTurnChanged = null;
        OnScoreChanged = null;
        OnGoldChanged = null;
    }

    public void AddLevel(int amount)
    {
        SetLevel(Level + amount);
    }

    public void SetLevel(int level)
    {
        // Setting the same value returns early, so handlers see only real changes.
        if (Level == level)
        {
            return;
        }
        Level = level;
        if (OnLevelChanged != null)
        {
            OnLevelChanged(level);
        }
    }

    public void AddTurn(int amount)
    {
        SetTurn(Turn + amount);
    }

    public void SetTurn(int turn)
    {
        if (Turn == turn)
        {
            return;
        }
        Turn = turn;
        if (OnTurnChanged != null)
        {
            OnTurnChanged(turn);
        }
    }

    public void AddStageTurn(int amount)
    {
        SetStageTurn(StageTurn + amount);
    }

    public void SetStageTurn(int turn)
    {
        // Stores without an equality check or event.
        StageTurn = turn;
    }

    public void AddScore(int amount)
    {
        SetScore(Score + amount);
    }

    public void SetScore(int score)
    {
        if (Score == score)
        {
            return;
        }
        Score = score;
        if (OnScoreChanged != null)
        {
            OnScoreChanged(score);
        }
    }

    public void AddGold(int amount)
    {
        SetGold(Gold + amount);
    }

    public bool SubGold(int amount)
    {
        // Gold changes only when it covers the amount. E.g. with Gold 30, SubGold(50) returns
        // false and leaves 30, while SubGold(30) leaves 0 and returns true.
        if(amount <= Gold)
        {
            SetGold(Gold - amount);
            return true;
        }
        return false;
    }

    public void SetGold(int gold)
    {
        if (Gold == gold)
        {
            return;
        }
        Gold = gold;
        if (OnGoldChanged != null)
        {
            OnGoldChanged(gold);
        }
    }
}

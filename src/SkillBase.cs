/*
 * Base for card skills, plus the init parameters and the result a skill returns. Init ties a skill
 * to its caster and to the stage's turn-change event. Attack checks reach and cooldown, runs the
 * subclass OnAttack, and restarts the cooldown unless the result is None. Each turn change counts
 * the cooldown down and notifies listeners, and OnDestroy leaves the event.
 */
using UnityEngine;
using System.Collections.Generic;

public struct SkillInitParam
{
    public int index;
    public DataSkill data;
    public ICard caster;

    /// <summary>
    /// Data and caster start null, so IsValid fails until both are filled in.
    /// </summary>
    public SkillInitParam(int index)
    {
        this.index = index;
        this.data = null;
        this.caster = null;
    }

    public bool IsValid()
    {
        return (0 <= index) && (null != data) && (null != caster) && (null != caster.GameObject);
    }
}

/// <summary>
/// Outcome of a skill: its continue type, an optional destination cell for the caster, and the
/// cards hit or spawned.
/// </summary>
public struct SkillResult
{
    public eSkillContinue type;
    public CellIndex index;
    public List<ICard> targets;
    public List<ICard> spawned;

    public SkillResult(eSkillContinue type)
    {
        this.type = type;
        // HasMove is true only once a skill sets index.
        this.index = CellIndex.invalid;
        this.targets = new List<ICard>();
        this.spawned = new List<ICard>();
    }

    public bool HasMove()
    {
        return this.index != CellIndex.invalid;
    }

    #region Static
    /// <summary>
    /// Each access builds a new result with its own lists, so one caller's additions never show up
    /// in another's.
    /// </summary>
    public static SkillResult None { get { return new SkillResult(eSkillContinue.None); } }
    public static SkillResult Stop { get { return new SkillResult(eSkillContinue.Stop); } }
    public static SkillResult Continue { get { return new SkillResult(eSkillContinue.Continue); } }
    #endregion
}

abstract class SkillBase : MonoBehaviour, ISkill
{
    protected ICard m_caster;
    protected int m_remainTurn; //남은 0인 경우 스킬을 사용할 수 있다
    protected int m_coolTurn; //쿨타임 턴 정보는 갱신하지 않음
    /// <summary>
    /// Multicast: AddListener appends to it, and it fires both after an attack and on every turn
    /// change.
    /// </summary>
    SkillCoolChangedDelegate m_onCoolChanged;


    #region Skill/Init
    public abstract eSkillType Type { get; }

    public Stage Stage { get; protected set; }
    public int Index { get; protected set; }
    public DataSkill Data { get; protected set; }
    #endregion

    #region Skill/Run
    abstract protected SkillResult OnAttack(ICard target);

    /// <summary>
    /// Ordering follows the eSkillType enum value.
    /// </summary>
    public int Priority { get { return (int)Type; } }

    public int RemainCool { get { return m_remainTurn; } }

    public int MaxCool { get { return m_coolTurn; } }

    public virtual bool SelfSkill
    {
        get { return false; }
    }

    public bool Init(SkillInitParam param)
    {
        this.Stage = param.caster.Stage;
        // Joined here and left again in OnDestroy.
        this.Stage.Props.OnTurnChanged += OnTurnChanged;

        this.m_caster = param.caster;
        // Zero remaining turns makes the skill usable right away.
        this.m_remainTurn = 0;
        this.m_coolTurn = param.data.cool_turn;

        this.Index = param.index;
        this.Data = param.data;
        return true;
    }

    /// <summary>
    /// Leaves the turn changes it joined in Init, so a destroyed card's skill is not called again.
    /// </summary>
    private void OnDestroy()
    {
        if (null != this.Stage)
        {
            this.Stage.Props.OnTurnChanged -= OnTurnChanged;
        }
    }

    public virtual bool IsUsable()
    {
        return m_remainTurn <= 0;
    }

    /// <summary>
    /// The target must be unblocked, in state Normal, and exactly one unit step away from the caster.
    /// </summary>
    public virtual bool IsAttackable(ICard target)
    {
        if (!IsUsable())
        {
            return false;
        }

        // Any positive Block value rules the target out.
        if (0 < (int)target.Block)
        {
            return false;
        }

        if (eCardState.Normal != target.State)
        {
            return false;
        }

        var distance = target.Index - m_caster.Index;
        if (!distance.IsUnit())
        {
            return false;
        }
        return true;
    }

    public SkillResult Attack(ICard target)
    {
        if (!IsAttackable(target))
        {
            return SkillResult.None;
        }

        var result = OnAttack(target);
        // A None result means nothing happened, so the cooldown is not touched.
        if (eSkillContinue.None != result.type)
        {
            // Example: cool_turn 2 sets 3; three turn changes count it down to 0 and the skill is
            // usable again.
            this.m_remainTurn = m_coolTurn + 1; //턴 증가에 대해 갱신 된다
            if (null != m_onCoolChanged)
            {
                m_onCoolChanged(this);
            }
        }
        return result;
    }

    protected void OnTurnChanged(int turn)
    {
        // The count stops at 0, so extra turn changes never push it negative.
        if (0 < m_remainTurn)
        {
            m_remainTurn--;
        }

        // Listeners hear every turn change, even when the count was already 0.
        if (null != m_onCoolChanged)
        {
            m_onCoolChanged(this);
        }
    }

    public void AddListener(SkillCoolChangedDelegate onCoolChanged)
    {
        m_onCoolChanged += onCoolChanged;
    }

    protected static void PlayAttackAnimation(ICard caster, CellIndex targetIndex)
    {
        var attackDir = targetIndex - caster.Index;
        string animationName = string.Empty;
        // Directions are checked up, down, right, left; the first match names the animation, and
        // no match plays nothing.
        if (attackDir.HasUp())
        {
            animationName = "AttackUp";
        }
        else if (attackDir.HasDown())
        {
            animationName = "AttackDown";
        }
        else if (attackDir.HasRight())
        {
            animationName = "AttackRight";
        }
        else if (attackDir.HasLeft())
        {
            animationName = "AttackLeft";
        }

        if (0 < animationName.Length)
        {
            caster.View.PlayAnimation(animationName, true);
        }
    }

    protected static void PlayDamagedAnimation(ICard card)
    {
        card.View.PlayAnimation("Damaged", true);
    }
    #endregion
}

/*
 * Shared base for cards on the stage, holding the grid index, state, six stats, equipment, buffs,
 * skills and a view, and setting the default rules for being alive, lootable or destroyed. Awake
 * builds all of this and subscribes to the stage's turn-changed event, which OnDestroy removes
 * again. On each turn change every buff is ticked and the expired ones are dropped. State changes
 * and explicit NotifyDataChange calls reach the handlers added with AddListener. Subclasses supply
 * Data through SetData and can override the view, loot, skill and stat hooks.
 */
using UnityEngine ;

using System.Collections.Generic ;

public abstract class CardBase : MonoBehaviour, ICard
{
	public abstract void SetData( DataCard data ) ;

    public Stage        Stage { get ; private set ; }
    public GameObject   GameObject { get { return gameObject ; } }
    public Vector3      Position { get { return gameObject.transform.position ; } }
    public eCardType      Type { get ; protected set ; }

    public CellIndex  Index { get ; protected set ; }
    public int          Row { get { return Index.row ; } }
    public int          Col { get { return Index.col ; } }
    
    public eCardState             State { get ; protected set ; }
    public virtual CardStat       HP { get ; protected set ; }
    public virtual CardStat       Damage { get ; protected set ; }
    public virtual CardStat       Armor { get ; protected set ; }
    public virtual CardStat       Block { get ; protected set ; }
    public virtual CardStat       Score { get ; protected set ; }
    public virtual CardStat       Gold { get ; protected set ; }

    public DataCard     Data { get ; protected set ; }
    public ICardView        View { get ; protected set ; }
    public virtual IInventory Inventory { get { return null ; } }
    public ISkill[]         Skills { get ; protected set ; }
    public ISkill           CurrentSkill { get ; protected set ; }
    
    protected StageTurnChangedDelegate  m_onTurnChanged ;

    protected Dictionary<eEquipType, IEquip>     m_equips ;
    protected Dictionary<eBuffType, IBuff>       m_buffs ;

    private CardDataChangedDelegate    m_onDataChanged ;

    protected virtual void Awake()
    {
        // The stage is looked up in the scene, so a Stage must exist before any card wakes, or the
        // Props access below throws.
        Stage = Stage.FindObjectOfType<Stage>() ;

        Type         = eCardType.None ;
        Index        = CellIndex.zero ;
        State        = eCardState.Normal ;

        HP           = new CardStat() ;
        Damage       = new CardStat() ;
        Armor        = new CardStat() ;
        Block        = new CardStat() ;
        Score        = new CardStat() ;
        Gold         = new CardStat() ;
        
        Data         = null ;
        View         = CreateView() ;
        Skills       = new ISkill[0] ;
        CurrentSkill = null ;

        m_onTurnChanged = new StageTurnChangedDelegate( OnTurnChanged ) ;
        Stage.Props.OnTurnChanged += m_onTurnChanged ;

        m_equips     = new Dictionary<eEquipType, IEquip>() ;
        m_buffs      = new Dictionary<eBuffType, IBuff>() ;

        m_onDataChanged = null ;
    }

    void OnDestroy()
    {
        // A new delegate built from the same instance method compares equal to the one added in
        // Awake, so this removes that subscription.
        Stage.Props.OnTurnChanged -= new StageTurnChangedDelegate( OnTurnChanged ) ;
    }    

    protected virtual ICardView CreateView()
    {
        return gameObject.AddComponent<CardView>() ;
    }

    public virtual void SetIndex( CellIndex index )
    {
        Index = index ;
    }
    
    public virtual void NotifyDataChange()
    {
        if( m_onDataChanged != null ) m_onDataChanged.Invoke( this ) ;
    }

    public void AddListener( CardDataChangedDelegate onDataChanged )
    {
        m_onDataChanged += onDataChanged ;
    }

    public virtual void ChangeState( eCardState state )
    {
        State = state ;
        switch( state )
        {
            // GiveScore runs before the resets because Reset clears the options, and possibly the
            // base, that make up the score it reads.
            case eCardState.Loot : 
            {
                GiveScore() ;
                HP.Reset() ;
                Damage.Reset() ;
                Armor.Reset() ;
                Gold.Reset() ;
                Block.Reset() ;
                Score.Reset() ;
                View.PauseAnimation() ;
                DecideLoot() ;
            } break ;
        }
        // Listeners are notified on every state change, not only on Loot.
        NotifyDataChange() ;
    }
    
    public virtual bool IsAlive()
    {
        // HP converts implicitly to its total value, so a card in Normal state whose HP total is
        // zero or below is not alive.
        return ( State == eCardState.Normal ) && ( 0 < HP ) ;
    }

    public virtual bool IsLootable()
    {
        return ( State == eCardState.Loot ) ;
    }
    
    public virtual bool IsDestroyed()
    {
        return ( State == eCardState.Destroy ) ;
    }

    public bool IsNeighbor( ICard card )
    {
        if( card == null )
        {
            return false ;
        }

        return ( this.Index - card.Index ).IsUnit() ;
    }

    public bool IsAttackable( ICard target )
    {
        return CurrentSkill.IsAttackable( target ) ;
    }
    
    public virtual void GiveScore()
    {
        // Score converts to its total, and only a positive total is passed to the stage.
        if( 0 < Score )
        {
            Stage.Props.AddScore( Score ) ;
        }
    }

    public virtual void DecideLoot()
    {}

    public virtual void OnLoot()
    {}

    public virtual bool Give( IConsume consume )
    {
        return false ;
    }
    
    public virtual void Attach( IEquip equip )
    {
        IEquip prev = null ;
        // A new equip of an occupied type is handed the previous one through Append before it
        // replaces it in the slot, and Detach removes the whole slot entry.
        if( m_equips.TryGetValue( equip.Type, out prev ) )
        {
            equip.Append( prev ) ;
        }
        m_equips[equip.Type] = equip ;
    }

    public virtual void Detach( eEquipType type )
    {
        m_equips.Remove( type ) ;
    }

    public virtual IEquip GetEquip( eEquipType type )
    {
        IEquip ret = null ;
        m_equips.TryGetValue( type, out ret ) ;
        return ret ;
    }
    
    public virtual void InitSkills()
    {
        // Data must be set before this runs, because Awake leaves it null. Each slot gets a skill
        // from SkillFactory, or a SkillNone component when the data entry or the factory result is
        // null, so no slot stays null. The first slot becomes the current skill.
        Skills = new ISkill[Data.Skills.Count] ;
        
        for( int i = 0 ; i < Data.Skills.Count ; ++i )
        {
            DataSkill dataSkill = Data.Skills[i] ;
            if( dataSkill != null )
            {
                SkillInitParam param = new SkillInitParam( i ) ;
                param.caster = this ;
                param.data   = dataSkill ;

                Skills[i] = SkillFactory.Create( param ) ;
            }

            //
            // if error happen, add skillNone
            //

            if( Skills[i] == null )
            {
                Skills[i] = gameObject.AddComponent<SkillNone>() ;
            }
        }

        CurrentSkill = Skills[0] ;
    }

    public virtual void SetSkill( int index )
    {
        // index is not range-checked and must be a valid position in Skills.
        CurrentSkill = Skills[index] ;
    }

    public virtual SkillResult UseSkill( ICard target )
    {
        return CurrentSkill.Attack( target ) ;
    }
    
    public bool HasBuff( eBuffType type )
    {        
        return m_buffs.ContainsKey( type ) ;
    }
    
    public void AddBuff( IBuff buff )
    {
        // There is one buff per type, so adding a second buff of the same type replaces the first.
        m_buffs[buff.Type] = buff ;
    }

    public void RemoveBuff( IBuff buff )
    {
        m_buffs.Remove( buff.Type ) ;
    }

    public void RemoveBuff( eBuffType type )
    {
        m_buffs.Remove( type ) ;
    }

    public void ClearBuff()
    {
        m_buffs.Clear() ;
    }

    public IBuff GetBuff( eBuffType type )
    {
        IBuff ret = null ;
        m_buffs.TryGetValue( type, out ret ) ;
        return ret ;
    }

    public virtual void OnTurnChanged( int turn )
    {
        // Expired buffs are collected first and removed after the loop, because removing from the
        // dictionary while enumerating its values would throw.
        List<IBuff> expired = new List<IBuff>() ;

        foreach( IBuff buff in m_buffs.Values )
        {
            buff.OnTurnChanged() ;

            if( buff.IsExpired() )
            {
                expired.Add( buff ) ;
            }
        }

        foreach( IBuff buff in expired )
        {
            RemoveBuff( buff ) ;
        }
    }
}

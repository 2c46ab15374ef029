/*
 * Models a card stat as a clamped base value plus a list of positive option values stacked on top,
 * combined into Total. Fill pours an amount into the base first and then into the options in
 * order. Remove drains the options from the last one backwards, drops any that reach zero, and
 * touches the base only when the stat is not set to keep it. Reset clears the options and, under
 * the same keep rule, the base. The stat converts implicitly to int through its total.
 */
using UnityEngine ;

using System ;
using System.Collections.Generic ;
using System.Linq ;

public class CardStat
{
    private ClampedInt          m_base ;
    private List<ClampedInt>    m_options ;
    
    private bool              m_keepBase ;

    /// <summary>
    /// The parameterless form starts at zero with keepBase set, while the int and ClampedInt forms
    /// default to not keeping the base.
    /// </summary>
    public CardStat() : this( ClampedInt.CreateZero(), true ) {} 
    public CardStat( int baseStat, bool keepBase = false ) : this( new ClampedInt( baseStat ), keepBase ) {}
    public CardStat( ClampedInt baseStat, bool keepBase = false )
    {
        m_base = baseStat ;
        m_options  = new List<ClampedInt>() ;

        m_keepBase = keepBase ;
    }
    
    public CardStat( CardStat other )
    {
        m_base = other.m_base.Clone() ;
        m_options  = new List<ClampedInt>() ;

        foreach( ClampedInt clamped in other.m_options )
        {
            m_options.Add( clamped.Clone() ) ;
        }

        m_keepBase = other.m_keepBase ;
    }

    public ClampedInt Base   { get { return GetBase() ; } }
    public ClampedInt Option { get { return GetOption() ; } }
    public ClampedInt Total  { get { return GetTotal() ; } }
    
    //
    // methods
    //

    public CardStat Clone()
    {
        return new CardStat( this ) ;
    }

    public ClampedInt GetBase()
    {
        return new ClampedInt( m_base ) ;
    }

    public ClampedInt GetOption()
    {
        int  value = m_options.Sum( x => x.value ) ;
        // With no options, the sum and max are 0, and DefaultIfEmpty makes the min 0 instead of
        // throwing on an empty sequence.
        int  min   = m_options.Select( x => x.min ).DefaultIfEmpty(0).Min() ;
        int  max   = m_options.Sum( x => x.max ) ;

        return new ClampedInt( value, min, max ) ;
    }

    public ClampedInt GetTotal()
    {
        ClampedInt option = GetOption() ;

        int value = m_base.value + option.value ;
        // Value and max add up while min is the lower of the two: a base of 5 out of 10 plus
        // options of 3 with max 3 gives 8 out of 13.
        int min   = Mathf.Min( m_base.min, option.min ) ;
        int max   = m_base.max + option.max ;

        return new ClampedInt( value, min, max ) ;
    }

    public void SetBase( int value )
    {
        m_base = new ClampedInt( value ) ;
    }

    public void SetBase( ClampedInt baseValue )
    {
        m_base = baseValue ;
    }

    public void AddBase( int add )
    {
        // Raising the max keeps the fill ratio and rounds up. For example, 5 of 10 plus 4 gives
        // ratio 0.5, max 14 and value ceil(7) = 7. A max of zero or less gives ratio 0 and so
        // value 0.
        float ratio = ( 0 < m_base.max ) ? (float)m_base.value / (float)m_base.max : 0.0f ;

        int min   = m_base.min ;
        int max   = m_base.max + add ;
        int value = Mathf.CeilToInt( max * ratio ) ;
        m_base = new ClampedInt( value, min, max ) ;
    }

    public void AddOption( int add )
    {
        // Non-positive amounts are ignored, so an added option always starts with a positive
        // value.
        if( 0 < add )
        {
            AddOption( new ClampedInt( add ) ) ;
        }
    }

    public void AddOption( ClampedInt add )
    {
        if( 0 < add.value )
        {
            m_options.Add( add ) ;
        }
    }
    
    public void RemoveOptions()
    {
        m_options.Clear() ;
    }

    public bool HasOption()
    {
        return ( 0 < m_options.Count ) ;
    }

    public int Fill( int value )
    {
        // Each target takes at most its headroom, which is max minus value. A base of 7 of 10
        // given Fill(5) takes 3 and passes 2 on to the options. The return is the amount placed,
        // so it is less than requested when nothing has room.
        int remainValue = value ;

        Fill( m_base, ref remainValue ) ;

        foreach( ClampedInt option in m_options )
        {
            Fill( option, ref remainValue ) ;

            if( remainValue <= 0 )
            {
                break ;
            }
        }

        return value - remainValue ;
    }

    private void Fill( ClampedInt target, ref int value )
    {        
        if( value <= 0 )
        {
            return ;
        }

        int add = Mathf.Min( target.max - target.value, value ) ;
        target.Add( add ) ;
        value = value - add ;
    }

    public int Remove( int value )
    {
        int remainValue = value ;

        // The loop walks backwards so RemoveAt does not shift the entries still to visit.
        for( int i = m_options.Count - 1 ; 0 <= i ; --i )
        {
            ClampedInt option = m_options[i] ;
            Remove( option, ref remainValue ) ;

            if( option.value <= 0 )
            {
                m_options.RemoveAt( i ) ;
            }

            if( remainValue <= 0 )
            {
                break ;
            }
        }

        // A kept base absorbs nothing, so the return can be less than requested once the options
        // are empty.
        if( m_keepBase == false )
        {
            Remove( m_base, ref remainValue ) ;
        }

        return value - remainValue ;
    }

    private void Remove( ClampedInt target, ref int value )
    {
        int sub = Mathf.Min( target.value, value ) ;
        target.Remove( sub ) ;
        value = value - sub ;
    }

    public bool IsMax()
    {
        return m_base.IsMax() && m_options.All( x => x.IsMax() ) ;
    }

    public void Reset( bool force = false )
    {
        m_options.Clear() ;

        if( force || ( m_keepBase == false ) )
        {
            m_base.Reset0N( 0 ) ;
        }
    }

    //
    // operator
    //

    public static implicit operator int( CardStat v )
    {
        return (int)v.GetTotal() ;
    }
}

/*
 * Displays one CardStat on a card as a number, optionally with a separate maximum, and hides the
 * display while the stat's total value is not positive. SetStat swaps the stat and redraws at
 * once. Refresh redraws and starts the optional Scaler only when the total value has changed or
 * when forced. FlipVertical turns the display's RectTransform layout upside down within its parent
 * and leaves every x value as it is.
 */
using UnityEngine ;
using UnityEngine.UI ;

public class CardProperty : IPropertyView
{
    private GameObject m_object ;
    private Text       m_current ;
    private Text       m_max ;

    private CardStat   m_stat ;
    private Scaler     m_scaler ;
    private int        m_prevValue ;

    public CardProperty( GameObject parent, string name, CardStat stat, bool showMax = false )
    {
        m_object  = GameObjectUtil.FindObjectInChildren( parent, name ) ;

        // With showMax the object needs Current and Max text children. Otherwise it needs a single
        // Text child, and m_max stays null so SetText skips it.
        if( showMax )
        {
            m_current = GameObjectUtil.FindComponentInChildren<Text>( m_object, "Current" ) ;
            m_max     = GameObjectUtil.FindComponentInChildren<Text>( m_object, "Max" ) ;
        }
        else
        {
            m_current = GameObjectUtil.FindComponentInChildren<Text>( m_object, "Text" ) ;
        }

        m_scaler = m_object ? m_object.GetComponent<Scaler>() : null ;

        SetStat( stat ) ;
    }

    public void SetStat( CardStat stat )
    {
        m_stat      = stat ;
        // Resetting the previous value here keeps the next plain Refresh from pulsing just because
        // the stat object was replaced.
        m_prevValue = (int)stat.Total ;

        SetText() ;
    }

    public void Show( bool on )
    {
        if( m_object == null )
        {
            return ;
        }

        UIUtil.SetVisible( m_object, on ) ;
    }

    public void Refresh( bool force = false )
    {
        int value = GetCurrent() ;
        if( force || m_prevValue != value )
        {
            SetText() ;
            Scale() ;
            m_prevValue = value ;
        }
    }

    private void SetText()
    {
        if( m_object == null )
        {
            return ;
        }

        int value = GetCurrent() ;
        int max   = GetMax() ;

        bool visible = 0 < value ;
        UIUtil.SetVisible( m_object, visible ) ;

        if( visible )
        {
            m_current.text = value.ToString() ;
            if( m_max != null )
            {
                m_max.text = max.ToString() ;
            }
        }
    }

    private void Scale()
    {
        if( m_scaler == null )
        {
            return ;
        }

        m_scaler.StartUpdate() ;
    }

    private int GetCurrent()
    {
        return m_stat.Total.value ;
    }

    private int GetMax()
    {
        return m_stat.Total.max;
    }

    /// <summary>
    /// anchor, pivot의 Y, offsetMin, offsetMax를 바꿔준다
    /// </summary>
    public void FlipVertical()
    {
        RectTransform transform = m_object.transform as RectTransform ;

        Vector2 anchoredPosition = FlipPosY( transform.anchoredPosition ) ;

        Vector2 anchorMin = FlipRatioY( transform.anchorMin ) ;
        Vector2 anchorMax = FlipRatioY( transform.anchorMax ) ;
        Vector2 pivot     = FlipRatioY( transform.pivot ) ;

        Vector2 offsetMin = FlipPosY( transform.offsetMin ) ;
        Vector2 offsetMax = FlipPosY( transform.offsetMax ) ;

        // Negating the offsets also swaps which one is the lower edge, so their y values are
        // exchanged: offsetMin.y 10 and offsetMax.y 30 become -10 and -30, then -30 and -10.
        SwapY( ref offsetMin, ref offsetMax ) ;

        transform.pivot  = pivot ;
        
        transform.anchorMin = anchorMin ;
        transform.anchorMax = anchorMax ;
        
        transform.anchoredPosition = anchoredPosition ;

        // Offsets are assigned after the pivot and anchors are flipped, so the final edges are
        // placed by the flipped offsets relative to the flipped anchors.
        transform.offsetMin = offsetMin ;
        transform.offsetMax = offsetMax ;
    }
    
    private void SwapY( ref Vector2 lhs, ref Vector2 rhs )
    {
        float temp = lhs.y ;
        lhs.y = rhs.y ;
        rhs.y = temp ;
    }
    
    private Vector2 FlipPosY( Vector2 pos )
    {
        return new Vector2( pos.x, -pos.y ) ;
    }
    
    private Vector2 FlipRatioY( Vector2 pos )
    {
        float newX = pos.x ;
        // 0 and 1 swap; 0.5 stays 0.5.
        float newY = 1 - pos.y ;
        return new Vector2( newX, newY ) ;
    }
}    

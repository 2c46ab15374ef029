/*
 * Shows one card's buff of a single type as a number badge, where the number is the buff's
 * remaining duration and is read back from the card on every call. The constructor finds the badge
 * object and its Text child, then draws once. Refresh redraws and starts the optional Scaler pulse
 * only when the count differs from the last drawn one, or when forced.
 */
using UnityEngine ;
using UnityEngine.UI ;

public class BuffProperty : IPropertyView
{
    private GameObject m_object ;
    private Text       m_text ;

    ICard   m_card ;
    eBuffType m_type ;

    private Scaler     m_scaler ;
    private int        m_prevCount ;

    public BuffProperty( GameObject parent, string name, ICard card, eBuffType type )
    {
        m_object  = GameObjectUtil.FindObjectInChildren( parent, name ) ;
        m_text    = GameObjectUtil.FindComponentInChildren<Text>( m_object, "Text" ) ;

        m_card = card ;
        m_type = type ;

        m_scaler = m_object ? m_object.GetComponent<Scaler>() : null ;

        // Seeding the previous count here means a plain Refresh does nothing until the buff's
        // duration changes after construction.
        m_prevCount = GetCount() ;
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
        int count = GetCount() ;
        if( force || m_prevCount != count )
        {
            SetText() ;
            Scale() ;
            m_prevCount = count ;
        }
    }

    private void SetText()
    {
        if( m_object == null )
        {
            return ;
        }

        int count = GetCount() ;
        // A count of zero, including the case where the card has no buff of this type, hides the
        // badge instead of showing 0.
        bool visible = 0 < count ;
        UIUtil.SetVisible( m_object, visible ) ;

        if( visible )
        {
            m_text.text = string.Format( "{0}", count ) ;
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

    private int GetCount()
    {
        IBuff buff = m_card.GetBuff( m_type ) ;
        if( buff == null )
        {
            return 0 ;
        }
        return buff.RemainDuration ;        
    }
}

/*
 * Shows a short on-screen message that stays fully visible for ShowSec seconds, fades out over
 * FadeOutSec seconds, and then hides and disables itself.
 */
using UnityEngine ;
using UnityEngine.UI ;

public class SystemMessage : MonoBehaviour
{
    private Image m_background ;
    private Text  m_text ;

    private float m_backgroundAlpha ;
    private float m_textAlpha ;

    private float m_remainSec ;

    public float ShowSec    = 1.5f ;
    public float FadeOutSec = 0.3f ;
    
    void Awake()
    {
        m_background = GetComponent<Image>() ;
        m_text       = GetComponentInChildren<Text>() ;

        // The designed alphas are captured once, so fading scales them down instead of forcing
        // full opacity.
        m_backgroundAlpha = m_background.color.a ;
        m_textAlpha       = m_text.color.a ;

        m_remainSec = 0.0f ;
    }

    public void Show( string text )
    {
        UIUtil.SetVisible( this, true ) ;
        enabled = true ;

        m_text.text = text ;

        // A new Show restarts the full timer, even partway through a fade.
        m_remainSec = ShowSec + FadeOutSec ;
    }
    
    public void Hide()
    {
        UIUtil.SetVisible( this, false ) ;
        enabled = false ;
    }

    void FixedUpdate()
    {
        if( m_remainSec <= 0.0f )
        {
            Hide() ;
            return ;
        }

        float alpha = 1.0f ;

        m_remainSec -= Time.fixedDeltaTime ;
        if( m_remainSec < FadeOutSec )
        {
            // In the last FadeOutSec seconds the fade is linear. With 0.3 s of fade and 0.15 s
            // left, alpha is 0.5.
            alpha = m_remainSec / FadeOutSec ;
        }
            
        Color color = m_background.color ;
        color.a = m_backgroundAlpha * alpha ;
        m_background.color = color ;

        color = m_text.color ;
        color.a = m_textAlpha * alpha ;
        m_text.color = color ;
    }
}

/*
 * Plays named Animation clips on a UI card and keeps the card's anchored position consistent
 * around them. Trigger records the position the card had when the clip started. While the clip
 * plays, LateUpdate can offset each frame by that position so the motion is relative to the card's
 * spot. Once playback stops, the card snaps back to the recorded position one time.
 */
using UnityEngine ;

public class CardAnim : MonoBehaviour
{
    RectTransform m_transform ;
    Animation     m_animation ;
    
    private Vector2     m_startPosition ;
    private bool        m_relativePosition ;
    private string      m_current ;
    
	void Awake()
	{
        m_transform = transform as RectTransform ;
        m_animation = GetComponent<Animation>() ;

        m_startPosition    = Vector2.zero ;
        m_relativePosition = true ;

        m_current = string.Empty ;
    }

    void LateUpdate()
    {
        if( IsPlaying() )
        {
            if( m_relativePosition )
            {
                // LateUpdate runs after the animation has applied this frame's values, so the
                // start position is added as an offset on top of them.
                m_transform.anchoredPosition = m_transform.anchoredPosition + m_startPosition ;
            }
        }
        else
        {
            // m_current is non-empty only after a successful Trigger, so the snap-back happens
            // once per played clip.
            if( 0 < m_current.Length )
            {
                m_transform.anchoredPosition = m_startPosition ;
                m_current = string.Empty ;
            }
        }
    }
    
    public void SetStartPosition( Vector2 position )
    {
        m_startPosition = position ;
    }

    public void Trigger( string name, bool relativePosition )
    {
        m_animation.clip = m_animation.GetClip( name ) ;
        // State is recorded only when Play reports success, so a failed trigger keeps the previous
        // start position.
        if( m_animation.Play() )
        {
            m_startPosition    = m_transform.anchoredPosition ;
            m_relativePosition = relativePosition ;
            m_current = name ;
        }
    }

    public bool IsPlaying()
    {
        return m_animation.isPlaying ;
    }
}

/*
 * Shows a skill's icon and tooltip text, and hides itself when its close button or its touch area
 * is clicked. Child lookups are lazy, so SetData works even if called before Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;

class SkillTooltip : MonoBehaviour
{
    Image m_image;
    Text m_text;
    Button m_close;
    Button m_touch;

    public SkillTooltip()
    {
        
    }

    void Awake()
    {
        EnsureInit();
    }

    /// <summary>
    /// Each field is looked up only while it is null, so the repeat calls from Awake and SetData
    /// attach each click listener just once.
    /// </summary>
    void EnsureInit()
    {
        if (m_image == null)
        {
            m_image = GameObjectUtil.FindComponentInChildren<Image>(this, "Icon");
        }

        if (m_text == null)
        {
            m_text = GameObjectUtil.FindComponentInChildren<Text>(this, "Text");
        }

        if ( m_close == null )
        {
            m_close = GameObjectUtil.FindComponentInChildren<Button>(this, "Close");
            m_close.onClick.AddListener(OnCloseClick);
        }

        if (m_touch == null)
        {
            m_touch = GameObjectUtil.FindComponentInChildren<Button>(this, "Touch");
            m_touch.onClick.AddListener(OnCloseClick);
        }

    }

    /// <summary>
    /// The data must not be null, and its Tooltip must be set.
    /// </summary>
    public void SetData( DataSkill data )
    {
        EnsureInit();

        m_image.sprite = data.SpriteNormal;
        m_text.text = data.Tooltip.text;
    }

    /// <summary>
    /// Shared by both buttons: plays a click sound, then asks UIUtil to hide this tooltip.
    /// </summary>
    void OnCloseClick()
    {
        GVar.Sound.PlayClick(false);
        UIUtil.SetVisible(this, false);
    }
}

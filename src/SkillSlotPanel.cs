/*
 * Displays one skill button: its sprite, its enabled state and a "charge/max" cooldown text.
 * SetSkill binds the skill, subscribes to its cooldown changes and draws it. Each change then
 * refreshes the enabled state and text, and pulses the text when the charge reaches 0 or full.
 * m_prevCharge holds the last drawn charge so the pulse fires only on a change.
 */
using UnityEngine;
using UnityEngine.UI;

internal class SkillSlotPanel : MonoBehaviour
{
    private ISkill m_skill;

    private Image m_image;

    private Text m_text;

    private Scaler m_textScaler;

    private int m_prevCharge;

    public Button Button { get; private set; }

    // ------------------------------------------------------
    // # Life Cycle #
    // ------------------------------------------------------
    private void Awake()
    {
        Button = GetComponent<Button>();
        m_image = GetComponent<Image>();
        m_text = GameObjectUtil.FindComponentInChildren<Text>(this, "Text");
        // The Scaler is looked up under the text's own object.
        m_textScaler = GameObjectUtil.FindComponentInChildren<Scaler>(m_text, "Text");
        m_prevCharge = 0;
    }

    public void SetSkill(ISkill skill)
    {
        m_skill = skill;
        if (IsValid())
        {
            // Only valid skills get a listener, so a None-type skill is drawn once and never
            // updated.
            m_skill.AddListener(OnCoolChanged);
            // Seeding the previous charge means the first Refresh sees no change, so binding does
            // not pulse. For example, MaxCool 3 and RemainCool 3 give 0 both times.
            m_prevCharge = m_skill.MaxCool - m_skill.RemainCool;
        }

        InitSprite();
        Refresh();
    }

    private void InitSprite()
    {
        // A slot with no skill shows the empty sprite.
        m_image.sprite = m_skill != null ? m_skill.Data.SpriteNormal : TextureUtil.emptySprite;
    }

    bool IsValid()
    {
        return m_skill != null && m_skill.Type != eSkillType.None;
    }

    bool IsUsable()
    {
        return IsValid() && m_skill.IsUsable();
    }

    private void Refresh()
    {
        RefreshEnable();
        RefreshText();
    }

    private void RefreshEnable()
    {
        bool on = IsUsable();
        UIUtil.SetEnable(this, on);
    }

    private void RefreshText()
    {
        // Skills with no cooldown (MaxCool 0) show empty text.
        if (IsValid() && 0 < m_skill.MaxCool)
        {
            // charge is the recharge progress. MaxCool 3 with RemainCool 1 shows "2/3" at half alpha,
            // and pulses only on reaching 0 or full.
            int charge = m_skill.MaxCool - m_skill.RemainCool;
            bool changed = charge != m_prevCharge;
            bool zero = charge == 0;
            bool full = charge == m_skill.MaxCool;

            m_prevCharge = charge;
            // Only the alpha changes: fully opaque when fully charged, half otherwise.
            m_text.color = full ? GetColor(1f) : GetColor(0.5f);
            m_text.text = $"{charge}/{m_skill.MaxCool}";

            if (changed)
            {
                if (zero || full)
                {
                    m_textScaler.StartUpdate();
                }
            }
        }
        else
        {
            m_text.text = string.Empty;
        }
    }

    private Color GetColor(float a)
    {
        // Starts from the text's current color, so its RGB is kept.
        Color color = m_text.color;
        color.a = a;
        return color;
    }

    private void OnCoolChanged(ISkill skill)
    {
        // The argument is not used; both refreshes read the bound m_skill.
        RefreshEnable();
        RefreshText();
    }
}

/*
 * On Awake, caches its own RectTransform and the ScorePanel, PlayPanel and SkillPanel components
 * found under the children of those names.
 */
using UnityEngine;

public class Frame : MonoBehaviour
{
    private RectTransform m_transform;
    private ScorePanel m_scorePanel;
    private PlayPanel m_playPanel;
    private SkillPanel m_skillPanel;

    private void Awake()
    {
        m_transform = transform as RectTransform;
        m_scorePanel = GameObjectUtil.FindComponentInChildren<ScorePanel>(this, "ScorePanel");
        m_playPanel = GameObjectUtil.FindComponentInChildren<PlayPanel>(this, "PlayPanel");
        m_skillPanel = GameObjectUtil.FindComponentInChildren<SkillPanel>(this, "SkillPanel");
    }
}

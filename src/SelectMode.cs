/*
 * Tracks whether the player is picking a skill target. Entering skill mode disables every stage
 * card the skill cannot hit, and Reset re-enables all cards and calls SetSkill(0) on each.
 */
using UnityEngine;

public class SelectMode : MonoBehaviour
{
    private Stage m_stage;


    public eSelectMode Mode { get; private set; }


    void Awake()
    {
        // Found once in Awake; both mode switches read its card list.
        m_stage = GameObject.FindObjectOfType<Stage>();

        Mode = eSelectMode.Normal;
    }

    public bool IsNormalMode()
    {
        return Mode == eSelectMode.Normal;
    }

    public bool IsSkillSelectMode()
    {
        return Mode == eSelectMode.Skill;
    }

    public void SetSkillSelectMode(ISkill skill)
    {
        // An unusable skill leaves the mode and the card states unchanged.
        if (!skill.IsUsable())
        {
            return;
        }

        Mode = eSelectMode.Skill;
        m_stage.Cards.ForEach((card) =>
        {
            var attackable = skill.IsAttackable(card);
            UIUtil.SetEnable(card.GameObject, attackable);
        });
    }

    public void Reset()
    {
        if (Mode == eSelectMode.Normal)
        {
            return;
        }

        ResetSkillSelectMode();
    }

    void ResetSkillSelectMode()
    {
        Mode = eSelectMode.Normal;
        m_stage.Cards.ForEach((card) =>
        {
            UIUtil.SetEnable(card.GameObject, true);

            card.SetSkill(0);
        });
    }
}

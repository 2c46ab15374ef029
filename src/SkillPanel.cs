/*
 * Runs the controlled hero's skill buttons. InitSkills collects the children named Skill1, Skill2
 * and so on, wires each button's pointer down and up by reflection to OnPointerNDown and
 * OnPointerNUp, and gives slot i hero skill i+1. A short press uses the skill: a self skill at
 * once, any other by entering select mode with the other slots disabled. Holding for 0.5 seconds
 * opens the tooltip instead. m_downIndex and m_downPoint track the current press across the
 * pointer handlers and FixedUpdate.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal class SkillPanel : MonoBehaviour
{
    private SelectMode m_selectMode;

    private CardHero m_hero;

    private List<SkillSlotPanel> m_skillSlots;

    private SkillTooltip m_skillTooltip;

    /// <summary>
    /// Slot index of the button being held, or -1 when no press is in progress.
    /// </summary>
    private int m_downIndex;

    /// <summary>
    /// Real time when the press began, or -1 when none.
    /// </summary>
    private float m_downPoint;

    // 생성자
    public SkillPanel() : base()
    {
    }

    // 초기화
    private void Awake()
    {
        m_selectMode = FindObjectOfType<SelectMode>();

        m_skillSlots = new List<SkillSlotPanel>();

        m_skillTooltip = UIUtil.FindDialog<SkillTooltip>();
        UIUtil.SetVisible(m_skillTooltip, false);

        m_downIndex = -1;
        m_downPoint = -1f;
    }

    // 활성화 / 비활성화 설정
    public void Enable(bool on)
    {
        foreach (var slot in m_skillSlots)
        {
            UIUtil.SetEnable(slot, on);
        }
    }

    // 조작할 캐릭터 설정
    public void SetHero(CardHero hero)
    {
        m_hero = hero;

        // Must run before any pointer events, since both the slots and m_hero are set here.
        InitSkills();
    }

    // 스킬 표시 초기화
    private void InitSkills()
    {
        m_skillSlots.Clear();

        // No upper bound: the loop stops at the first missing SkillN child, so slot names must run
        // without gaps.
        for (int i = 0; ; ++i)
        {
            string objName = $"Skill{i + 1}";
            var slot = GameObjectUtil.FindComponentInChildren<SkillSlotPanel>(this, objName);
            if (slot == null)
            {
                break;
            }

            string onDown = $"OnPointer{i + 1}Down";
            string onUp = $"OnPointer{i + 1}Up";

            var type = this.GetType();
            // GetMethod finds public methods by name, so each slot N needs public OnPointerNDown
            // and OnPointerNUp methods in this class.
            MethodInfo downFunc = type.GetMethod(onDown);
            MethodInfo upFunc = type.GetMethod(onUp);

            Button btn = slot.Button;

            // 등록 : 이미 등록된 이벤트들은 모두 제거 후 다시 등록
            UIUtil.SetEnable(slot, false);

            EventTrigger trigger = btn.gameObject.GetComponent<EventTrigger>();
            if (trigger == null)
            {
                trigger = btn.gameObject.AddComponent<EventTrigger>();
            }

            // Clearing first keeps repeated SetHero calls from stacking extra down and up entries.
            trigger.triggers.Clear();

            var downEntry = new EventTrigger.Entry();
            downEntry.eventID = EventTriggerType.PointerDown;
            // downFunc and upFunc are declared inside the loop, so each lambda calls its own
            // slot's method.
            downEntry.callback.AddListener((eventData) => { downFunc.Invoke(this, null); });
            trigger.triggers.Add(downEntry);

            var upEntry = new EventTrigger.Entry();
            upEntry.eventID = EventTriggerType.PointerUp;
            upEntry.callback.AddListener((eventData) => { upFunc.Invoke(this, null); });
            trigger.triggers.Add(upEntry);

            m_skillSlots.Add(slot);
        }

        for (int i = 0; i < m_skillSlots.Count; ++i)
        {
            // Slot i shows skill i+1, so the hero needs at least one more skill than there are
            // slots; index 0 is what SetSkill(0) selects when clearing.
            ISkill skill = m_hero.Skills[i + 1];
            m_skillSlots[i].SetSkill(skill);
        }

        m_downIndex = -1;
        m_downPoint = -1f;
    }

    public void OnPointer1Down()
    {
        DownStart(0);
    }

    public void OnPointer1Up()
    {
        DownEnd(0);
    }

    public void OnPointer2Down()
    {
        DownStart(1);
    }

    public void OnPointer2Up()
    {
        DownEnd(1);
    }

    private void DownStart(int index)
    {
        // A press on a disabled slot does not start the hold timer.
        if (!m_skillSlots[index].Button.interactable)
        {
            return;
        }

        m_downIndex = index;
        m_downPoint = Time.realtimeSinceStartup;
    }

    private void DownEnd(int index)
    {
        // The press is cleared before the early returns, so the hold timer stops in every case.
        m_downIndex = -1;
        m_downPoint = -1f;

        // When a long press has opened the tooltip, this release does not also use the skill.
        if (UIUtil.IsVisible(m_skillTooltip))
        {
            return;
        }

        if (!m_skillSlots[index].Button.interactable)
        {
            return;
        }

        GVar.Sound.PlayClick();

        // 선택 모드에 돌입하면 버튼을 누른 버튼을 제외한 스킬 버튼을 비활성화 한다
        if (m_selectMode.IsNormalMode())
        {
            // 스킬을 사용한다
            var skill = m_hero.Skills[index + 1];

            if (skill.SelfSkill)
            {
                // Selects the skill, applies it to the hero, selects index 0 again, refreshes and
                // ends the turn.
                m_hero.SetSkill(index + 1);
                m_hero.UseSkill(m_hero);
                m_hero.SetSkill(0);
                m_hero.NotifyDataChange();

                m_hero.Stage.AddTurn();
            }
            else
            {
                SetSkill(index + 1);
                // Only the pressed slot stays enabled, so pressing it again is the way to cancel.
                DisableSkillSlotsExcept(index);
            }
        }
        else
        {
            // 선택 모드이면 스킬 선택 직전 모드로 돌린다
            ResetSkillSelectMode();
        }
    }

    private void SetSkill(int index)
    {
        m_hero.SetSkill(index);
        m_selectMode.SetSkillSelectMode(m_hero.Skills[index]);
    }

    private void EnableSkillSlots()
    {
        for (int i = 0; i < m_skillSlots.Count; ++i)
        {
            int skillIdx = i + 1;

            // Slots come back enabled only for skills that report themselves usable.
            bool on = m_hero.Skills[skillIdx].IsUsable();
            UIUtil.SetEnable(m_skillSlots[i], on);
        }
    }

    private void DisableSkillSlotsExcept(int index)
    {
        for (int i = 0; i < m_skillSlots.Count; ++i)
        {
            if (i != index)
            {
                UIUtil.SetEnable(m_skillSlots[i], false);
            }
        }
    }

    public void ResetSkillSelectMode()
    {
        // Selects skill 0, re-enables the slots, then leaves select mode.
        SetSkill(0);
        EnableSkillSlots();
        m_selectMode.Reset();
    }

    private void FixedUpdate()
    {
        UpdateDown();
    }

    private void UpdateDown()
    {
        // 스킬이 다운 되어있지 않다면 무시한다
        if (m_downIndex < 0)
        {
            return;
        }

        // Uses real time, so the hold threshold does not depend on Time.timeScale.
        float diff = Time.realtimeSinceStartup - m_downPoint;

        // 0.5초간 스킬이 다운 상태이면 툴팁창을 연다
        if (diff < 0.5f)
        {
            return;
        }

        GVar.Sound.PlayClick();

        ISkill skill = m_hero.Skills[m_downIndex + 1];
        m_skillTooltip.SetData(skill.Data);
        UIUtil.SetVisible(m_skillTooltip, true);

        // Clears the press so the tooltip opens once per hold; DownEnd then returns at its tooltip
        // check.
        DownEnd(m_downIndex);
    }
}

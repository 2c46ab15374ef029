/*
 * Base view for a board card. Initialize binds it to a card, subscribes to the card's changes and
 * builds one property display per ePropType slot. It then places, sizes and paints the card.
 * Update animates moves between cells and turns a held press into the info dialog. Plain clicks go
 * to click listeners, and completed moves are reported to move listeners. Subclasses override
 * Initialize and OnDataChanged, calling the base first and then adjusting properties and sprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CardView : MonoBehaviour, ICardView
{
    protected RectTransform m_transform;
    protected GameObject m_background;
    protected GameObject m_hp;
    protected GameObject m_hpMax;
    protected Button m_button;
    protected Scaler m_buttonScaler;
    /// <summary>
    /// Indexed by casting ePropType to int. Slots are pre-filled with NullPropertyView so Refresh
    /// and Show on an unbound type do nothing.
    /// </summary>
    protected List<IPropertyView> m_props;

    protected CardViewCreationParam m_param;
    protected ICard m_cell;
    /// <summary>
    /// Move endpoints in cell coordinates. They are equal when the view is at rest.
    /// </summary>
    protected CellIndex m_moveFrom;
    protected CellIndex m_moveTo;
    /// <summary>
    /// Length of the current move and time spent so far. The move runs while elapsed is below
    /// length.
    /// </summary>
    protected float m_moveSec;
    protected float m_elapsedMoveSec;
    protected CardAnim m_animator;
    protected SpriteAnim m_spriteAnim;
    protected CardClickedDelegate m_onCellClicked;
    protected CardMovedDelegate m_onCellMoved;
    protected CardInfoDialog m_infoDialog;
    /// <summary>
    /// Real time of the current press, or -1 when no press is being tracked.
    /// </summary>
    protected float m_downPoint;


    public int Width { get; private set; }
    public int Height { get; private set; }
    public Sprite Sprite { get; private set; }

    protected virtual void Awake()
    {
        Width = 0;
        Height = 0;
        Sprite = null;
        m_transform = transform as RectTransform;
        m_background = GameObjectUtil.FindObjectInChildren(this, "Background");
        m_hp = GameObjectUtil.FindObjectInChildren(this, "HP");
        m_hpMax = GameObjectUtil.FindObjectInChildren(this, "HPMax");
        m_button = gameObject.GetComponentInChildren<Button>();
        m_buttonScaler = m_button.GetComponent<Scaler>();
        {
            // Seven slots cover every index cast from ePropType that Initialize assigns.
            const int CAPACITY = 7;
            m_props = new List<IPropertyView>(CAPACITY);
            for (int i = 0; i < CAPACITY; i++)
            {
                m_props.Add(new NullPropertyView());
            }
        }

        m_param = new CardViewCreationParam();
        m_cell = null;
        m_moveFrom = CellIndex.zero;
        m_moveTo = CellIndex.zero;
        m_moveSec = 0.0f;
        m_elapsedMoveSec = 0.0f;
        m_animator = GetComponent<CardAnim>();
        m_spriteAnim = GetComponent<SpriteAnim>();
        m_onCellClicked = null;
        m_onCellMoved = null;
        m_infoDialog = UIUtil.FindDialog<CardInfoDialog>();
        // The dialog is found and initialised once here and re-initialised before each display.
        m_infoDialog.Init();
        m_downPoint = -1.0f;
    }

    public virtual void Initialize(CardViewCreationParam param)
    {
        // Size is rounded up, so 99.2 by 140.0 gives Width 100 and Height 140.
        Width = Mathf.CeilToInt(param.size.x);
        Height = Mathf.CeilToInt(param.size.y);
        m_param = param;
        m_cell = param.card;
        // From here on every card change calls OnDataChanged, which refreshes all properties.
        m_cell.AddListener(OnDataChanged);
        m_spriteAnim.Initialize(param.card.Data.path, SetSprite);
        UIUtil.SetVisible(m_hp, true);
        UIUtil.SetVisible(m_hpMax, false);
        // Properties are bound before the final OnDataChanged so the first refresh fills them.
        // Subclasses overwrite entries after calling this.
        m_props[(int)ePropType.HP] = new CardProperty(gameObject, "HP", param.card.HP);
        m_props[(int)ePropType.Damage] = new CardProperty(gameObject, "Damage", param.card.Damage);
        m_props[(int)ePropType.Armor] = new CardProperty(gameObject, "Armor", param.card.Armor);
        m_props[(int)ePropType.Gold] = new CardProperty(gameObject, "Gold", param.card.Gold);
        // The Turn display is bound to the card's Block stat.
        m_props[(int)ePropType.Turn] = new CardProperty(gameObject, "Turn", param.card.Block);
        m_props[(int)ePropType.Poison] = new BuffProperty(gameObject, "Poison", param.card, eBuffType.Poison);
        InitButton();
        SetPosition(param.card.Index);
        SetSize(param.size);
        SetSprite(param.card.Data.Sprite);
        SetVisible(param.visible);
        OnDataChanged(m_cell);
    }
    void InitButton()
    {
        // Adds one EventTrigger to the button with entries for down, up, click and exit, each
        // routed to the private handlers below.
        var trigger = m_button.gameObject.AddComponent<EventTrigger>();

        #region PointerDown
        var pointerDown = new EventTrigger.Entry();
        pointerDown.eventID = EventTriggerType.PointerDown;
        pointerDown.callback.AddListener((eventData) =>
        {
            OnPointerDown();
        });
        trigger.triggers.Add(pointerDown);
        #endregion

        #region PointerUp
        var PointerUp = new EventTrigger.Entry();
        PointerUp.eventID = EventTriggerType.PointerUp;
        PointerUp.callback.AddListener((eventData) =>
        {
            OnPointerUp();
        });
        trigger.triggers.Add(PointerUp);
        #endregion

        #region PointerClick
        var pointerClick = new EventTrigger.Entry();
        pointerClick.eventID = EventTriggerType.PointerClick;
        pointerClick.callback.AddListener((eventData) =>
        {
            OnPointerClick();
        });
        trigger.triggers.Add(pointerClick);
        #endregion

        #region PointerExit
        var pointerExit = new EventTrigger.Entry();
        pointerExit.eventID = EventTriggerType.PointerExit;
        pointerExit.callback.AddListener((eventData) =>
        {
            OnPointerExit();
        });
        trigger.triggers.Add(pointerExit);
        #endregion
    }

    public void SetPosition(CellIndex index)
    {
        // Position is start plus the cell offset, multiplied per component by interval. If the
        // index converts to (2,1) with start (10,20) and interval (100,150), the result is
        // (210,170).
        Vector2 cellOffset = (Vector2)index * m_param.interval;
        Vector2 pos = m_param.start + cellOffset;
        m_transform.anchoredPosition = pos;
        // Both endpoints are set to the new cell so that any later move starts from here.
        m_moveFrom = index;
        m_moveTo = index;
    }

    public void SetSize(Vector2 size)
    {
        // Scale is the wanted size over the rect's own size. A 200 by 300 rect asked to be 100 by
        // 150 gets scale 0.5 by 0.5.
        float sx = size.x / m_transform.sizeDelta.x;
        float sy = size.y / m_transform.sizeDelta.y;
        m_transform.localScale = new Vector3(sx, sy, 1);
    }

    public void SetSprite(Sprite sprite)
    {
        Sprite = sprite;
        m_button.image.sprite = sprite;
    }

    public void ShowSprite(bool on)
    {
        UIUtil.SetVisible(m_button, on);
    }

    public bool IsVisible()
    {
        return UIUtil.IsVisible(this);
    }

    public void SetVisible(bool on)
    {
        UIUtil.SetVisible(this, on);
    }

    public void SetEnable(bool on)
    {
        UIUtil.SetEnable(this, on);
    }

    public void Move(CellIndex index, float duration)
    {
        // Only records the target; UpdateMove does the motion from m_moveFrom. A duration of zero
        // or less never runs, so the view stays put and no moved callback fires.
        m_moveTo = index;
        m_moveSec = duration;
        m_elapsedMoveSec = 0.0f;
    }

    void Update()
    {
        // Each frame advances any move, checks for a long press and runs the empty scale hook.
        UpdateMove();
        UpdateDown();
        UpdateScale();
    }

    void UpdateMove()
    {
        // Nothing to do when no move is pending or the current one has finished.
        if (m_moveSec <= m_elapsedMoveSec)
        {
            return;
        }
        m_elapsedMoveSec += Time.deltaTime;
        Vector2 from = m_param.start + (Vector2)m_moveFrom * m_param.interval;
        Vector2 to = m_param.start + (Vector2)m_moveTo * m_param.interval;
        // The ratio is clamped to 0..1. With a 0.5 second move, after 0.25 seconds the view sits
        // halfway between the two cells.
        float ratio = Mathf.Clamp01(m_elapsedMoveSec / m_moveSec);
        m_transform.anchoredPosition = Vector2.Lerp(from, to, ratio);
        // Keeps the animator's start point on the moving position so animations play from where
        // the card is.
        m_animator.SetStartPosition(m_transform.anchoredPosition);
        // On arrival the target becomes the new origin, the timers reset and move listeners
        // receive the card.
        if (1 <= ratio)
        {
            m_moveFrom = m_moveTo;
            m_moveSec = 0.0f;
            m_elapsedMoveSec = 0.0f;
            if (m_onCellMoved != null)
            {
                m_onCellMoved(m_cell);
            }
        }
    }
    void UpdateDown()
    {
        // Returns when no press is being tracked.
        if (m_downPoint < 0.0f)
        {
            return;
        }
        float elapsed = Time.realtimeSinceStartup - m_downPoint;
        // A press becomes a long press after 0.5 seconds of real time. Real time is used so time
        // scaling does not change the threshold.
        if (elapsed < 0.5f)
        {
            return;
        }
        GVar.Sound.PlayClick();
        m_infoDialog.Init();
        m_infoDialog.SetCard(m_cell);
        m_infoDialog.Show();
        // Ending the press stops the dialog from being shown again on later frames of the same
        // hold.
        DownEnd();
    }
    void UpdateScale()
    {
    }

    public void AddClickedListener(CardClickedDelegate onClicked)
    {
        m_onCellClicked += onClicked;
    }

    public void RemoveClickedListener(CardClickedDelegate onClicked)
    {
        m_onCellClicked -= onClicked;
    }

    public void AddMovedListener(CardMovedDelegate onMoved)
    {
        m_onCellMoved += onMoved;
    }

    public void RemoveMovedListener(CardMovedDelegate onMoved)
    {
        m_onCellMoved -= onMoved;
    }

    private void OnPointerDown()
    {
        DownStart();
    }

    private void OnPointerClick()
    {
        // Clears the press; if a long press already opened the info dialog, the click is not
        // passed on.
        DownEnd();
        if (m_infoDialog.IsVisible())
        {
            return;
        }
        if (m_onCellClicked != null)
        {
            m_onCellClicked(m_cell);
        }
    }

    private void OnPointerUp()
    {
        // Releasing or leaving the button cancels the long-press timer.
        DownEnd();
    }

    private void OnPointerExit()
    {
        DownEnd();
    }

    private void DownStart()
    {
        m_downPoint = Time.realtimeSinceStartup;
    }

    private void DownEnd()
    {
        m_downPoint = -1.0f;
    }

    protected virtual void OnDataChanged(ICard card)
    {
        foreach (var prop in m_props)
        {
            prop.Refresh();
        }
        // Falls back to the sprite held by the card's view when the button has none.
        if (m_button.image.sprite == null)
        {
            m_button.image.sprite = card.View.Sprite;
        }
    }

    public virtual void PlayAnimation(string name, bool keepPosition)
    {
        m_animator.Trigger(name, keepPosition);
    }

    public void PauseAnimation()
    {
        // Freeze and disable are skipped when the object has no SpriteAnim.
        if (m_spriteAnim != null)
        {
            m_spriteAnim.Freeze();
        }
    }

    public void StopAnimation()
    {
        if (m_spriteAnim != null)
        {
            m_spriteAnim.enabled = false;
        }
    }

    public virtual bool IsPlayAnimation()
    {
        return m_animator.IsPlaying();
    }

    public void ChangeColor(Color color)
    {
        var image = GetComponent<Image>();
        image.color = color;
    }

    public void ShirinkBackground(int size)
    {
        // Insets the background by size on every side; size 4 pulls each edge 4 units inward.
        var rt = m_background.transform as RectTransform;
        rt.offsetMin = new Vector2(size, size);
        rt.offsetMax = new Vector2(-size, -size);
    }

    public void ChangeBackground(Sprite sprite)
    {
        var image = m_background.GetComponent<Image>();
        image.sprite = sprite;
    }

    public void ShowProps(bool on)
    {
        foreach (var prop in m_props)
        {
            prop.Show(on);
        }
    }

    public void RefreshProp(ePropType type, bool force)
    {
        // Refreshes a single property, passing force on to it.
        m_props[(int)type].Refresh(force);
    }

    public void StartScale()
    {
        m_buttonScaler.StartUpdate();
    }
}

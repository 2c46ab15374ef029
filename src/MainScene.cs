/*
 * Sets up the main game scene. Awake initializes singletons, finds and hides the dialogs,
 * registers key-up handlers and chooses how the canvas scales. Start shows the tutorial when the
 * config asks for it. Escape closes the topmost open layer in a fixed order: the skill tooltip,
 * then card info, then skill selection mode. When none of these is open, it toggles the exit-game
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;

// 메인 씬
public class MainScene : MonoBehaviour
{
    private CanvasScaler m_scaler;

    private CardInfoDialog m_infoDialog;

    private MainDialog m_mainDialog;

    private SkillTooltip m_skillTooltip;

    private Tutorial m_tutorial;

    private SelectMode m_selectMode;

    // ------------------------------------------------------
    // # Life Cycle #
    // ------------------------------------------------------
    private void Awake()
    {
        // Runs before any of the GVar calls made by InitKey and Start.
        Singleton.Init();

        m_scaler = FindObjectOfType<CanvasScaler>();

        m_infoDialog = UIUtil.FindDialog<CardInfoDialog>();
        // Each dialog is found once and hidden, so the scene starts with only its main view
        // showing.
        UIUtil.SetVisible(m_infoDialog, false);

        m_mainDialog = UIUtil.FindDialog<MainDialog>();
        UIUtil.SetVisible(m_mainDialog, false);

        m_skillTooltip = UIUtil.FindDialog<SkillTooltip>();
        UIUtil.SetVisible(m_skillTooltip, false);

        m_tutorial = UIUtil.FindDialog<Tutorial>();
        UIUtil.SetVisible(m_tutorial, false);

        m_selectMode = FindObjectOfType<SelectMode>();

        InitKey();
        InitScaler();
    }

    private void Start()
    {
        if (GVar.Config.ShowTutorial)
        {
            m_tutorial.Show();
        }
    }

    // 키 이벤트 초기화
    private void InitKey()
    {
        // Cleared before registering, so handlers from an earlier scene are not kept alongside
        // these.
        GVar.KeyEvent.Clear();

        var onKeyUp = new KeyEventDispatcher.Handler(OnKeyUp);

        GVar.KeyEvent.Register(KeyCode.Escape, KeyEvent.eTypes.KeyUp, onKeyUp);
        GVar.KeyEvent.Register(KeyCode.F1, KeyEvent.eTypes.KeyUp, onKeyUp);
        GVar.KeyEvent.Register(KeyCode.F2, KeyEvent.eTypes.KeyUp, onKeyUp);
        GVar.KeyEvent.Register(KeyCode.F5, KeyEvent.eTypes.KeyUp, onKeyUp);
        GVar.KeyEvent.Register(KeyCode.Equals, KeyEvent.eTypes.KeyUp, onKeyUp);
        GVar.KeyEvent.Register(KeyCode.Plus, KeyEvent.eTypes.KeyUp, onKeyUp);
        GVar.KeyEvent.Register(KeyCode.Minus, KeyEvent.eTypes.KeyUp, onKeyUp);
        GVar.KeyEvent.Register(KeyCode.I, KeyEvent.eTypes.KeyUp, onKeyUp);
    }

    // 스케일러 초기화
    private void InitScaler()
    {
        // Compares aspect ratios. A 720x1280 reference gives 1.78. A 1200x1600 screen gives 1.33,
        // which is smaller, so the canvas matches height (1). A 1080x2340 screen gives 2.17, so it
        // matches width (0). The cast forces float division.
        float xy = m_scaler.referenceResolution.y / m_scaler.referenceResolution.x;
        float hw = (float)Screen.height / Screen.width;
        m_scaler.matchWidthOrHeight = hw < xy ? 1f : 0.0f;
    }

    private void OnKeyUp(KeyEvent key)
    {
        // The stage is looked up on every key press and passed on to the exit dialog.
        Stage stage = FindObjectOfType<Stage>();

        switch (key.Code)
        {
            case KeyCode.Escape:
                // Only one layer closes per press, checked from the skill tooltip down to
                // selection mode.
                if (UIUtil.IsVisible(m_skillTooltip))
                {
                    GVar.Sound.PlayClick();

                    UIUtil.SetVisible(m_skillTooltip, false);
                }
                else if (UIUtil.IsVisible(m_infoDialog))
                {
                    GVar.Sound.PlayClick();

                    UIUtil.SetVisible(m_infoDialog, false);
                }
                else if (!m_selectMode.IsNormalMode())
                {
                    GVar.Sound.PlayClick();

                    // 선택 모드일 때만 사용
                    FindObjectOfType<SkillPanel>().ResetSkillSelectMode();
                }
                else
                {
                    GVar.Sound.PlayClick();

                    // 종료 조건을 만족하면 메인 메뉴 씬 이동
                    m_mainDialog.SetExitGame(stage);
                    // Toggling means a second Escape, with nothing above it open, hides the exit
                    // prompt again.
                    UIUtil.ToggleVisible(m_mainDialog);
                }
                break;
        }
    }
}

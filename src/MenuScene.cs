/*
 * Runs the menu scene. It initializes singletons, routes Escape to the same exit-app prompt as the
 * Exit button, and loads other scenes by name from button handlers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScene : MonoBehaviour
{
    private MainDialog m_mainDialog;

    // ------------------------------------------------------
    // # Life Cycle #
    // ------------------------------------------------------
    // 초기화
    private void Awake()
    {
        Singleton.Init();

        // After clearing, Escape is the only key registered in this scene.
        GVar.KeyEvent.Clear();
        var escape = new KeyEventDispatcher.Handler(OnKeyEsc);
        GVar.KeyEvent.Register(KeyCode.Escape, KeyEvent.eTypes.KeyUp, escape);

        m_mainDialog = UIUtil.FindDialog<MainDialog>();
    }

    // ESC 키 처리
    private void OnKeyEsc(KeyEvent key)
    {
        OnExit();
    }

    public void OnSingle4x4()
    {
        GVar.Sound.PlayClick();

        // The game type is set before the load so the prepare scene can read it.
        GVar.Game.GameType = eGameType.Single4x4;

        SceneManager.LoadScene("PrepareScene");
    }

    public void OnShop()
    {
        GVar.Sound.PlayClick();

        SceneManager.LoadScene("ShopScene");
    }

    public void OnScore()
    {
        GVar.Sound.PlayClick();

        SceneManager.LoadScene("ScoreScene");
    }

    public void OnConfig()
    {
        GVar.Sound.PlayClick();

        SceneManager.LoadScene("ConfigScene");
    }

    public void OnExit()
    {
        GVar.Sound.PlayClick();

        m_mainDialog.SetExitApp();
        // Calls Show rather than toggling, so pressing Escape again keeps the prompt open.
        m_mainDialog.Show();
    }
}

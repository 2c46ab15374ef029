/*
 * Drives the screen between the menu and the game. Awake sets up shared globals and maps the
 * Escape key-up to going back. Start shows the chosen hero in the character panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrepareScene : MonoBehaviour
{
    // ------------------------------------------------------
    // # Life Cycle #
    // ------------------------------------------------------
    // 초기화
    private void Awake()
    {
        Singleton.Init();

        GVar.KeyEvent.Clear();
        var escape = new KeyEventDispatcher.Handler(OnKeyEsc);
        GVar.KeyEvent.Register(KeyCode.Escape, KeyEvent.eTypes.KeyUp, escape);
    }

    private void Start()
    {
        var panel = FindObjectOfType<CharacterInfoPanel>();
        // FindObjectOfType returns null when the scene has no CharacterInfoPanel, and SetData
        // would then throw.
        panel.SetData(GVar.Data.PickHero(GVar.Game.HeroID));
    }

    // ESC 키 처리
    private void OnKeyEsc(KeyEvent key)
    {
        OnBack();
    }

    public void OnStart()
    {
        GVar.Sound.PlayClick();

        // The click sound plays before the scene load starts, so pressing the button always makes
        // a sound.
        SceneManager.LoadScene("MainScene");
    }

    public void OnBack()
    {
        GVar.Sound.PlayClick();

        SceneManager.LoadScene("MenuScene");
    }
}

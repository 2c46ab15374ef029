/*
 * Configures one yes/no dialog for four prompts: quitting the app, leaving a game, retrying a
 * stage and unlocking an inventory slot. Each Set method calls Initialize again to restore the
 * yes/no labels, then sets the subject, the message and both button delegates. The caller shows
 * the dialog afterwards. The retry counter is static, so it keeps counting across dialog instances
 * and scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// 메인 다이얼로그
public class MainDialog : YesNoDialog
{
    // 광고 재생 횟수
    private static int m_adCount = 1;

    private UnityAdManager m_adManager;

    // 생성자
    public MainDialog() : base() { }

    // 초기화
    protected override void Awake()
    {
        base.Awake();

        m_adManager = FindObjectOfType<UnityAdManager>();
    }

    // 초기화
    protected override void Initialize()
    {
        base.Initialize();

        SetYesText(GVar.Data.Texts.Find("yes"));
        SetNoText(GVar.Data.Texts.Find("no"));
    }

    // 앱 종료
    public void SetExitApp()
    {
        Initialize();

        SetSubject(string.Empty);

        // 파일에서 읽어온다
        string msg = GVar.Data.Texts.Find("exit_text");

        SetText(msg);
        SetYesDelegate(() =>
        {
            Application.Quit();
        });
        SetNoDelegate(() =>
        {
            GVar.Sound.PlayClick();
        });
    }

    // 게임 종료
    public void SetExitGame(Stage stage)
    {
        Initialize();

        SetSubject(string.Empty);

        // 파일에서 읽어온다
        string msg = GVar.Data.Texts.Find("back_text");

        SetText(msg);
        SetYesDelegate(() =>
        {
            GVar.Sound.PlayClick();

            // Stats are reported and cards removed while the stage still exists, before MenuScene
            // replaces it.
            GVar.GS.ReportAll(stage.Props);

            // 카드 파괴
            stage.Cards.RemoveCards();

            SceneManager.LoadScene("MenuScene");
        });
        SetNoDelegate(() =>
        {
            GVar.Sound.PlayClick();
        });
    }

    public void SetRetry(Stage stage)
    {
        Initialize();

        // The lambda below captures this local, so later changes to adMax affect only this dialog
        // setup.
        int adMax = GVar.Game.FreeRetryBase;

        SetSubject($"{m_adCount}/{adMax}");

        string msg = GVar.Data.Texts.Find("retry_text");

        SetText(msg);
        SetYesDelegate(() =>
        {
            GVar.Sound.PlayClick();

            int curCount = m_adCount;
            // Advances the cycle. With adMax 3 the count goes 1→2→3→1, and only the wrap from 3 to
            // 1 makes it smaller, so every third retry takes the ad branch. With adMax 1 the
            // result is always 1, so that branch is never taken.
            m_adCount = (m_adCount % adMax) + 1;

            // 광고를 보고 1회 무료 재도전
            if (m_adCount < curCount)
            {
                if (GVar.Ads.IsReady())
                {
                    // 광고 시청
                    m_adCount = 1;
                    // The restart below runs in this same delegate whatever the ad outcome, and
                    // the callback passed here does nothing.
                    m_adManager.ShowRewardedAd(OnRewardedVideoFinished);
                }
                else
                {
                    // 광고 불가
                    m_adCount = 1;
                    // Sets only the captured local. Further Yes clicks on this setup then compute
                    // (1 % 1) + 1 = 1 and never reach the ad branch until SetRetry is called
                    // again.
                    adMax = 1;
                }
            }

            GVar.GS.ReportAll(stage.Props);

            // 재도전
            stage.Restart();
        });
        SetNoDelegate(() =>
        {
            GVar.Sound.PlayClick();
        });
    }

    public void SetUnlockInventory(ICard owner, int index)
    {
        Initialize();

        SetSubject(string.Empty);

        // 파일에서 읽어온다
        string format = GVar.Data.Texts.Find("inventory_unlock_text");
        // The text's {0} placeholder receives the unlock price in gold.
        string msg = string.Format(format, GVar.Game.InventoryUnlockGold);

        SetText(msg);
        SetYesDelegate(() =>
        {
            GVar.Sound.PlayClick();

            // The slot unlocks only when SubGold returns true for the price.
            if (owner.Stage.Props.SubGold(GVar.Game.InventoryUnlockGold))
            {
                owner.Inventory.SetLock(index, false);
            }
        });
        SetNoDelegate(() =>
        {
            GVar.Sound.PlayClick();
        });
    }

    private void OnRewardedVideoFinished() { }
}

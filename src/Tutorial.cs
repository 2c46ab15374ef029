/*
 * Tutorial panel that is shown and hidden on request and stores the player's choice to skip it.
 * Awake gathers child widgets by name and hooks up the close button. Closing hides the panel,
 * writes ShowTutorial from the toggle and saves the config.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Tutorial : MonoBehaviour
{
    private Image m_image;
    private List<Text> m_texts;
    private Button m_touch;
    private Button m_close;
    private Toggle m_doNotShowAgain;


    void Awake()
    {
        m_image = GameObjectUtil.FindComponentInChildren<Image>(this, "Image");

        m_texts = new List<Text>();
        // Looks up Text1 through Text254 and adds each lookup result, found or not, so the list
        // always holds 254 entries.
        for (var i = 1; i < 255; ++i)
        {
            var childName = string.Format("Text{0}", i);
            var text = GameObjectUtil.FindComponentInChildren<Text>(this, childName);
            m_texts.Add(text);
        }

        m_touch = GameObjectUtil.FindComponentInChildren<Button>(this, "Touch");
        m_close = GameObjectUtil.FindComponentInChildren<Button>(this, "Close");
        m_doNotShowAgain = GameObjectUtil.FindComponentInChildren<Toggle>(this, "DoNotShowAgain");

        m_close.onClick.AddListener(OnClose);
    }

    public void OnClose()
    {
        GVar.Sound.PlayClick(false);
        Hide();

        // A ticked "do not show again" toggle stores false, and the config is saved right after.
        GVar.Config.ShowTutorial = !m_doNotShowAgain.isOn;
        GVar.Config.Save();
    }

    public void Show()
    {
        UIUtil.SetVisible(this, true);
    }

    public void Hide()
    {
        UIUtil.SetVisible(this, false);
    }
}

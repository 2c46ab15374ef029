/*
 * Popup that shows a card's sprite, HP, armor, damage and tooltip. Init must run first: it looks
 * up the child widgets by name and binds the touch button to close the popup. SetCard then fills
 * the widgets, and Show and Hide toggle the game object's active flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardInfoDialog : MonoBehaviour
{
    Image m_image;
    VerticalLayoutGroup m_parent;
    Text  m_hp;
    Text  m_armor;
    Text  m_damage;
    Text  m_tooltip;
    Button m_touch;

    public void Init()
    {
        m_image = GameObjectUtil.FindComponentInChildren<Image>(this, "Image");
        m_parent = GameObjectUtil.FindComponentInChildren<VerticalLayoutGroup>(this, "Props");
        m_hp = GameObjectUtil.FindComponentInChildren<Text>(this, "HP");
        m_armor = GameObjectUtil.FindComponentInChildren<Text>(this, "Armor");
        m_damage = GameObjectUtil.FindComponentInChildren<Text>(this, "Damage");
        m_tooltip = GameObjectUtil.FindComponentInChildren<Text>(this, "Tooltip");
        m_touch = GameObjectUtil.FindComponentInChildren<Button>(this, "Touch");

        // Clearing the listeners first keeps repeated Init calls from stacking more than one close
        // handler.
        m_touch.onClick.RemoveAllListeners();
        m_touch.onClick.AddListener(OnCloseClicked);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public bool IsVisible()
    {
        return gameObject.activeSelf;
    }

    public void SetCard(ICard card)
    {
        m_image.sprite = card.View.Sprite;
        SetText(m_hp, "HP", card.HP);
        SetText(m_armor, "Armor", card.Armor);
        SetText(m_damage, "Damage", card.Damage, false);

        m_tooltip.text = card.Data.Tooltip.text;
    }

    /// <summary>
    /// A stat with a max of 0 or less prints "HP : -". Otherwise the text is moved under the Props
    /// layout group and shows value and max, e.g. "HP : 3 / 5", or only the value, e.g. "Damage :
    /// 4", when showMax is false.
    /// </summary>
    void SetText(Text text, string prefix, CardStat stat, bool showMax = true)
    {
        int max = stat.Total.max;
        int value = stat.Total.value;
        if (max <= 0) {
            text.text = string.Format("{0} : -", prefix);
        } else {
            text.transform.SetParent(m_parent.transform);
            if (showMax) {
                text.text = string.Format("{0} : {1} / {2}", prefix, value, max);
            } else {
                text.text = string.Format("{0} : {1}", prefix, value);
            }
        }
    }

    public void OnCloseClicked()
    {
        GVar.Sound.PlayClick();

        Hide();
    }
}

/*
 * Hero card view. It reads its settings from the same object and finds the DamageTinter under the
 * scene's Canvas. It shows the HPMax property in place of HP. On every data change it picks a
 * sprite variant from the equipped weapon and shield and flashes the tinter when HP has dropped.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

class CardHeroView : CardView
{
    private CardHero m_hero;
    private CardHeroSetting m_setting;
    private Tinter m_damageTinter;
    private int m_prevHP;

    protected override void Awake()
    {
        base.Awake();
        var canvas = GameObject.FindObjectOfType<Canvas>();
        m_setting = GetComponent<CardHeroSetting>();
        m_spriteAnim.IntervalMin = m_setting.IdleAnimIntervalMin;
        m_spriteAnim.IntervalMax = m_setting.IdleAnimIntervalMax;

        m_damageTinter = GameObjectUtil.FindComponentInChildren<Tinter>(canvas.gameObject, "DamageTinter");
        m_prevHP = 0;

        ChangeBackground(m_setting.BackgroundImage);
    }

    public override void Initialize(CardViewCreationParam param)
    {
        m_hero = param.card as CardHero;
        // Set before base.Initialize because the base ends by calling OnDataChanged; starting from
        // current HP keeps the first refresh from flashing damage.
        m_prevHP = m_hero.HP;
        base.Initialize(param);
        // Rebinds the HP slot to the HPMax element, replacing the one the base just created.
        m_props[(int)ePropType.HP] = new CardProperty(gameObject, "HPMax", param.card.HP, true);
        UIUtil.SetVisible(m_hp, false);
        UIUtil.SetVisible(m_hpMax, true);
    }

    protected override void OnDataChanged(ICard card)
    {
        // Refreshes with the hero field; the card argument is used only for its data path below.
        base.OnDataChanged(m_hero);
        var weapon = m_cell.GetEquip(eEquipType.Weapon);
        var shield = m_cell.GetEquip(eEquipType.Shield);
        string spritePath = card.Data.path;
        // Suffixes are appended shield first. With both equipped, path P becomes Psw; with only a
        // weapon it becomes Pw.
        if (shield != null)
        {
            spritePath += "s";
        }
        if (weapon != null)
        {
            spritePath += "w";
        }
        var sprite = Resources.Load<Sprite>(spritePath);
        SetSprite(sprite);
        // Restarts the idle sprite animation on the chosen variant so it matches the current
        // equipment.
        m_spriteAnim.Initialize(spritePath, SetSprite);
        // HP is compared as an integer against the value stored at the last refresh. Only a
        // decrease starts the tinter.
        if (m_hero.HP < m_prevHP)
        {
            m_damageTinter.StartCount(1);
        }
        m_prevHP = m_hero.HP;
    }
}

/*
 * Shows one hero's portrait, description text, ad banner and active-skill button, and opens the
 * shared skill tooltip when that button is clicked. Awake caches child components by object name,
 * and Start localizes the ad text, hides the ad parts once "ad_remove_all" is purchased, and wires
 * the click. SetData must run before any click, because ActiveSkill reads Data, which Awake leaves
 * null.
 */
using UnityEngine;
using UnityEngine.UI;

internal class CharacterInfoPanel : MonoBehaviour
{
    private Image m_ad;

    private Text m_adText;

    private Image m_portrait;

    private Text m_characterTooltip;

    private Button m_activeSkill;

    private SkillTooltip m_skillTooltip;

    public DataHero Data { get; private set; }

    public DataSkill ActiveSkill
    {
        // Returns the hero's skill stored at index DefaultSkillCount; it needs SetData to have run
        // first, since Data starts out null.
        get { return Data.Skills[DataHero.DefaultSkillCount]; }
    }

    // ------------------------------------------------------
    // # Life Cycle #
    // ------------------------------------------------------
    // 초기화
    private void Awake()
    {
        Data = null;
        m_ad = GameObjectUtil.FindComponentInChildren<Image>(this, "Ad");
        m_portrait = GameObjectUtil.FindComponentInChildren<Image>(this, "Portrait");
        m_characterTooltip = GameObjectUtil.FindComponentInChildren<Text>(this, "Text");
        m_activeSkill = GameObjectUtil.FindComponentInChildren<Button>(this, "Skill1");
        m_skillTooltip = UIUtil.FindDialog<SkillTooltip>();
    }

    void Start()
    {
        DataTextGroup texts = GVar.Data.Texts;

        m_adText = GameObjectUtil.FindComponentInChildren<Text>(this, "AdText");
        m_adText.text = texts.Find("prepare_ad_show");

        if (GVar.InApp.IsValid() && GVar.InApp.HasPurchased("ad_remove_all"))
        {
            UIUtil.SetVisible(m_ad, false);
            UIUtil.SetVisible(m_adText, false);
        }

        m_activeSkill.onClick.AddListener(OnSkillClick);
    }

    public void SetData(DataHero hero)
    {
        Data = hero;

        // On each call the ad image's visibility follows the hero's own ad flag.
        UIUtil.SetVisible(m_ad, hero.ad);

        string spriteFilePath = hero.path;
        // The portrait resource path is the hero's path with "p" appended, so a path ending in
        // "knight" loads "knightp".
        spriteFilePath += "p";

        SetSprite(spriteFilePath);

        m_characterTooltip.text = hero.Tooltip.text;

        // The button is enabled only for a real skill (type not None), but its sprite is set
        // either way.
        bool usable = ActiveSkill.Type != eSkillType.None;
        UIUtil.SetEnable(m_activeSkill, usable);
        m_activeSkill.image.sprite = ActiveSkill.SpriteNormal;
    }

    private void OnSkillClick()
    {
        GVar.Sound.PlayClick();

        // The tooltip is made visible first and then filled with the active skill's data.
        UIUtil.SetVisible(m_skillTooltip, true);
        m_skillTooltip.SetData(ActiveSkill);
    }

    // 에셋으로 부터 이미지를 로드한다
    private void SetSprite(string path)
    {
        // 에셋으로 부터 이미지를 로드한다
        m_portrait.sprite = Resources.Load<Sprite>(path);
    }
}

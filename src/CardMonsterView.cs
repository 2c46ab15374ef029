/*
 * Monster card view. Awake reads idle intervals from a CardMonsterSetting on the same object, and
 * Initialize caches the monster and its data before the base setup runs. On each data change,
 * parts of the card are shown or hidden according to the monster's state.
 */
using UnityEngine;

class CardMonsterView : CardView
{
	protected CardMonster	m_monster;
	protected CardMonsterSetting m_setting;
	protected DataMonster	m_monsterData;
	protected eCardState	m_prevState;

	public CardMonsterView()
	{}

	protected override void Awake()
	{
		base.Awake();

		m_setting = GetComponent<CardMonsterSetting>();
		m_spriteAnim.IntervalMin = m_setting.MonsterIdleIntervalMin;
		m_spriteAnim.IntervalMax = m_setting.MonsterIdleIntervalMax;
	}

	public override void Initialize(CardViewCreationParam param)
	{
		m_monster = param.card as CardMonster;
		m_monsterData = m_monster.Data as DataMonster;
		m_prevState = m_monster.State;

		base.Initialize(param);
	}

	protected override void OnDataChanged(ICard card)
	{
		base.OnDataChanged(card);

		var isNormal = m_monster.State == eCardState.Normal;
		var isLoot = m_monster.State == eCardState.Loot;

		// In the Loot state every prop and the sprite are hidden; in the Normal state only the
		// gold prop is hidden and the monster sprite is shown.
		if (isLoot) {
			foreach (var prop in m_props) {
				prop.Show(false);
			}
			ShowSprite(false);
		}
		else if (isNormal) {
			m_props[(int)ePropType.Gold].Show(false);
			SetSprite(m_monsterData.Sprite);
		}

		m_prevState = m_monster.State;
	}
}

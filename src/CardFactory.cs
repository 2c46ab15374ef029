/*
 * Builds card objects for the play panel. It picks card data (the hero, a boss or a random type),
 * scales monster and poison stats by turn in ChangeBalance, instantiates the shared card prefab,
 * adds the type-specific card component and lays out the card's view. Two per-type counters
 * persist between calls: m_spawned counts the cards created of each type, and m_waiting counts the
 * cards created since each type last appeared, which is handed to the random picker. The boss
 * spawn and death turns stored here decide both when a boss may appear and when after-boss scaling
 * applies.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardFactory
{
	private Stage m_stage;
	private PlayPanel m_playPanel;
	private CellCount m_count;
	private CardClickedDelegate m_onClicked;

	/// <summary>
	/// Every type from 0 to 13 maps to the same prefab, so a card's behaviour comes from the
	/// component added in CreateCellComponent and not from the prefab.
	/// </summary>
	private Dictionary<eCardType, GameObject> m_prefabs;

	/// <summary>
	/// Counts the cards created per type since construction or the last Reset; HasType reads it to
	/// tell whether a boss has already been created.
	/// </summary>
	private Dictionary<eCardType, int> m_spawned;
	/// <summary>
	/// For each type, the number of cards created since a card of that type was last created; the
	/// type just created reads 0.
	/// </summary>
	private Dictionary<eCardType, int> m_waiting;
	/// <summary>
	/// When this turn is later than m_prevBossDeadTurn, ChangeBalance treats a boss as present and
	/// applies after_boss scaling.
	/// </summary>
	private int m_prevBossSpawnTurn;
	private int m_prevBossDeadTurn;

	public CardFactory(CardFactoryInitParam param)
	{
		m_stage = param.stage;
		m_playPanel = param.playPanel;
		m_count = param.count;
		m_onClicked = param.onClicked;
		m_prefabs = new Dictionary<eCardType, GameObject>();
		m_prevBossSpawnTurn = 0;
		m_prevBossDeadTurn = 0;

		// The counters only hold keys for types 1 to 13, and AddDictionary and SetDictionary index
		// them directly.
		SetAllDictionary(ref m_spawned, 0);
		SetAllDictionary(ref m_waiting, 0);

		Init();
	}

	private void Init()
	{
		//card prefabs by type
		GameObject cellObj = Resources.Load<GameObject>("Prefabs/Main/Card/CardPrefab");
		for (int ii = 0; ii < 14; ++ii)
		{
			eCardType type = (eCardType)ii;
			m_prefabs.Add(type, cellObj);
		}
	}

	/// <summary>
	/// Fills the grid row by row, and every card is created visible. Only the middle cell (row/2,
	/// col/2) gets the hero; for example, on a 5-row, 4-column grid that cell is (2, 2).
	/// </summary>
	public List<ICard> CreateCards()
	{
		List<ICard> cards = new List<ICard>();

		for (int r = 0; r < m_count.row; ++r)
		{
			for (int c = 0; c < m_count.col; ++c)
			{
				CellIndex index = new CellIndex(r, c);
				bool isMiddleRow = (index.row == m_count.row / 2);
				bool isMiddleCol = (index.col == m_count.col / 2);
				bool isMiddle = (isMiddleRow && isMiddleCol);

				DataCard data = PickCardData(isMiddle);

				ICard card = CreateCard(index, data, true);
				cards.Add(card);
			}
		}

		return cards;
	}

	/// <summary>
	/// Picks random data of a fixed type for the current level, then runs the same balance and
	/// setup as any other card.
	/// </summary>
	public ICard CreateCard(CellIndex index, eCardType type, bool visible)
	{
		DataCard data = GVar.Data.PickRandom(m_stage.Level, type);
		return CreateCard(index, data, visible);
	}

	/// <summary>
	/// This is a non-hero pick, so the boss rule and the waiting counters still apply.
	/// </summary>
	public ICard CreateCard(CellIndex index, bool visible)
	{
		DataCard data = PickCardData(false);
		return CreateCard(index, data, visible);
	}

	public ICard CreateCard(CellIndex index, DataCard dataIn, bool visible)
	{
		// Scaling happens here, so every CreateCard overload, including the hero and boss paths,
		// is adjusted by the same turn rules.
		DataCard data = ChangeBalance(dataIn);

		Debug.Log(string.Format("Create card {0}", data.Type));

		GameObject prefab = FindPrefab(data.Type);
		GameObject inst = GameObject.Instantiate(prefab);
		inst.transform.SetParent(m_playPanel.transform);

		ICard card = CreateCellComponent(inst, data.Type);
		card.SetIndex(index);
		card.SetData(data);
		card.InitSkills();

		RectTransform instTr = card.GameObject.transform as RectTransform;
		Vector2 size = m_playPanel.CellSize;
		// The view is placed by its pivot, so the first cell's position is Offset plus CellSize
		// scaled by the pivot; for example, a 100x140 cell with pivot (0.5, 0.5) starts at Offset
		// + (50, 70).
		Vector2 start = m_playPanel.Offset + (m_playPanel.CellSize *instTr.pivot);
		CardViewCreationParam param = new CardViewCreationParam();
		param.card = card;
		param.cellCount = m_count;
		param.start = start;
		param.size = size;
		// Cells are spaced by their size plus the inner margin.
		param.interval = m_playPanel.CellSize + (Vector2)m_playPanel.InnerMargin;
		param.visible = visible;

		card.View.Initialize(param);

		card.View.AddClickedListener(m_onClicked);

		// Every creation raises all waiting counters by one and then zeroes the created type; for
		// example, after a Monster and then a Potion are created, Monster reads 1 and Potion reads
		// 0.
		AddDictionary(ref m_spawned, card.Type, 1);
		AddAllDictionary(ref m_waiting, 1);
		SetDictionary(ref m_waiting, card.Type, 0);

		if (data.Type == eCardType.Boss)
		{
			// Recording the spawn turn turns on after_boss scaling for later creations until
			// OnBossDead reports a turn that is not earlier.
			m_prevBossSpawnTurn = m_stage.Turn;
		}

		return card;
	}

	/// <summary>
	/// Returns a scaled object only for monster or poison data and only when the computed level is
	/// above 0; in every other case the original is returned. At or past the last stage level,
	/// level = StageTurn / last.turn (StageTurn 25 with turn 10 gives 2). Otherwise, while the boss
	/// spawn turn is after the last death, level = turns since the spawn / after_boss.turn. A turn
	/// value of 0 leaves level at 0.
	/// </summary>
	private DataCard ChangeBalance(DataCard original)
	{
		DataStageBalance data = null;
		int level = 0;
		int lastLevel = GVar.Data.Stages.GetLastLevel();

		if (lastLevel <= m_stage.Level)
		{
			data = GVar.Data.Stages.last;

			if (0 < data.turn)
			{
				level = m_stage.StageTurn / data.turn;
			}
		}
		else if (0 < (m_prevBossSpawnTurn - m_prevBossDeadTurn))
		{
			data = GVar.Data.Stages.after_boss;

			if (0 < data.turn)
			{
				level = (m_stage.Turn - m_prevBossSpawnTurn) / data.turn;
			}
		}

		if (0 < level)
		{
			DataMonster monsterData = original as DataMonster;
			DataPoison poisonData = original as DataPoison;

			if (monsterData != null)
			{
				// A new DataMonster is filled from the original and raised, so the increase goes
				// onto a separate object and not onto the data the picker returned.
				DataMonster monster = new DataMonster();
				original.Fill(monster);
				// Each increment is floored on its own; for example, level 2 with monster_hp_inc
				// 1.5 adds 3 HP.
				monster.hp += Mathf.FloorToInt(level * data.monster_hp_inc);
				monster.damage += Mathf.FloorToInt(level * data.monster_damage_inc);
				monster.score += Mathf.FloorToInt(level * data.monster_score_inc);

				return monster;
			}
			else if (poisonData != null)
			{
				DataPoison poison = new DataPoison();
				original.Fill(poison);
				poison.duration += Mathf.FloorToInt(level * data.poison_turn_inc);

				return poison;
			}
		}

		return original;
	}

	/// <summary>
	/// Thirteen card types get their own component; any type not listed returns null.
	/// </summary>
	private ICard CreateCellComponent(GameObject obj, eCardType type)
	{
		switch (type)
		{
			case eCardType.Hero: return obj.AddComponent<CardHero>();
			case eCardType.Monster: return obj.AddComponent<CardMonster>();
			case eCardType.Boss: return obj.AddComponent<CardBoss>();
			case eCardType.Potion: return obj.AddComponent<CardPotion>();
			case eCardType.Poison: return obj.AddComponent<CardPoison>();
			case eCardType.Antidote: return obj.AddComponent<CardAntidote>();
			case eCardType.Weapon: return obj.AddComponent<CardWeapon>();
			case eCardType.Shield: return obj.AddComponent<CardShield>();
			case eCardType.Heart: return obj.AddComponent<CardHeart>();
			case eCardType.Random: return obj.AddComponent<CardRandom>();
			case eCardType.Gold: return obj.AddComponent<CardGold>();
			case eCardType.Blocker: return obj.AddComponent<CardBlocker>();
			case eCardType.Trash: return obj.AddComponent<CardTrash>();
			default: return null;
		}
	}

	/// <summary>
	/// Replaces the dictionary with a fresh one, so callers pass it by ref for the field to see the
	/// new instance.
	/// </summary>
	private void SetAllDictionary(ref Dictionary<eCardType, int> dic, int value)
	{
		dic = new Dictionary<eCardType, int>();
		for (int ii = 1; ii < 14; ++ii)
		{
			dic[(eCardType)ii] = value;
		}
	}

	private void AddAllDictionary(ref Dictionary<eCardType, int> dic, int value)
	{
		for (int ii = 1; ii < 14; ++ii)
		{
			dic[(eCardType)ii] += value;
		}
	}

	private void AddDictionary(ref Dictionary<eCardType, int> dic, eCardType type, int value)
	{
		dic[type] += value;
	}

	private void SetDictionary(ref Dictionary<eCardType, int> dic, eCardType type, int value)
	{
		dic[type] = value;
	}

	/// <summary>
	/// Clears both boss turns, so an earlier boss spawn no longer starts the after_boss scaling.
	/// </summary>
	public void Reset()
	{
		// The counters are rebuilt with every type at zero, so HasType(Boss) is false again.
		SetAllDictionary(ref m_spawned, 0);
		SetAllDictionary(ref m_waiting, 0);
		m_prevBossSpawnTurn = 0;
		m_prevBossDeadTurn = 0;
	}

	public void OnBossDead(int turn)
	{
		// PickCardData measures boss_turn from this turn, and ChangeBalance stops after_boss
		// scaling once this turn is not earlier than the spawn turn.
		m_prevBossDeadTurn = turn;
	}

	private GameObject FindPrefab(eCardType type)
	{
		GameObject prefab = null;
		if (m_prefabs.TryGetValue(type, out prefab))
		{
			return prefab;
		}

		return null;
	}

	/// <summary>
	/// The order is the hero check, then the boss rule, then a random pick using the waiting
	/// counters. A boss is tried only when none has been created since the last Reset and boss_turn
	/// turns have passed since the last death; for example, a death at turn 10 with boss_turn 15
	/// allows a boss from turn 25. If no boss data exists for the level, the random pick is used.
	/// </summary>
	private DataCard PickCardData(bool hero)
	{
		int level = m_stage.Level;
		int turn = m_stage.Turn;
		DataStage stage = m_stage.Data;

		if (hero)
		{
			return GVar.Data.PickHero(GVar.Game.HeroID);
		}

		//Boss가 등장할 턴이 되면 
		//존재하지 않으면 Boss 카드 스폰
		if (!HasType(eCardType.Boss) && m_prevBossDeadTurn + stage.boss_turn <= turn)
		{
			DataCard card = GVar.Data.PickRandom(level, eCardType.Boss);
			if (card != null)
			{
				return card;
			}
		}

		return GVar.Data.PickRandom(level, m_waiting);

	}

	/// <summary>
	/// A type with no key in m_spawned counts as absent.
	/// </summary>
	private bool HasType(eCardType type)
	{
		int cnt = 0;
		if (m_spawned.TryGetValue(type, out cnt))
		{
			return 0 < cnt;
		}

		return false;
	}
}

/*
 * Monster card: SetData copies its stats from a DataMonster and notes whether a boss was on the
 * board. DecideLoot later replaces the card at its index with a trash card or with a loot card
 * from the monster's loot group.
 */
using UnityEngine;
using System;

class CardMonster : CardBase
{
	DataMonster m_data = null;

	bool m_bossExist = false;

	public CardMonster()
	{}

	protected override void Awake()
	{
		base.Awake();

		m_bossExist = false;
	}

	protected override ICardView CreateView()
	{
		return gameObject.AddComponent<CardMonsterView>();
	}

	public override void SetData(DataCard data)
	{
		m_data = data as DataMonster;

		Type = m_data.Type;
		HP = new CardStat(m_data.hp);
		Damage = new CardStat(m_data.damage);
		Armor = new CardStat(m_data.armor);
		Block = new CardStat(0);
		Score = new CardStat(m_data.score);
		Gold = new CardStat(0);
		Data = m_data;

		// The flag is captured when the data is set, so a monster created while a boss is present
		// keeps it; a boss never sets it for itself.
		m_bossExist = 
			Type != eCardType.Boss &&
			Stage.Cards.HasType(eCardType.Boss);

		NotifyDataChange();
	}

	protected virtual bool IsBoss()
	{
		return false;
	}

	public override void DecideLoot()
	{
		var isLootAlready = false;
		if (!IsBoss()) {
			// Range(0, 100) == 0 gives a 1 in 100 trash chance. If a boss can still be found, 3500
			// of 10000 rolls (35%) also give trash.
			var rareTrash = UnityEngine.Random.Range(0, 100) == 0;
			var bossTrash = false;
			if (m_bossExist) {
				var boss = FindObjectOfType<CardBoss>();
				if (boss != null) {
					var total = 10000;
					bossTrash = UnityEngine.Random.Range(0, total) < (int)(total * 0.35f);
				}
			}

			if (rareTrash || bossTrash) {
				var trash = GVar.Data.Trashes.Any();
				if (trash != null) {
					Stage.Cards.Register(Index, trash);
					isLootAlready = true;
				}
			}
		}

		if (!isLootAlready) {
			// A loot result can fill several categories at once. Only the first one found in this
			// order is registered: blocker, heart, weapon, shield, antidote, potion, gold.
			var result = GVar.Data.Loots.PickRandom(m_data.loot_group);
			if (result.blocker != null) {
				Stage.Cards.Register(Index, result.blocker);
			}
			else if (result.heart != null) {
				Stage.Cards.Register(Index, result.heart);
			}
			else if (result.weapon != null) {
				Stage.Cards.Register(Index, result.weapon);
			}
			else if (result.shield != null) {
				Stage.Cards.Register(Index, result.shield);
			}
			else if (result.antidote != null) {
				Stage.Cards.Register(Index, result.antidote);
			}
			else if (result.potion != null) {
				Stage.Cards.Register(Index, result.potion);
			}
			else if (result.gold != null) {
				Stage.Cards.Register(Index, result.gold);
			}
		}

		NotifyDataChange();
	}
}

/*
 * Contract for a card on the grid. It covers the card's cell, state, five stats, data, view,
 * inventory, skills and buffs, and it takes listeners of type CardDataChangedDelegate.
 */
using UnityEngine;

public interface ICard
{
	Stage Stage { get; }
	GameObject GameObject { get; }
	Vector3 Position { get; }
	eCardType Type { get; }

	/// <summary>
	/// Index gives the card's cell, and Row and Col are offered beside it.
	/// </summary>
	CellIndex Index { get; }
	int Row { get; }
	int Col { get; }

	eCardState State { get; }
	CardStat HP { get; }
	CardStat Damage { get; }
	CardStat Armor { get; }
	CardStat Block { get; }
	CardStat Gold { get; }

	DataCard Data { get; }
	ICardView View { get; }
	IInventory Inventory { get; }
	ISkill[] Skills { get; }
	ISkill CurrentSkill { get; }

	void SetData(DataCard data);
	void SetIndex(CellIndex index);
	void NotifyDataChange();
	void AddListener(CardDataChangedDelegate onDataChanged);
	void ChangeState(eCardState state);
	bool IsAlive();
	bool IsDestroyed();
	bool IsAttackable(ICard target);
	void OnLoot();
	bool Give(IConsume consume);
	void Attach(IEquip equip);
	IEquip GetEquip(eEquipType type);
	void InitSkills();
	/// <summary>
	/// SetSkill takes an index into Skills, and UseSkill returns a SkillResult against a target
	/// card.
	/// </summary>
	void SetSkill(int index);
	SkillResult UseSkill(ICard target);
	bool HasBuff(eBuffType type);
	void AddBuff(IBuff buff);
	void RemoveBuff(eBuffType type);
	IBuff GetBuff(eBuffType type);
}

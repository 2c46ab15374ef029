public interface IInventory
{
	int MaxCount { get; }
	int ItemCount { get; }
	IInventoryView View { get; }

	void SetOwner(ICard owner);
	bool Add(IConsume consume);
	bool Use(int index);
	void Throw(int index);
	void SetLock(int index, bool on);
	IConsume GetSlot(int index);
	bool IsLocked(int index);
	bool IsFull();
	void NotifyChange(int index);
	void NotifyChangeFrom(int index);
	void AddListener(InventorySlotChangedDelegate onChanged);
}

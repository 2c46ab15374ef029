public interface IInventory
{
	int ItemCount { get; }

	bool Add(IConsume consume);
	bool Use(int index);
	void SetLock(int index, bool on);
	IConsume GetSlot(int index);
	bool IsLocked(int index);
	bool IsFull();
}

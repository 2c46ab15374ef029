/// <summary>
/// Contract for index-addressed slots that can be read, used and locked.
/// </summary>
public interface IInventory
{
	bool Use(int index);
	void SetLock(int index, bool on);
	IConsume GetSlot(int index);
	bool IsLocked(int index);
}
